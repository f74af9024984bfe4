/*
 * Bridges in-app billing to a Java plugin on Android: an abstract MonoBehaviour declares the store
 * operations along with integer codes for billing targets and success-state fields, and
 * DRATADEXInAppPlugin implements each operation by forwarding it through an AndroidJavaObject.
 * createPlugin must run first, because every other call goes through the object it creates, and
 * setCallback must be set before a purchase so results have a receiver. Results arrive in two
 * steps: the Java side stages each field through the setX methods, then calls sendCallback with a
 * state name. sendCallback parses the staged tab-separated text, hands it to the registered
 * callback and clears the staged fields.
 */
using UnityEngine;
using System;

/// <summary>
/// Holds one product entry, rebuilt from four consecutive tab-separated tokens in the GET_ITEM_LIST
/// branch of sendCallback.
/// </summary>
public class ItemList {
	public string productID;
	public string formattedString;
	public string localizedTitle;
	public string localizedDescription;
}

/// <summary>
/// Filled from the first three tokens of a BUY_FAILED state value; any field without a token keeps
/// its empty-string default.
/// </summary>
public class ErrorStateValue {
	public string errorCode = string.Empty;
	public string errorValue = string.Empty;
	public string errorMsg = string.Empty;
}

/// <summary>
/// Declares the billing operations a platform implementation must provide; because it is a
/// MonoBehaviour, an implementation lives on a GameObject, and the Android implementation hands
/// that object's name to Java.
/// </summary>
public abstract class DRATADEXInAppPluginInterface : MonoBehaviour {

	//BILLING_TARGET
	public const int TstoreBilling = 2;
	public const int ollehMarketBilling = 3;
	public const int OZstoreBilling = 4;
	public const int ThirdPartyBilling = 5;
	public const int qiipBilling = 6;
	public const int HamiBilling = 7;
	public const int NorritecBilling = 8;
	public const int PlasmaBilling = 9;
	public const int AmazonBilling = 10;
	public const int KDDIBilling = 11;
	public const int MMBilling = 12;
	public const int MBizBilling = 13;
	/// <summary>
	/// The codes above run from 2 through 13 and this one is 15; no constant here uses 1 or 14.
	/// </summary>
	public const int GooglePlayBilling = 15;
	
	//SUCCESS STATE VALUE
	public const int MARKET_NUMBER = 0;						//All
	/// <summary>
	/// MARKET_NUMBER and this entry are marked for all markets; the entries after them are grouped
	/// by market, each group tagged with an area comment.
	/// </summary>
	public const int MARKET_NAME = 1;						//All

	public const int GOOGLEINAPP_RECEIPT = 2;				//GArea
	public const int GOOGLEINAPP_SIGNATURE = 3;				//GArea

	public const int TSTORE_TRANSACTION = 4;				//TArea

	public const int OLLEHMARKET_TRANSACTIONID = 6;			//OArea
	public const int OLLEHMARKET_DATELOCAL = 7;				//OArea

	public const int OZSTORE_DATELOCAL = 8;					//OZArea
	public const int OZSTORE_UKEY = 37;						//OZArea
	public const int OZSTORE_TXID = 38;						//OZArea

	public const int THIRDPARTY_ORDERKEY = 9;				//QArea

	public const int QIIP_DATELOCAL = 10;					//QRArea

	public const int HAMI_DATELOCAL = 11;					//HArea

	public const int NORRITEC_BILLINGNUM = 12;					//LArea

	public const int PLASMA_PAYMENTID = 13;					//PArea
	public const int PLASMA_PURCHASEID = 14;				//PArea
	public const int PLASMA_ITEMID = 15;					//PArea
	public const int PLASMA_VERIFYURL = 16;					//PArea
	public const int PLASMA_PARAM1 = 17;					//PArea
	public const int PLASMA_PARAM2 = 18;					//PArea
	public const int PLASMA_PARAM3 = 19;					//PArea
	public const int PLASMA_PURCHASEDATE = 20;				//PArea

	public const int AMAZON_PRODUCTID = 21;					//ArArea
	public const int AMAZON_USERID = 22;					//ArArea
	public const int AMAZON_PURCHASETOKEN = 23;				//ArArea
	public const int AMAZON_REQUESTID = 24;					//ArArea

