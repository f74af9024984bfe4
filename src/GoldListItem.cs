/*
 * Shop row for one gold package. SetData fills the count, price and icon, and the buy button
 * checks the player's cash against the price before opening a purchase confirmation.
 */
using UnityEngine;

/// <summary>
/// Shop의 골드 리스트 아이템.
/// </summary>
public class GoldListItem : MonoBehaviour
{
    public UILabel m_LabelCount;

    public UILabel m_LabelCost;

    public UISprite m_IconGold;

    public Transform m_ParentBonus;

    private Gold m_Info;

    public void SetData(Gold GoldData)
    {
        m_Info = GoldData;

        m_LabelCount.text       = UIUtil.ConvertToNumStrWithComma(GoldData.Gold_number);
        // The price text is the dailyevent_reward3 template filled with the comma-formatted price.
        m_LabelCost.text        = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward3"), UIUtil.ConvertToNumStrWithComma(GoldData.Gold_price));
        m_IconGold.spriteName   = Singleton<ResourceManager>.Instance.GetGoldSprName(GoldData.Gold_id);

        bool bIsValidBonus      = false;
        m_ParentBonus.gameObject.SetActive(bIsValidBonus);

        Singleton<ResourceManager>.Instance.SetSpriteOriginScale(m_IconGold);
    }

    void OnClickBuyBtn()
    {
        // Not enough cash shows a failure notice instead of the confirmation.
        if (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Cash < m_Info.Gold_price)
        {
            MsgBoxManager.Instance.MsgBoxNotice.Open( null, "ui_cashshop_gold_buy", "ui_cashshop_gold_fail" );
            return;
        }

        MsgBoxManager.Instance.MsgBoxYN_Shop.OpenBuyGold( m_Info );
    }
}
