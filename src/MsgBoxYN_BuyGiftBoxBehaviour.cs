/*
 * Purchase box for the gift box. Open hands ConfirmOpen to the purchase manager's initialization
 * check. ConfirmOpen loads the gift box record, shows its price on the yes button along with the
 * balance, and opens the box. Yes starts the store purchase, and guest accounts are first offered
 * continue or account binding.
 */
using CustomLog;
using UnityEngine;

public class MsgBoxYN_BuyGiftBoxBehaviour : MsgBoxYNBehaviour
{
	public UISprite m_GateKeeperSpr;

	public GameObject m_NorritecBalanceObj;
	public UILabel m_NorritecBalanceValueLabel;

	private crystal m_GiftInfo;
	private string m_strPrice;

	public void Open()
	{
		SingletonBehaviour<DRATADEXInAppPurchaseManager>.Instance.CheckInitialized(ConfirmOpen);
	}

	private void ConfirmOpen()
	{
		m_GiftInfo = SingletonBehaviour<DBManager>.Instance.GetPurchaseCashGiftBox();

		m_strPrice = UIUtil.GetPriceText(m_GiftInfo.crystal_id);

		UIUtil.SetNorritecBalance(m_NorritecBalanceObj, m_NorritecBalanceValueLabel);
		
		Open(OnBuyGiftBox, "ui_giftbox_title", null, m_strPrice, "ms_ui_close");
	}

	void Start()
	{
		// The thumbnail is set once at Start from a fixed character id, independent of any Open
		// call.
		Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(m_GateKeeperSpr, SingletonBehaviour<DBManager>.Instance.GetCharacter(10901));
	}

	void OnBuyGiftBox()
	{
		// Captured by the guest dialog's delegates, so the purchase uses the id read at the click.
		string pid = m_GiftInfo.product_id;

		Debug.Log(string.Format("GiftBox PID - {0}", pid));

		if (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest)
		{
			MsgBoxManager.Instance.MsgBox2Btn_hub.Open(
				SingletonBehaviour<DBManager>.Instance.GetText("ui_hub_select_contents_title"), 
				SingletonBehaviour<DBManager>.Instance.GetText("login_guest_purchase"),
				SingletonBehaviour<DBManager>.Instance.GetText("ui_match_ui_continue"), 
				SingletonBehaviour<DBManager>.Instance.GetText("login_galrarex_hub_title"),
				delegate() {
					SingletonBehaviour<DRATADEXInAppPurchaseManager>.Instance.BuyItem(pid);
				}, delegate() {
					SingletonBehaviour<NetworkManager>.Instance.HubGuestBind ();
				});
		}
		else
		{
			SingletonBehaviour<DRATADEXInAppPurchaseManager>.Instance.BuyItem(pid);
		}
	}
}