	public const int KDDI_TRANSACTION = 25;					//KArea
	public const int KDDI_SIGNATURE = 26;					//KArea

	public const int MM_ORDERID = 27;						//MMArea
	public const int MM_PURCHASEDATE = 28;					//MMArea
	
	public const int MBIZ_EMONEY = 29;						//MBizArea
	public const int MBIZ_PURCHASEDATE = 30;				//MBizArea
	
	public const int GOOGLEPLAY_RECEIPT = 35;				//GPArea
	public const int GOOGLEPLAY_SIGNATURE = 36;				//GPArea

	/// <summary>
	/// One more than the largest value above (OZSTORE_TXID, 38); values 5 and 31 through 34 are not
	/// assigned to any name.
	/// </summary>
	public const int MAX_SUCCESS_STATE_VALUE = 39;

	/// <summary>
	/// Must be called before any other member of the Android implementation, since it creates the
	/// Java object that they all call through.
	/// </summary>
	public abstract void createPlugin();
	public abstract void setCallback(IInAppCallback IinAppCallback);	//콜백 스크립트 연결
	public abstract int iapInitialize(int billingTarget, string[] pids, string appid, bool autoVerify);	//최초 1회 호출
	public abstract void iapUninitialize();		//앱 종료시점에서 호출
	
	public abstract void iapStoreStart();		//마켓별 스토어 시작
	public abstract void iapStoreEnd();			//마켓별 스토어 종료
	public abstract void iapRestoreItem(string hubuid);		//미소비 상품 및 구매 이력 확인
	public abstract void iapBuyItem(string pid, int quantity, string hubuid, string orderKey); 	//구입처리
	public abstract void iapUseTestServer();			//개발서버 사용

	public abstract void iapBuyFinish();	// BUY_CANCELED 나 BUY_FAILED 인상황에서 BuyItemFinish를 호출해줄 수 있는 interface를 구성해줌.

	public abstract int iapRequestBalance(string uid);	//잔고 조회
	
	/***********************
	 * 라이센스 키체킹		*
	 * 마켓					*
	 * (LicenseCheck)		*
	 ***********************/
	public abstract void iapAuthorizeLicense(ILicenseCallback licenseCallback);
	public abstract void iapSelectTarget(ISelectTargetCallback selectTargetCallback);
	public abstract void setLogged(bool b);
	
	
	/* Lifecycle //////////////////////////////////////////////////////////////////////////////////////////////////// START */
	public abstract void onActivityResumed();
	public abstract void onActivityPaused();
	/* Lifecycle //////////////////////////////////////////////////////////////////////////////////////////////////// END */

	/*
	 * 현재 플러그인 버전
	 */
	public abstract string getVersion();
}

public class DRATADEXInAppPlugin : DRATADEXInAppPluginInterface{
	
	/// <summary>
	/// The three callback targets are static, so every instance of this class shares them and the
	/// last registration wins.
	/// </summary>
	static IInAppCallback Icb;
	static ILicenseCallback Ilicensecb;
	static ISelectTargetCallback Itargetcb;
	
	/// <summary>
	/// Rebuilt on every GET_ITEM_LIST or BUY_FAILED result and then passed out as the callback's
	/// state value.
	/// </summary>
	static ItemList[] itemList;
	static ErrorStateValue errorStateValue;
	
	/// <summary>
	/// Staged result fields, also static: the setX methods fill them one at a time, sendCallback
	/// reads them and resetSetting clears them, so each result must be fully staged and dispatched
	/// before the next one begins.
	/// </summary>
	static string pid;
	static int quantity;
	static string uid;
	static string orderKey;
	/// <summary>
	/// Starts as the raw text from setStateValue; sendCallback replaces it with a parsed form (a
	/// string array, an ItemList array or an ErrorStateValue) before handing it on.
	/// </summary>
	static object stateValue;
	
	private AndroidJavaObject exClass;
	
	public override void createPlugin() {
		// Looks up the running Android activity and constructs the Java plugin with it and this
		// GameObject's name, which is the name the Java side uses to reach the string-argument
		// methods below.
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		this.exClass = new AndroidJavaObject ("com.galrarex.module.inapp.unityplugin.InAppUnityPlugin",activity, this.gameObject.name);
	}
	
