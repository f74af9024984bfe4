using UnityEngine;

public class InAppSampleScript : MonoBehaviour
{

    const int btnNum = 6;              // 버튼 개수
    /// <summary>
    /// Static initialisers run once, when the class is first used, so the layout keeps the screen
    /// size read then and does not follow later rotation or resizing.
    /// </summary>
    static int screenW = Screen.width  > Screen.height ? Screen.width : Screen.height;
    static int screenH = Screen.height > Screen.width ? Screen.height : Screen.width;
    static int btnWidth  = 150;         // 버튼 넓이
    static int btnHeight = 50;          // 버튼 높이
    /// <summary>
    /// Centres the button column on screenW. With screenW 1920 and width 150, btnX = 960 - 75 =
    /// 885.
    /// </summary>
    int btnX = screenW / 2 - btnWidth / 2;     // 버튼 위치 X
    /// <summary>
    /// Puts the first button one button height above a sixth of screenH. With screenH 1920, btnY =
    /// 320 - 50 = 270.
    /// </summary>
    int btnY = screenH / 6 - btnHeight;        // 버튼 위치 Y
    /// <summary>
    /// Static so the nested InAppCB, which holds no reference to this script, can call iapBuyFinish
    /// after a purchase.
    /// </summary>
    private static DRATADEXInAppPlugin inAppPlugin;
    private InAppCB inappcb;

    // Use this for initialization
    void Start()
    {
        // The callback must exist before setCallback below. The same object is also passed to
        // iapSelectTarget and iapAuthorizeLicense.
        inappcb = new InAppCB();
        inAppPlugin = gameObject.AddComponent<DRATADEXInAppPlugin>();
        // createPlugin runs before setCallback, the same order every script here uses.
        inAppPlugin.createPlugin();

        inAppPlugin.setCallback(inappcb);
    }

    // Update is called once per frame
    void Update()
    {

    }
    
    /// <summary>
    /// Uses inAppPlugin with no null check, so it relies on Start having run first.
    /// </summary>
    void OnApplicationPause(bool isPause) 
    { 
		if ( isPause ) 
		{
			inAppPlugin.onActivityPaused();
		} 
		else 
		{
			inAppPlugin.onActivityResumed();
		}
		
	}

    /// <summary>
    /// Buttons are stacked one height apart: i = 0 gives btnY, and i = 2 gives btnY + 100.
    /// </summary>
    private int computePosY(int i)
    {
        return btnY + btnHeight * i;
    }

    void OnGUI()
    {
        // The i++ in each call makes code order the screen order, so inserting a button shifts
        // every button below it.
        int i = 0;

        if (GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "SelectTarget"))
        {
            Debug.Log("SelectTarget");
            inAppPlugin.iapSelectTarget(inappcb);
        }

