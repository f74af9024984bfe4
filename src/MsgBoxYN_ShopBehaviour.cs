/*
 * Confirmation box for shop purchases. Each OpenBuy method opens the base box with its yes
 * callback, then changes the labels and icons. The cash icon shows for cash and gold, and the
 * other icon for stamina, BP and inventory. Cash buys through the in-app purchase manager using a
 * product id from DBManager; the other purchases send a request message to the server.
 */
using CustomLog;
using UnityEngine;

public class MsgBoxYN_ShopBehaviour : MsgBoxYNBehaviour
{
	public UISprite m_CashIcon;
	public UISprite m_OtherIcon;

	public void OpenBuyCash(BasicCash info)
	{
		Open(delegate() { OnBuyCash(info); }, "ui_cashshop_chrono_title", null, "ui_cashshop_buy_button");

		// The description is formatted with the stone amount after Open, rather than passed as a
		// text id.
		m_DescLabel.text = string.Format(
			SingletonBehaviour<DBManager>.Instance.GetText("ui_cashshop_chrono_popup"),
			info.stone);

		m_CashIcon.gameObject.SetActive(true);
		m_CashIcon.spriteName = Singleton<ResourceManager>.Instance.GetCashSprName(info.id);
		Singleton<ResourceManager>.Instance.SetSpriteOriginScale(m_CashIcon);

		m_OtherIcon.gameObject.SetActive(false);
	}

	public void OpenBuyGold(Gold GoldData)
	{
		Open(delegate() { OnBuyGold(GoldData); }, "ui_cashshop_gold_buy", null, "ui_cashshop_buy_button");
		
		m_DescLabel.text = string.Format(
			SingletonBehaviour<DBManager>.Instance.GetText("ui_cashshop_gold_popup"),
			GoldData.Gold_number);

		m_CashIcon.gameObject.SetActive(true);
		m_CashIcon.spriteName = Singleton<ResourceManager>.Instance.GetGoldSprName(GoldData.Gold_id);
		Singleton<ResourceManager>.Instance.SetSpriteOriginScale(m_CashIcon);

		m_OtherIcon.gameObject.SetActive(false);
	}

	public void OpenBuyOther(eShopCategory category)
	{
		// Cash has its own method, so this returns without opening anything.
		if (category == eShopCategory.CASH)
		{
			return;
		}

		System.Action f_act = null;
		string titleID = null;
		string descID = null;
		string iconSpriteName = null;

		switch (category)
		{
		case eShopCategory.ST:
			{
				f_act = OnBuyST;
				titleID = "ui_cashshop_st_title";
				descID = "ui_cashshop_st_popup";
				iconSpriteName = "subMenu_shop_02";
				break;
			}
		case eShopCategory.BP:
			{
				f_act = OnBuyLP;
				titleID = "ui_cashshop_lp_title";
				descID = "ui_cashshop_lp_popup";
				iconSpriteName = "subMenu_shop_03";
				break;
			}
		case eShopCategory.INVENTORY:
			{
				f_act = OnBuyInventory;
				titleID = "ui_cashshop_inn_title";
				descID = "ui_cashshop_inn_popup";
				iconSpriteName = "subMenu_shop_04";
				break;
			}
		}

		Open(f_act, titleID, descID);
		
		m_CashIcon.gameObject.SetActive(false);
		
		m_OtherIcon.gameObject.SetActive(true);
		m_OtherIcon.spriteName = iconSpriteName;
		// Sizes the sprite to its source pixels, since each category uses a different icon.
		m_OtherIcon.MakePixelPerfect();
	}

	private void OnBuyCash(BasicCash info)
	{
		// Looks up the purchase record by the price info's id cast to int and buys its product id.
		// There is no guest prompt on this path.
		string pid = SingletonBehaviour<DBManager>.Instance.GetPurchaseCash((int)info.id).product_id;
		SingletonBehaviour<DRATADEXInAppPurchaseManager>.Instance.BuyItem(pid);
	}

	private void OnBuyST()
	{
		CS_ShopST msg = new CS_ShopST();
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);
	}

	private void OnBuyLP()
	{
		CS_ShopLP msg = new CS_ShopLP();
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);
	}

	private void OnBuyInventory()
	{
		CS_ShopExtendInven msg = new CS_ShopExtendInven();
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);
	}

	private void OnBuyGold(Gold GoldData)
	{
		CS_BuyGold msg = new CS_BuyGold();
		msg.id = GoldData.Gold_id;

		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);
	}

	private void OnBuyFriendSlot()
	{
		CS_ShopExtendFriend msg = new CS_ShopExtendFriend();
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);
	}
}