	public override void setCallback(IInAppCallback IinAppCallback) {
		Icb = IinAppCallback;
	}
	
	public override int iapInitialize(int billingTarget, string[] pids, string appid, bool autoVerify) {
		return exClass.Call<int>("iapInitialize", billingTarget, pids, appid, autoVerify);
	}
	
	public override void iapUninitialize() {
		exClass.Call("iapUninitialize");
	}
	
	public override void iapStoreStart() {
		exClass.Call("iapStoreStart");
	}
	
	public override void iapStoreEnd() {
		exClass.Call("iapStoreEnd");
	}
	
	public override void iapRestoreItem(string hubuid) {
		exClass.Call("iapRestoreItem", hubuid);
	}
	
	public override void iapBuyItem(string pid, int quantity, string hubuid, string orderKey) {
		exClass.Call("iapBuyItem", pid, quantity, hubuid, orderKey);
	}
	
	public override void iapUseTestServer() {
		exClass.Call("iapUseTestServer");
	}
	
	public override void iapBuyFinish() {
		exClass.Call("iapBuyFinish");
	}
	
	public override int iapRequestBalance(string uid) {
		return exClass.Call<int>("iapRequestBalance", uid);
	}

	public override void iapAuthorizeLicense(ILicenseCallback licenseCallback) {
		// The callback is stored before the Java call so that it is already in place when a reply
		// reaches setAUTHORIZE_LICENSE_SUCCESS or setAUTHORIZE_LICENSE_FAILED.
		Ilicensecb = licenseCallback;
		exClass.Call("iapAuthorizeLicense");
	}

	public override void iapSelectTarget(ISelectTargetCallback selectTargetCallback) {
		// Stored first for the same reason; replies arrive through setTARGETING_SUCCESS or
		// setTARGETING_FAILED.
		Itargetcb = selectTargetCallback;
		exClass.Call("iapSelectTarget");
	}
	
	public override void setLogged(bool b) {
		exClass.Call("setLogged",b);
	}
	
	/* Lifecycle //////////////////////////////////////////////////////////////////////////////////////////////////// START */
	public override void onActivityResumed() {
		exClass.Call("onActivityResumed");
	}
	
	public override void onActivityPaused() {
		exClass.Call("onActivityPaused");
	}
	/* Lifecycle //////////////////////////////////////////////////////////////////////////////////////////////////// END */
	
	/*
	 * 현재 플러그인 버전
	 */
	public override string getVersion() {
		return exClass.Call<string>("getVersion");
	}
	/* called From Anroid */
	private void setPid(string _pid)
	{
		pid = _pid;
	}
	
	private void setQuantity(string _quantity)
	{
		// A null string stages -1; otherwise the text is parsed as a decimal int, so "3" stages 3.
		if(_quantity != null) quantity = Int32.Parse(_quantity);
		else quantity = -1;
		
		Debug.Log("setQuantity : " + _quantity);
	}
	
	private void setUid(string _uid)
	{
		uid = _uid;
		
		// A null uid is replaced by the text "null", so the log line and the callback receive a
		// string rather than null; setOrderKey does the same.
		if(uid == null) uid = "null";
		
		Debug.Log("setUid : " + uid);
	}
	
	private void setOrderKey(string _orderKey)
	{
		orderKey = _orderKey;
		
		if(orderKey == null) orderKey = "null";
		
		Debug.Log("setOrderKey : " + orderKey);
	}
	
	private void setStateValue(string _stateValue)
	{
		stateValue = _stateValue;
		
		// The replacement matters here because sendCallback casts stateValue to string before it
		// splits it.
		if(stateValue == null) stateValue = "null";
		
		Debug.Log("setStateValue : " + stateValue);
	}
	