        if (GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "AuthorizeLicense"))
        {
            Debug.Log("AuthorizeLicense");
            inAppPlugin.iapAuthorizeLicense(inappcb);
        }

        if (GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "initialize"))
        {
            Debug.Log("initialize");

			//itemids
			//어플의 만들어진 아이템 아이디
			string[] itemids = new string[3];
			itemids[0] = "a";
			itemids[1] = "b";
			itemids[2] = "c";

            inAppPlugin.iapUseTestServer();

			inAppPlugin.iapInitialize(4, itemids, "YOUR_APP_ID", true);
        }

        if (GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "iapStoreStart"))
        {
            Debug.Log("iapStoreStart");
            inAppPlugin.iapStoreStart();
        }

        if (GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "iapBuyItem"))
        {
            Debug.Log("iapBuyItem");
            //pid : 인앱결제 상품 ID
            //quantity : 구입 아이템 갯수
            //hubuid : HUB UID
            //gameData : 구매시 받는 파리미터로 App Server에서 검증하거나 구매 절차에 따른 정보를 저장하고 싶을 때 활용합니다.
            //보낼수 있는 파라미터 String 갯수는 한마켓당 5개로 제한합니다.
            inAppPlugin.iapBuyItem("Q02D10123611",1,"123456", "abc1234");
        }

        // Application.Quit is ignored in the Unity Editor, so this only ends a player build.
        if (GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "Exit"))
            Application.Quit();
    }



    /// <summary>
    /// Handle the event received when the Hive SDK has finished an action.
    /// </summary>
    private class InAppCB : IInAppCallback, ILicenseCallback, ISelectTargetCallback
    {
        /// <summary>
        /// GET ItemList Sdk가 성공한 경우 들어옴.
        /// </summary>
        /// <param name="pid">인앱결제 상품 ID.</param>
        /// <param name="quantity">아이템 갯수.</param>
        /// <param name="hubuid">HubUID.</param>
        /// <param name="orderKey">HUB, App Server 에서 검증을 위한 key 값.</param>
        /// <param name="stateValue">상황에 맞는 처리 작업.</param>
        public void GET_ITEM_LIST(string pid, int quantity, string hubuid, string orderKey, object stateValue)
        {
			Debug.Log("GET_ITEM_LIST");

			// stateValue must be an ItemList[]. Any other type throws InvalidCastException, and
			// null passes the cast but throws at Length.
			ItemList[] itemList = (ItemList[])stateValue; 
			for (int i = 0; i < itemList.Length; i++)
			{
				Debug.Log("==========itemList[" + i + "]==========");
				Debug.Log("pid      : " + itemList[i].productID);
				Debug.Log("price    : " + itemList[i].formattedString);
				Debug.Log("itemname : " + itemList[i].localizedTitle);
				Debug.Log("itemdiv  : " + itemList[i].localizedDescription);
			}
        }

        /// <summary>
        /// BUY_COMPLETE Sdk 가 성공한 경우 들어옴.
        /// </summary>
        /// <param name="pid">Pid.</param>
        /// <param name="quantity">Quantity.</param>
        /// <param name="hubuid">Hubuid.</param>
        /// <param name="orderKey">Order key.</param>
        /// <param name="stateValue">State value.</param>
        public void BUY_SUCCESS(string pid, int quantity, string hubuid, string orderKey, object stateValue)
        {
			Debug.Log("BUY_SUCCESS");
			Debug.Log("PID : " + pid);
            Debug.Log("quantity : " + quantity);
            Debug.Log("hubuid : " + hubuid);
            Debug.Log("orderKey : " + orderKey);

			// stateValue must be a string[] whose slot 0 holds the numeric market code and slot 1
			// the market name.
			string[] data = (string[])stateValue;
			Debug.Log("stateValue MARKET_NAME : " + data[1]);

			// A non-numeric slot 0 makes int.Parse throw, which also skips iapBuyFinish below.
			// Each market reads its own fixed slots, so the array must reach the highest one used:
			// 39 entries for code 4 because of data[38]. Codes without a case log only the name.
			switch(int.Parse(data[0]))
			{
			case 2:    //티스토어
				Debug.Log("stateValue TSTORE_TRANSACTION : " + data[4]);
				break;
			case 3: //KT
				Debug.Log("stateValue OLLEHMARKET_TRANSACTIONID : " + data[6]);
				Debug.Log("stateValue OLLEHMARKET_DATELOCAL : " + data[7]);
				break;
			case 4:   //OZ
				Debug.Log("stateValue OZSTORE_DATELOCAL : " + data[8]);
				Debug.Log("stateValue OZSTORE_UKEY : " + data[37]);
				Debug.Log("stateValue OZSTORE_TXID : " + data[38]);
				break;
			case 5: //MRM
				Debug.Log("stateValue THIRDPARTY_ORDERKEY : " + data[9]);
				break;
			case 6://QIIP
				Debug.Log("stateValue QIIP_DATELOCAL : " + data[10]);
				break;
			case 7://HAMI
				Debug.Log("stateValue HAMI_DATELOCAL : " + data[11]);
				break;
			case 8://NORRITEC
				Debug.Log("stateValue NORRITEC_BILLINGNUM : " + data[12]);
				break;
			case 9://PLASMA
				Debug.Log("stateValue PLASMA_PAYMENTID : " + data[13]);
				Debug.Log("stateValue PLASMA_PURCHASEID : " + data[14]);
				Debug.Log("stateValue PLASMA_ITEMID : " + data[15]);
				Debug.Log("stateValue PLASMA_VERIFYURL : " + data[16]);
				Debug.Log("stateValue PLASMA_PARAM1 : " + data[17]);
				Debug.Log("stateValue PLASMA_PARAM2 : " + data[18]);
				Debug.Log("stateValue PLASMA_PARAM3 : " + data[19]);

				break;
				
			case 10://AMAZON
				Debug.Log("stateValue AMAZON_PRODUCTID : " + data[21]);
				Debug.Log("stateValue AMAZON_USERID : " + data[22]);
				Debug.Log("stateValue AMAZON_PURCHASETOKEN : " + data[23]);
				Debug.Log("stateValue AMAZON_REQUESTID : " + data[24]);
				break;
			case 11://KDDI
				Debug.Log("stateValue KDDI_TRANSACTION : " + data[25]);
				Debug.Log("stateValue KDDI_SIGNATURE : " + data[26]);
				break;

			case 12://MM
				Debug.Log("stateValue MM_ORDERID : " + data[27]);
				Debug.Log("stateValue MM_PURCHASEDATE : " + data[28]);
				break;
			default:
				break;
			}

			// Reached only after the logging above completes. BUY_FAILED and BUY_CANCELED never
			// call it.
			inAppPlugin.iapBuyFinish();
        }

        /// <summary>
        /// BUY_FAILED Sdk 가 실패한 경우 들어옴.
        /// </summary>
        /// <param name="pid">Pid.</param>
        /// <param name="quantity">Quantity.</param>
        /// <param name="hubuid">Hubuid.</param>
        /// <param name="orderKey">Order key.</param>
        /// <param name="stateValue">State value.</param>
        public void BUY_FAILED(string pid, int quantity, string hubuid, string orderKey, object stateValue)
        {
			Debug.Log("BUY_FAILED");
			Debug.Log("PID : " + pid);
			Debug.Log("quantity : " + quantity);
			Debug.Log("hubuid : " + hubuid);
			Debug.Log("orderKey : " + orderKey);

			// Here stateValue must be an ErrorStateValue, unlike the string[] of the success
			// paths. Another type throws InvalidCastException.
			ErrorStateValue data = (ErrorStateValue)stateValue;
			Debug.Log("stateValue errorCode : " + data.errorCode);
			Debug.Log("stateValue errorValue : " + data.errorValue);
			Debug.Log("stateValue errorMsg : " + data.errorMsg);
        }


        /// <summary>
        /// Buy Canceled.
        /// </summary>
        /// <param name="pid">Pid.</param>
        /// <param name="quantity">Quantity.</param>
        /// <param name="hubuid">Hubuid.</param>
        /// <param name="orderKey">Order key.</param>
        /// <param name="stateValue">State value.</param>
        public void BUY_CANCELED(string pid, int quantity, string hubuid, string orderKey, object stateValue)
        {
            Debug.Log("BUY_CANCELED");
            Debug.Log("PID : " + pid);
            Debug.Log("quantity : " + quantity);
            Debug.Log("hubuid : " + hubuid);
            Debug.Log("orderKey : " + orderKey);

            // Logged whole with no cast, so any type is accepted, and a null stateValue prints as
            // an empty string.
            Debug.Log("stateValue : " + stateValue);
        }
			
		/// <summary>
		/// Restore
		/// </summary>
		/// <param name="pid">Pid.</param>
		/// <param name="quantity">Quantity.</param>
		/// <param name="hubuid">Hubuid.</param>
		/// <param name="orderKey">Order key.</param>
		/// <param name="stateValue">State value.</param>
		public void RESTORE_SUCCESS(string pid, int quantity, string hubuid, string orderKey, object stateValue)
		{
			Debug.Log("RESTORE_SUCCESS");
			Debug.Log("PID : " + pid);
			Debug.Log("quantity : " + quantity);
			Debug.Log("hubuid : " + hubuid);
			Debug.Log("orderKey : " + orderKey);
			
			// Same slot layout and parsing rules as BUY_SUCCESS, but no iapBuyFinish follows a
			// restore.
			string[] data = (string[])stateValue;
			Debug.Log("stateValue MARKET_NAME : " + data[1]);
			
			switch(int.Parse(data[0]))
			{
			case 2:    //티스토어
				Debug.Log("stateValue TSTORE_TRANSACTION : " + data[4]);
				break;
			case 3: //KT
				Debug.Log("stateValue OLLEHMARKET_TRANSACTIONID : " + data[6]);
				Debug.Log("stateValue OLLEHMARKET_DATELOCAL : " + data[7]);
				break;
			case 4:   //OZ
				Debug.Log("stateValue OZSTORE_DATELOCAL : " + data[8]);
				Debug.Log("stateValue OZSTORE_UKEY : " + data[37]);
				Debug.Log("stateValue OZSTORE_TXID : " + data[38]);
				break;
			case 5: //MRM
				Debug.Log("stateValue THIRDPARTY_ORDERKEY : " + data[9]);
				break;
			case 6://QIIP
				Debug.Log("stateValue QIIP_DATELOCAL : " + data[10]);
				break;
			case 7://HAMI
				Debug.Log("stateValue HAMI_DATELOCAL : " + data[11]);
				break;
			case 8://NORRITEC
				Debug.Log("stateValue NORRITEC_BILLINGNUM : " + data[12]);
				break;
			case 9://PLASMA
				Debug.Log("stateValue PLASMA_PAYMENTID : " + data[13]);
				Debug.Log("stateValue PLASMA_PURCHASEID : " + data[14]);
				Debug.Log("stateValue PLASMA_ITEMID : " + data[15]);
				Debug.Log("stateValue PLASMA_VERIFYURL : " + data[16]);
				Debug.Log("stateValue PLASMA_PARAM1 : " + data[17]);
				Debug.Log("stateValue PLASMA_PARAM2 : " + data[18]);
				Debug.Log("stateValue PLASMA_PARAM3 : " + data[19]);
				
				break;
				
			case 10://AMAZON
				Debug.Log("stateValue AMAZON_PRODUCTID : " + data[21]);
				Debug.Log("stateValue AMAZON_USERID : " + data[22]);
				Debug.Log("stateValue AMAZON_PURCHASETOKEN : " + data[23]);
				Debug.Log("stateValue AMAZON_REQUESTID : " + data[24]);
				break;
			case 11://KDDI
				Debug.Log("stateValue KDDI_TRANSACTION : " + data[25]);
				Debug.Log("stateValue KDDI_SIGNATURE : " + data[26]);
				break;
				
			case 12://MM
				Debug.Log("stateValue MM_ORDERID : " + data[27]);
				Debug.Log("stateValue MM_PURCHASEDATE : " + data[28]);
				break;
			default:
				break;
			}
		}

        /// <summary>
        /// AuthorizeLicense SDK 가 성공한 경우 들어옴.
        /// </summary>
        /// <param name="stateValue"></param>
        public void AUTHORIZE_LICENSE_SUCCESS(object stateValue)
        {
            // Concatenation turns a null stateValue into an empty string rather than throwing.
            Debug.Log("AUTHORIZE_LICENSE_SUCCESS " + stateValue);
        }

        /// <summary>
        /// AuthorizeLicense SDK 가 실패한 경우 들어옴.
        /// </summary>
        /// <param name="stateValue"></param>
        public void AUTHORIZE_LICENSE_FAILED(object stateValue)
        {
            Debug.Log("AUTHORIZE_LICENSE_FAILED " + stateValue);
        }
		
		/// <summary>
		/// SelectTarget 성공한 경우 들어옴.
		/// </summary>
		/// <param name="target"></param>
		public void TARGETING_SUCCESS(int target)
		{
			Debug.Log("TARGETING_SUCCESS " + target);
		}
		
		/// <summary>
		/// SelectTarget 실패한 경우 들어옴.
		/// </summary>
		/// <param name="error"></param>
		public void TARGETING_FAILED(int error)
		{
			Debug.Log("TARGETING_FAILED " + error);
		}
    }       //class InAppCB
}
