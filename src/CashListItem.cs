/*
 * One row in the cash shop list. SetData fills the amount, price, icon and optional bonus text
 * from a BasicCash entry and keeps the entry, and the buy button opens the shop yes/no box with
 * it.
 */
using UnityEngine;

public class CashListItem : MonoBehaviour
{
	public UILabel m_CntLabel;
	public UISprite m_CashIcon;
	public UILabel m_CostLabel;
	public Transform m_ParentBonus;
	 
    BasicCash m_Info;

	public void SetData(BasicCash data)
	{
        m_Info = data;

		m_CntLabel.text = data.stone.ToString();
		m_CostLabel.text = UIUtil.GetPriceText(data.id);
		m_CashIcon.spriteName = Singleton<ResourceManager>.Instance.GetCashSprName(data.id);

		// The bonus block is shown only for a nonzero bonus.
		bool bBonus = data.bonus != 0;
		m_ParentBonus.gameObject.SetActive(bBonus);

		if (bBonus)
		{
			UILabel bonusLabel = m_ParentBonus.Find("LabelAdd1").GetComponent<UILabel>();
			bonusLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_cashshop_chrono_add_2"), data.bonus);
		}

		Singleton<ResourceManager>.Instance.SetSpriteOriginScale(m_CashIcon);
	}

	void OnClickBuyBtn()
	{
        MsgBoxManager.Instance.MsgBoxYN_Shop.OpenBuyCash(m_Info);
	}
}