	private void sendCallback(string state)
	{
		// Each branch matches the state name exactly, builds the value its callback expects, calls
		// it with all five staged fields and then clears them with resetSetting.
		if("GET_ITEM_LIST".CompareTo(state) == 0)
		{
			// The text is a flat run of tab-separated tokens, four per product: ID, formatted
			// string, title, description.
			string[] strTokens = ((string)stateValue).Split('\t');
			
			Debug.Log("strTokens.Length : " + strTokens.Length);
			
			// Integer division sizes the array by whole groups; for example, 8 tokens give 2
			// entries.
			itemList = new ItemList[strTokens.Length/4];
			
			int beingIndex = 0;
			int count = 0;
			
			foreach(string token in strTokens)
			{
				// count%4 selects the field, and after the fourth field beingIndex moves on, so it
				// always equals the number of completed products.
				switch(count%4)
				{
				case 0:
					itemList[beingIndex] = new ItemList();
					itemList[beingIndex].productID = token;
					count++;
					break;
				case 1:
					itemList[beingIndex].formattedString = token;
					count++;
					break;
				case 2:
					itemList[beingIndex].localizedTitle = token;
					count++;
					break;
				case 3:
					itemList[beingIndex].localizedDescription = token;
					beingIndex++;
					count++;
					break;
				}
			}	
			
			// The staged quantity is overwritten with the number of products parsed, which is 2 in
			// the eight-token example.
			quantity = beingIndex;
			
			stateValue = itemList;
			if(stateValue == null) stateValue = "stateValue null";
            Icb.GET_ITEM_LIST(pid, quantity, uid, orderKey, stateValue);
			resetSetting();
		}
		else if("BUY_SUCCESS".CompareTo(state) == 0)
		{
			// The callback receives the split tokens as a string array, not the raw text.
			stateValue = ((string)stateValue).Split('\t');
			
			Icb.BUY_SUCCESS(pid, quantity, uid, orderKey, stateValue);
			resetSetting();
		}
		else if("BUY_FAILED".CompareTo(state) == 0)
		{
			string[] strTokens = ((string)stateValue).Split('\t');
			errorStateValue = new ErrorStateValue();
			
			int count = 0;
			
			foreach(string token in strTokens)
			{
				// Only counts 0, 1 and 2 have cases and count stops rising at 3, so tokens after
				// the third are ignored and missing ones leave the empty defaults.
				switch(count)
				{
				case 0:
					errorStateValue.errorCode = token;
					count++;
					break;
				case 1:
					errorStateValue.errorValue = token;
					count++;
					break;
				case 2:
					errorStateValue.errorMsg = token;
					count++;
					break;
				}
			}	
			
			stateValue = errorStateValue;
			if(stateValue == null) stateValue = "stateValue null";
            Icb.BUY_FAILED(pid, quantity, uid, orderKey, stateValue);
			resetSetting();
		}
		else if("BUY_CANCELED".CompareTo(state) == 0)
		{
            // Unlike the other branches, this one passes the staged text on as it is, with no
            // splitting.
            Icb.BUY_CANCELED(pid, quantity, uid, orderKey, stateValue);
            resetSetting();
		}
		else if("RESTORE_SUCCESS".CompareTo(state) == 0)
		{
			// Split into a string array the same way as BUY_SUCCESS.
			stateValue = ((string)stateValue).Split('\t');
			
            Icb.RESTORE_SUCCESS(pid, quantity, uid, orderKey, stateValue);
            resetSetting();
		}
        else
        {
            // An unrecognised state calls no callback but still clears the staged fields.
            resetSetting();
        }
	}
	
	/// <summary>
	/// Clears everything a result staged; quantity returns to 0, not the -1 that setQuantity uses
	/// for a null value.
	/// </summary>
	private void resetSetting() {
		pid = null;
		quantity = 0;
		uid = null;
		orderKey = null;
		stateValue = null;
	}
	
	private void setAUTHORIZE_LICENSE_SUCCESS(string stateValue)
	{
		// Forwards the Java text unchanged to the license callback registered in
		// iapAuthorizeLicense.
		Ilicensecb.AUTHORIZE_LICENSE_SUCCESS(stateValue);
	}
	
	private void setAUTHORIZE_LICENSE_FAILED(string stateValue)
	{
		Ilicensecb.AUTHORIZE_LICENSE_FAILED(stateValue);
	}
	
	private void setTARGETING_SUCCESS(string target) {
		// The Java side sends the target as text, which is parsed as a decimal int before it is
		// passed on; the failure path does the same for its error value.
		Itargetcb.TARGETING_SUCCESS(Int32.Parse(target));
	}
	
	private void setTARGETING_FAILED(string error) {
		Itargetcb.TARGETING_FAILED(Int32.Parse(error));
	}
}
