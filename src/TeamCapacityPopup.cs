/*
 * Fills a popup with a team's summary. It shows total capacity, current cost against the player's
 * cost limit, attack, defence and hit points, then a count label and a row of blocks for each
 * element, and finally the ace card. OnClickBg hides the popup again.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeamCapacityPopup : MonoBehaviour
{
    public UILabel m_TeamCapacityValueLabel;
    public UILabel m_CostValueLabel;
    public UILabel m_AttackValueLabel;
    public UILabel m_DefenceValueLabel;
    public UILabel m_HitPointValueLabel;

    public UILabel m_FireCntLabel;
    public List<GameObject> m_FireCntBlockList;

    public UILabel m_ElectricCntLabel;
    public List<GameObject> m_ElectricCntBlockList;

    public UILabel m_WindCntLabel;
    public List<GameObject> m_WindCntBlockList;

    public UILabel m_LightCntLabel;
    public List<GameObject> m_LightCntBlockList;

    public UILabel m_DarknessCntLabel;
    public List<GameObject> m_DarknessCntBlockList;

    public MenuFriendListItem m_AceCardInfoItem;

    void OnClickBg()
    {
        // 닫기
        gameObject.SetActive(false);
    }

    public void Open(TeamFormation team)
    {
        gameObject.SetActive(true);

        // 텍스트 만들기
        m_TeamCapacityValueLabel.text = team.CalcTeamCapacity().ToString();
        // The current cost is wrapped in colour markup, so for 12 out of 30 the label shows a
        // coloured 12 followed by /30.
        m_CostValueLabel.text = string.Format("[ABE400]{0}[-]/{1}", team.CalcCurCost(), SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Cost);
        m_AttackValueLabel.text = team.CalcTeamAttack().ToString();
        m_DefenceValueLabel.text = team.CalcTeamDefence().ToString();
        m_HitPointValueLabel.text = team.CalcTeamHitPoint().ToString();

        SetCharacterCnt(team.GetCardCntWithElement(eChElement.fire), m_FireCntLabel, m_FireCntBlockList);
        SetCharacterCnt(team.GetCardCntWithElement(eChElement.electric), m_ElectricCntLabel, m_ElectricCntBlockList);
        SetCharacterCnt(team.GetCardCntWithElement(eChElement.wind), m_WindCntLabel, m_WindCntBlockList);
        SetCharacterCnt(team.GetCardCntWithElement(eChElement.light), m_LightCntLabel, m_LightCntBlockList);
        SetCharacterCnt(team.GetCardCntWithElement(eChElement.darkness), m_DarknessCntLabel, m_DarknessCntBlockList);

        // The ace card is shown through a friend-list item filled from team.Ace.
        m_AceCardInfoItem.InitDummyCardInfo(team.Ace);
    }

    void SetCharacterCnt(int cnt, UILabel cntLabel, List<GameObject> cntBlockList)
    {
        cntLabel.text = cnt.ToString();
        for (int i = 0; i < cntBlockList.Count; i++)
        {
            // Block i is shown when cnt is greater than i, so a count of 2 shows blocks 0 and 1,
            // and a count above the list size shows them all.
            cntBlockList[i].SetActive(cnt > i);
        }

    }
}
