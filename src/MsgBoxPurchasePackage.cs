/*
 * Shows the popup only after the in-app purchase manager reports it is initialized. The purchase
 * then either buys the product directly or, for guest accounts, offers buying or binding the
 * account first. Package art is chosen by the package ID's offset from a base ID taken from the
 * normal cash items.
 */
using UnityEngine;

/// <summary>
/// Popup for a premium package: shows the localized price, the package art and the Norritec balance,
/// then starts the store purchase.
/// </summary>
public class MsgBoxPurchasePackage : MonoBehaviour
{
	private const string EVENT_POPUP = "EVENT_premium_popup";

	public UITexture m_TexBg;
	public UILabel m_PackagePrice;
	public GameObject m_NorritecBalanceObj;
	public UILabel m_NorritecBalanceValueLabel;

	public Transform[] m_PricePos = new Transform[7];

	private bool m_IsInit = false;
	private int m_BaseID = 0;
	private int m_PackageID = 0;

	/// <summary>
	/// Runs once. The base is the crystal_id of the last normal cash item, and package IDs are
	/// measured from it.
	/// </summary>
	private void Init()
	{
		if(m_IsInit == false)
		{
			var list = SingletonBehaviour<DBManager>.Instance.GetPurchaseCashNormalItems();
			m_BaseID = list[list.Count - 1].crystal_id;
			m_IsInit = true;
		}
	}

	public void Open(int packageID)
	{
		SingletonBehaviour<DRATADEXInAppPurchaseManager>.Instance.CheckInitialized(()=>{
			ConfirmOpen(packageID);
		});
	}
	
	/// <summary>
	/// A package ID of 0 opens nothing.
	/// </summary>
	private void ConfirmOpen(int packageID)
	{
		Init();

		if(packageID == 0)
			return;

		m_PackageID = packageID;

		//Bug Fix : 구매 불가 아이템 구매하기 UI 문제 해결
		m_PackagePrice.gameObject.SetActive(false);
		m_PackagePrice.gameObject.SetActive(true);

		m_PackagePrice.text = UIUtil.GetPriceText(m_PackageID);

		switch(Singleton<OptionManager>.Instance.Language)
		{
			case eLanguage.ko: m_PackagePrice.pivot = UIWidget.Pivot.Right; break;
			case eLanguage.en:
			case eLanguage.fr:
			case eLanguage.de: m_PackagePrice.pivot = UIWidget.Pivot.Left;  break;
			case eLanguage.ja:
			case eLanguage.zh_CN:
			case eLanguage.zh_TW: m_PackagePrice.pivot = UIWidget.Pivot.Right; break;
		}
		// The position comes from m_PricePos, indexed by the language's enum value, so each
		// language value needs an entry in that array.
		m_PackagePrice.transform.localPosition = m_PricePos[(int)Singleton<OptionManager>.Instance.Language].localPosition;

		m_TexBg.enabled = false;
		// The art name is the popup prefix plus the offset as two digits: package 105 with base
		// 100 gives the suffix 05, before localization. The texture is disabled before the load
		// starts, and nothing in this class enables it again.
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(m_TexBg.gameObject, GetPackageTextureName(packageID - m_BaseID), typeof(UITexture), false);

		UIUtil.SetNorritecBalance(m_NorritecBalanceObj, m_NorritecBalanceValueLabel);

		this.gameObject.SetActive(true);

		// The pending package ID is cleared once the popup is shown.
		Singleton<CashPriceManager>.Instance.AvailablePackageID = 0;
	}
	
	private string GetPackageTextureName( int ID ) 
	{ 
		string packageName = string.Format("{0}{1:d2}", EVENT_POPUP, ID );
		return UIUtil.ConvertToLocalizeSpriteName( packageName, true );
	}
	
	#region UI

	/// <summary>
	/// Closing returns to the MsgBoxFP box.
	/// </summary>
	private void OnClickCloseBtn()
	{
		this.gameObject.SetActive(false);
		MsgBoxManager.Instance.MsgBoxFP.Open();
	}
	
	/// <summary>
	/// Guests get a choice: continue buys with the same product ID, while the other button starts
	/// account binding.
	/// </summary>
	private void OnClickPurchaseBtn()
	{
		this.gameObject.SetActive(false);

		string pid = SingletonBehaviour<DBManager>.Instance.GetPurchaseCash(m_PackageID).product_id;
		Debug.Log(string.Format("package PID - {0}", pid));
		if (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest)
		{
			MsgBoxManager.Instance.MsgBox2Btn_hub.Open(
				SingletonBehaviour<DBManager>.Instance.GetText("ui_hub_select_contents_title"),
				SingletonBehaviour<DBManager>.Instance.GetText("login_guest_purchase"),
				SingletonBehaviour<DBManager>.Instance.GetText("ui_match_ui_continue"),
				SingletonBehaviour<DBManager>.Instance.GetText("login_galrarex_hub_title"),
				()=>{ SingletonBehaviour<DRATADEXInAppPurchaseManager>.Instance.BuyItem(pid); },
				()=>{ SingletonBehaviour<NetworkManager>.Instance.HubGuestBind(); },
				null);
		}
		else
		{
			SingletonBehaviour<DRATADEXInAppPurchaseManager>.Instance.BuyItem(pid);
		}
	}
	
	#endregion
}
