/*
 * Fills one row of the league reward table from a league number.
 */
using UnityEngine;

public class CPVPRewardInfoItem : MonoBehaviour
{
    public UISprite SprIcon;
    public UILabel LabelLeague;
    public UILabel LabelItem;
    public UILabel LabelGold;

    public void SetRewardInfo(int nLeague)
    {
        SprIcon.spriteName =  PVPLeagueManager.Instance.GetLeagueSpriteName((ePVPLEAGUE)nLeague);

        // The league text key counts from 1, while the item and gold keys use the league value
        // itself: league 0 reads ui_pvp_reward_Rank_1, item0 and gold0.
        int nIndex = nLeague + 1;
        LabelLeague.text = DBManager.Instance.GetText(string.Format("ui_pvp_reward_Rank_{0}", nIndex));
        LabelItem.text = DBManager.Instance.GetText(string.Format("ui_pvp_reward_item{0}", nLeague));
        LabelGold.text = DBManager.Instance.GetText(string.Format("ui_pvp_reward_gold{0}", nLeague));
    }
}
