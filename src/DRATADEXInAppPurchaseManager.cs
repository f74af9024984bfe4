/*
 * Runs in-app purchases through a plugin component and the game server. Start creates the plugin
 * and asks it to pick a billing target, and TARGETING_SUCCESS stores that target and calls
 * Initialize. GET_ITEM_LIST then fills ItemInfoDic and sets IsInitialized, which runs any action
 * queued by CheckInitialized. A purchase goes BuyItem, then a server transaction request, then
 * OnRecvTransaction, then plugin iapBuyItem, then BUY_SUCCESS, which saves PID, receipt and
 * signature to PlayerPrefs and sends them with SendBuyItemMsg. Failures and cancels call
 * CancelTransaction, and SendSelectedBuyItemMsg can resend the saved purchase later under a new
 * transaction.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

//! 인앱 결제를 처리하는 매니저 클래스
//------------------------------------------------------------------------------
public class DRATADEXInAppPurchaseManager : SingletonBehaviour< DRATADEXInAppPurchaseManager >
{
	// 싱글턴인 경우 생성자 필요
	//--------------------------------------------------------------------------
	DRATADEXInAppPurchaseManager()
	{
		// ItemPIDList is read once, here, and is the list later passed to iapInitialize and
		// scanned by GetItemIndex, so DBManager.Instance must be usable when this object is
		// constructed.
		ItemPIDList		= SingletonBehaviour< DBManager >.Instance.GetPurchaseCashPIDList();
		ItemInfoDic		= new Dictionary<int,ItemList>();
		CurTransaction	= null;
		// IsAutoVerify is passed unchanged to iapInitialize; receipts are instead sent to the game
		// server in SendBuyItemMsg.
		IsAutoVerify	= false;
	}

	// 콜백 객체
	//--------------------------------------------------------------------------
    private class InAppCallback : IInAppCallback, ILicenseCallback, ISelectTargetCallback
    {
		// 상점에서 제공하는 아이템 리스트 조회 결과
		//----------------------------------------------------------------------
		public void GET_ITEM_LIST( string pid, int quantity, string hubuid, string orderKey, object stateValue )
        {
		    Debug.Log( "GET_ITEM_LIST" );

            //! 주문고유번호를 저장해서 결제 요청할때 매개인자로 넘겨줘야 한다
            SingletonBehaviour<DRATADEXInAppPurchaseManager>.Instance.OrderKey = orderKey;

		    // stateValue is cast directly, so any value that is not an ItemList[] throws here and
		    // IsInitialized is never set.
		    ItemList[] itemList = (ItemList[])stateValue;

		    // Clearing first makes a repeated list response replace the old entries instead of
		    // mixing with them.
		    SingletonBehaviour<DRATADEXInAppPurchaseManager>.Instance.ItemInfoDic.Clear();
		    for( var i = 0 ; i < itemList.Length ; ++i )
		    {
		        Debug.Log( "==========itemList["+i+"]==========" );
        		Debug.Log( "pid      : "+itemList[i].productID );
		        Debug.Log( "price    : "+itemList[i].formattedString );
		        Debug.Log( "itemname : "+itemList[i].localizedTitle );
		        Debug.Log( "itemdiv  : "+itemList[i].localizedDescription );
				// Each store item is matched back to its crystal row by productID, the store's
				// formatted price is written into that row, and the item is stored under data.Key,
				// which GetItemInfo later looks up.
				crystal data = SingletonBehaviour< DBManager >.Instance.GetPurchaseCash(itemList[i].productID);
				data.crystal_price_ios = itemList[i].formattedString;
				SingletonBehaviour<DRATADEXInAppPurchaseManager>.Instance.ItemInfoDic[data.Key] = itemList[i];
		    }

			// Set only after the loop, so any action queued through CheckInitialized sees a fully
			// filled ItemInfoDic.
			SingletonBehaviour< DRATADEXInAppPurchaseManager >.Instance.IsInitialized = true;
        }

		// 아이템 구매 성공
		//----------------------------------------------------------------------
		public void BUY_SUCCESS( string pid, int quantity, string hubuid, string orderKey, object stateValue )
		{
			// The purchase wait UI is turned off first, so it is cleared even if parsing
			// stateValue below throws.
			SingletonBehaviour<NetworkManager>.Instance.TurnOnWaitUI( false, eWaitID.PURCHASE );

			Debug.Log( "BUY_SUCCESS" );
			Debug.Log( "PID : " +pid );
			Debug.Log( "quantity : "+quantity );
			Debug.Log( "hubuid : "+hubuid );
			Debug.Log( "orderKey : "+orderKey );

			// Slot 0 holds the numeric market code and slot 1 the market name; Int32.Parse throws
			// FormatException if slot 0 is not a number.
			string[]    result   = (string[])stateValue;
			bool	    isNorritec   = false;
			Debug.Log( "stateValue MARKET_NAME : "+result[1] );
			// The switch only logs market-specific slots; its one effect is isNorritec. For
			// example result[0] = "8" logs result[12] and sets isNorritec to true, while "2" logs
			// result[4] and leaves it false.
			switch( Int32.Parse(result[0]) )
			{
				case 2 : 
				 {
					Debug.Log( "stateValue TSTORE_TRANSACTION : "+result[4] );
				 } break;
				case 3 :
				 {
					Debug.Log( "stateValue OLLEHMARKET_TRANSACTIONID : "+result[6] );
					Debug.Log( "stateValue OLLEHMARKET_DATELOCAL : "+result[7] );
				 } break;
				case 4 :
				 {
					Debug.Log( "stateValue OZSTORE_DATELOCAL : "+result[8] );
				 } break;
				case 5 :
				 {
					Debug.Log( "stateValue THIRDPARTY_ORDERKEY : "+result[9] );
				 } break;
				case 6 :
				 {
					Debug.Log( "stateValue QIIP_DATELOCAL : "+result[10] );
				 } break;
				case 7 :
				 {
					Debug.Log( "stateValue HAMI_DATELOCAL : "+result[11] );
				 } break;
				case 8 :
				 {
					Debug.Log( "stateValue NORRITEC_BILLINGNUM : "+result[12] );
					// Code 8 is the same value that IsBillingTargetNorritec tests. It selects the
					// receipt-only path below.
					isNorritec	= true;
				 } break;
				case 9 :
				 {
					Debug.Log( "stateValue PLASMA_PAYMENTID : "+result[13] );
					Debug.Log( "stateValue PLASMA_PURCHASEID : "+result[14] );
					Debug.Log( "stateValue PLASMA_ITEMID : "+result[15] );
					Debug.Log( "stateValue PLASMA_VERIFYURL : "+result[16] );
					Debug.Log( "stateValue PLASMA_PARAM1 : "+result[17] );
					Debug.Log( "stateValue PLASMA_PARAM2 : "+result[18] );
					Debug.Log( "stateValue PLASMA_PARAM3 : "+result[19] );
				 } break;
				case 10 :
				 {
					Debug.Log( "stateValue AMAZON_PRODUCTID : "+result[21] );
					Debug.Log( "stateValue AMAZON_USERID : "+result[22] );
					Debug.Log( "stateValue AMAZON_PURCHASETOKEN : "+result[23] );
					Debug.Log( "stateValue AMAZON_REQUESTID : "+result[24] );
				 } break;
				case 11 :
				 {
					Debug.Log( "stateValue KDDI_TRANSACTION : "+result[25] );
					Debug.Log( "stateValue KDDI_SIGNATURE : "+result[26] );
				 } break;
				case 12 :
				 {
					Debug.Log( "stateValue MM_ORDERID : "+result[27] );
					Debug.Log( "stateValue MM_PURCHASEDATE : "+result[28] );
				 } break;
				default:
				 {
				 } break;
			}

			// 제플린 플러그인에 필수적인 함수
		    // 마켓에서 결제 시도시에 어떠한 응답이라도 오면 반드시 호출해 줘야 합니다. ( BUY_SUCCESS , BUY_FAILED , BUY_CANCELED )
		    SingletonBehaviour<DRATADEXInAppPurchaseManager>.Instance.SelectedPID = pid;
		    // This runs before the receipt branch, so the plugin is told the purchase finished
		    // even if reading the receipt slots below throws.
		    SingletonBehaviour<DRATADEXInAppPurchaseManager>.Instance.InAppPlugin.iapBuyFinish();

			// 혼자놀기 자동검증을 쓰지 않으므로, 자체 서버로 검증
			if( isNorritec )
			{
				// In this branch the receipt is the same slot 12 value that case 8 logged above.
				string receipt		= result[12];

				// The receipt is saved to PlayerPrefs before it is sent. If the send is lost,
				// SendSelectedBuyItemMsg can resend it later. The Norritec path has no signature,
				// which matches the shorter check in HasSelectedItemInfo.
				SingletonBehaviour<DRATADEXInAppPurchaseManager>.Instance.SelectedReceipt	= receipt;
				// The setter stores null as an empty string, which HasSelectedItemInfo does not
				// check for this market.
				SingletonBehaviour<DRATADEXInAppPurchaseManager>.Instance.SelectedSignature	= null;

				SingletonBehaviour<DRATADEXInAppPurchaseManager>.Instance.SendBuyItemMsg( pid, receipt, null );
			}
			else
			{
				// For every market except Norritec, the receipt and signature are read from fixed
				// slots 35 and 36 of the state array. Both must be present, or indexing throws
				// before anything is sent.
				string receipt		= result[35];
				string signature	= result[36];

				SingletonBehaviour<DRATADEXInAppPurchaseManager>.Instance.SelectedReceipt	= receipt;
				SingletonBehaviour<DRATADEXInAppPurchaseManager>.Instance.SelectedSignature	= signature;

				SingletonBehaviour<DRATADEXInAppPurchaseManager>.Instance.SendBuyItemMsg( pid, receipt, signature );
			}
		}
		
		// 구매 실패
		//----------------------------------------------------------------------
        public void BUY_FAILED( string pid, int quantity, string hubuid, string orderKey, object stateValue )
        {
			// This turns off the PURCHASE wait UI that OnRecvTransaction turned on before calling
			// iapBuyItem.
			SingletonBehaviour<NetworkManager>.Instance.TurnOnWaitUI( false, eWaitID.PURCHASE );

		    Debug.Log ( "BUY_FAILED" );
		    Debug.Log ( "PID : "+pid );
		    Debug.Log ( "quantity : "+quantity );
		    Debug.Log ( "hubuid : "+hubuid );
		    Debug.Log ( "orderKey : "+orderKey );

		    // The error details are only logged; the user sees a fixed notice, not the error text.
		    ErrorStateValue errValue = (ErrorStateValue)stateValue;
		    Debug.Log( "stateValue errorCode : "+errValue.errorCode );
		    Debug.Log( "stateValue errorValue : "+errValue.errorValue );
		    Debug.Log( "stateValue errorMsg : "+errValue.errorMsg );        
		    
		    // Returns the held server transaction; the saved PID, receipt and signature in
		    // PlayerPrefs are left as they are, since ClearSelectedItemInfo is not called.
		    SingletonBehaviour<DRATADEXInAppPurchaseManager>.Instance.CancelTransaction();

			// 실패 오류메시지 출력
			if( MenuMain.instance != null )
			{
				// The notice opens only while MenuMain.instance exists; elsewhere the failure
				// shows only in the log.
				MsgBoxManager.Instance.MsgBoxNotice.Open( null, "login_guest_purchase_fail_tiltle", "login_guest_purchase_fail", null, null, false );
			}
        }
		
		// 구매 취소
		//----------------------------------------------------------------------
        public void BUY_CANCELED( string pid, int quantity, string hubuid, string orderKey, object stateValue )
        {
			SingletonBehaviour<NetworkManager>.Instance.TurnOnWaitUI( false, eWaitID.PURCHASE );

		    Debug.Log( "BUY_CANCELED" );
		    Debug.Log( "PID : "+pid );
		    Debug.Log( "quantity : "+quantity );
		    Debug.Log( "hubuid : "+hubuid );
		    Debug.Log( "orderKey : "+orderKey );
		    Debug.Log( "stateValue : "+stateValue );

			// Unlike BUY_FAILED, a cancel returns the transaction without showing any message.
			SingletonBehaviour<DRATADEXInAppPurchaseManager>.Instance.CancelTransaction();
        }
		
		// 아이템 복원 성공
		//----------------------------------------------------------------------
        public void RESTORE_SUCCESS( string pid, int quantity, string hubuid, string orderKey, object stateValue )
        {
		    Debug.Log ( "RESTORE_SUCCESS" );
		    Debug.Log ( "PID : "+pid );
		    Debug.Log ( "quantity : "+quantity );
		    Debug.Log ( "hubuid : "+hubuid );
		    Debug.Log ( "orderKey : "+orderKey );

		    // Same array layout as in BUY_SUCCESS; here every field is only logged, and no receipt
		    // is saved or sent to the server.
		    string[] result = (string[])stateValue;
		    Debug.Log ( "stateValue MARKET_NAME : "+result[1] );
		    switch( Int32.Parse(result[0]) )
		    {
				case 2 : 
				 {
					Debug.Log( "stateValue TSTORE_TRANSACTION : "+result[4] );
				 } break;
				case 3 :
				 {
					Debug.Log( "stateValue OLLEHMARKET_TRANSACTIONID : "+result[6] );
					Debug.Log( "stateValue OLLEHMARKET_DATELOCAL : "+result[7] );
				 } break;
				case 4 :
				 {
					Debug.Log( "stateValue OZSTORE_DATELOCAL : "+result[8] );
				 } break;
				case 5 :
				 {
					Debug.Log( "stateValue THIRDPARTY_ORDERKEY : "+result[9] );
				 } break;
				case 6 :
				 {
					Debug.Log( "stateValue QIIP_DATELOCAL : "+result[10] );
				 } break;
				case 7 :
				 {
					Debug.Log( "stateValue HAMI_DATELOCAL : "+result[11] );
				 } break;
				case 8 :
				 {
					Debug.Log( "stateValue NORRITEC_BILLINGNUM : "+result[12] );
				 } break;
				case 9 :
				 {
					Debug.Log ( "stateValue PLASMA_PAYMENTID : "+result[13] );
					Debug.Log ( "stateValue PLASMA_PURCHASEID : "+result[14] );
					Debug.Log ( "stateValue PLASMA_ITEMID : "+result[15] );
					Debug.Log ( "stateValue PLASMA_VERIFYURL : "+result[16] );
					Debug.Log ( "stateValue PLASMA_PARAM1 : "+result[17] );
					Debug.Log ( "stateValue PLASMA_PARAM2 : "+result[18] );
					Debug.Log ( "stateValue PLASMA_PARAM3 : "+result[19] );
				 } break;
				case 10 :
				 {
					Debug.Log ( "stateValue AMAZON_PRODUCTID : "+result[21] );
					Debug.Log ( "stateValue AMAZON_USERID : "+result[22] );
					Debug.Log ( "stateValue AMAZON_PURCHASETOKEN : "+result[23] );
					Debug.Log ( "stateValue AMAZON_REQUESTID : "+result[24] );
				 } break;
				case 11 :
				 {
					Debug.Log ( "stateValue KDDI_TRANSACTION : "+result[25] );
					Debug.Log ( "stateValue KDDI_SIGNATURE : "+result[26] );
				 } break;
				case 12 :
				 {
					Debug.Log( "stateValue MM_ORDERID : "+result[27] );
					Debug.Log( "stateValue MM_PURCHASEDATE : "+result[28] );
				 } break;
				default:
				 {
				 } break;
		    }
		}

		// 라이선스 확인 콜백
		//----------------------------------------------------------------------
		public void AUTHORIZE_LICENSE_SUCCESS(object stateValue)
		{
			// Both license callbacks only write the state value to the log.
			Debug.Log("AUTHORIZE_LICENSE_SUCCESS " + stateValue);
		}
		
		public void AUTHORIZE_LICENSE_FAILED(object stateValue)
		{
			Debug.Log("AUTHORIZE_LICENSE_FAILED " + stateValue);
		}

		// 사용할 마켓을 선택하는 콜백
		//----------------------------------------------------------------------
		public void TARGETING_SUCCESS(int target)
		{
			Debug.Log("TARGETING_SUCCESS " + target);

			if( target == 1 )
			{
				// A target of 1 is stored as 15. The stored value is what iapInitialize and
				// IsBillingTargetNorritec see afterwards.
				target	= 15;
			}

			// BillingTarget must be stored before Initialize below, because Initialize passes it
			// to iapInitialize.
			SingletonBehaviour< DRATADEXInAppPurchaseManager >.Instance.BillingTarget = target;
			SingletonBehaviour<NetworkManager>.Instance.TurnOnWaitUI( false, eWaitID.SELECT_BILLINGTARGET );
			// Item lookup starts only after a target is chosen; its result arrives in
			// GET_ITEM_LIST.
			SingletonBehaviour<DRATADEXInAppPurchaseManager>.Instance.Initialize();
		}
		
		public void TARGETING_FAILED(int error)
		{
			Debug.Log("TARGETING_FAILED " + error);
			// Codes 0 and -99 restart selection, which turns the selection wait UI on again; any
			// other code ends here with no retry.
			if( error == 0 || error == -99 )
			{
				SingletonBehaviour<DRATADEXInAppPurchaseManager>.Instance.SelectTarget();
			}
		}
    }

	// 허브플러그인을 담당하는 컴포넌트
	//--------------------------------------------------------------------------
	public DRATADEXInAppPlugin InAppPlugin { get; private set; }

	// 콜백 객체
	//--------------------------------------------------------------------------
	private InAppCallback InAppCb { get; set; }
	
    // 스토어에서 조회할 아이템 PID
	//--------------------------------------------------------------------------
    public string[]					ItemPIDList		{ get; private set; }

    // 구매 후 인증서버로 사용할 우리가 만든 데이터
	//--------------------------------------------------------------------------
	public Dictionary<int,ItemList>	ItemInfoDic		{ get; set; }
	/// <summary>
	/// Written by GET_ITEM_LIST and passed to every iapBuyItem call, so it is empty until the item
	/// list has arrived.
	/// </summary>
	public string					OrderKey		{ get; set; }
	public bool						IsAutoVerify	{ get; private set; }

	// 구매 요청한 아이템 PID
	//--------------------------------------------------------------------------
	public string SelectedPID
	{
		// Kept in PlayerPrefs so it survives a restart; the setter turns null into an empty
		// string, so the getter never returns null and empty means no purchase is pending.
		get { return PlayerPrefs.GetString( "SelectedPID", string.Empty ); }
        private set
		{
			if( value == null )
			{
				value = string.Empty;
			}

			PlayerPrefs.SetString( "SelectedPID", value );
		}
	}

	// 구매 요청한 영수증
	//--------------------------------------------------------------------------
	public string SelectedReceipt
	{
		// Same null-to-empty rule as SelectedPID; HasSelectedItemInfo treats an empty value as
		// missing.
		get { return PlayerPrefs.GetString( "SelectedReceipt", string.Empty ); }
		set
		{
			if( value == null )
			{
				value = string.Empty;
			}

			PlayerPrefs.SetString( "SelectedReceipt", value );
		}
	}

	// 구매 요청한 서명
	//--------------------------------------------------------------------------
	public string SelectedSignature
	{
		get { return PlayerPrefs.GetString( "SelectedSignature", string.Empty ); }
        set
		{
			if( value == null )
			{
				value = string.Empty;
			}

			PlayerPrefs.SetString( "SelectedSignature", value );
		}
	}
	
	// 서버로부터 받은 트랜잭션(구매 진행 중이 아닌 경우엔 null)
	//--------------------------------------------------------------------------
	public byte[] CurTransaction { get; set; }

	public int BillingTarget { get; private set; }
	/// <summary>
	/// This one check picks the message type in SendBuyItemMsg, the fields HasSelectedItemInfo
	/// requires, and whether GetNorritecBalance asks the plugin.
	/// </summary>
	public bool IsBillingTargetNorritec { get { return BillingTarget == 8; } }
	// 초기화 완료 여부
	//--------------------------------------------------------------------------
	private bool m_IsInitialized;
	public bool IsInitialized
	{
		get { return m_IsInitialized; }
		set
		{
			// The field is set before the queued action runs, so a CheckInitialized call made
			// inside that action runs its argument at once.
			m_IsInitialized = value;

			if( value )
			{
				SingletonBehaviour<NetworkManager>.Instance.TurnOnWaitUI( false, eWaitID.INIT_INAPPPURCHASE );

				// 예약되어 있는 경우 수행
				if( OnInitializedFunc != null )
				{
					// The action is copied and cleared before it is invoked, so it runs once even
					// if IsInitialized is set to true again by a later item list.
					System.Action funcCopy = OnInitializedFunc;
					OnInitializedFunc	= null;
					funcCopy();
				}
			}
		}
	}

	private System.Action OnInitializedFunc { get; set; }

	// 초기화 여부를 확인하고, 초기화 되어있지 않으면 대기를 설정
	//--------------------------------------------------------------------------
	public bool CheckInitialized( System.Action onInitializedFunc )
	{
		// Returns true when the action ran right away; otherwise only one action is held, so a
		// second call before initialization replaces the first, which then never runs.
		if( IsInitialized )
		{
			onInitializedFunc();

			return true;
		}
		else
		{
			SingletonBehaviour<NetworkManager>.Instance.TurnOnWaitUI( true, eWaitID.INIT_INAPPPURCHASE );

			OnInitializedFunc	= onInitializedFunc;

			return false;
		}
	}

	// Start, OnApplicationPause
	//--------------------------------------------------------------------------
    void Start()
    {
		// 설정
		InAppCb				= new InAppCallback();
		// The plugin is added as a component of this GameObject, and the callback must be set
		// before SelectTarget because target results are delivered to InAppCb.
		InAppPlugin			= gameObject.AddComponent<DRATADEXInAppPlugin>();
		InAppPlugin.createPlugin(); 
		InAppPlugin.setCallback( InAppCb );
		InAppPlugin.setLogged( false ); // 로그 off

		// 마켓 선택
		SelectTarget();
    }

	// 앱이 일시정지 / 재생되었을 때
	//--------------------------------------------------------------------------
	void OnApplicationPause( bool isPause )
    {
		// Pause and resume are forwarded to the plugin as activity pause and resume.
		if( isPause )
        {
			InAppPlugin.onActivityPaused();
		}
        else
        {
			InAppPlugin.onActivityResumed();
		}
	}

	// 장비 마켓을 선택
	//--------------------------------------------------------------------------
	public void SelectTarget()
	{
		SingletonBehaviour<NetworkManager>.Instance.TurnOnWaitUI( true, eWaitID.SELECT_BILLINGTARGET );

		InAppPlugin.iapSelectTarget( InAppCb );
	}

	// IAP 초기화(아이템 조회)
	//--------------------------------------------------------------------------
	public void Initialize()
    {
		// Until TARGETING_SUCCESS has run, BillingTarget is still its default of 0.
		InAppPlugin.iapInitialize( BillingTarget, ItemPIDList, DRATADEXHub2Plugin.DRATADEXHub.APP_ID, IsAutoVerify );
	}

	// PID로 리스트에서의 인덱스를 가져옴
	//--------------------------------------------------------------------------
	public int GetItemIndex( string pid )
	{
		// Linear scan; with duplicate PIDs the first index wins, and an unknown PID gives -1.
		for( int i = 0 ; i < ItemPIDList.Length ; ++i )
		{
			if( pid == ItemPIDList[i] )
			{
				return i;
			}
		}

		return -1;
	}

	// crystal_id로 스토어 아이템 정보를 가져옴
	//--------------------------------------------------------------------------
	public ItemList GetItemInfo( int crystal_id )
	{
		// Returns null when crystal_id is not in the dictionary, for example before GET_ITEM_LIST
		// has run or when the store did not return that item.
		ItemList itemList = null;
		ItemInfoDic.TryGetValue(crystal_id, out itemList);

		return itemList;
	}

	// 레비 잔액 조회
	//--------------------------------------------------------------------------
	public int GetNorritecBalance()
	{
		if( IsBillingTargetNorritec )
		{
			// The balance is requested for the hub manager's current UID.
			return InAppPlugin.iapRequestBalance( SingletonBehaviour<DRATADEXHubManager>.Instance.UID );
		}
		else
		{
			// -1 means the current market is not Norritec. No balance request is made.
			return -1;
		}
	}

	// 아이템 구매
	//--------------------------------------------------------------------------
	public void BuyItem( string pid )
	{
		// 이전에 구매중이던 것을 클리어
		SelectedPID		= pid;
		// Any earlier transaction is forgotten without being returned; the server's type 0 reply
		// sets a new one in OnRecvTransaction.
		CurTransaction	= null;

		// 서버로 트랜잭션 조회 메시지 송신
		var stonePurchaseMsg	= new CS_PurchaseTransaction();
		stonePurchaseMsg.type	= 0;
		SingletonBehaviour< NetworkManager >.Instance.ReqSendMsg( stonePurchaseMsg );
	}

	// 트랜잭션 수신
	//--------------------------------------------------------------------------
	public void OnRecvTransaction( byte[] transaction, byte type )
	{
		// Type 0 answers the request from BuyItem and type 1 answers the cancel from
		// CancelTransaction.
		if( type == 0 )
		{
			// 트랜잭션을 수신했으며, 받은 트랙젝션으로 구매 (없다면 중복 클릭)
			CurTransaction = transaction;
			// SelectedPID is empty when nothing is pending, for example after
			// ClearSelectedItemInfo.
			if( string.IsNullOrEmpty( SelectedPID ) == false )
			{
				SingletonBehaviour< NetworkManager >.Instance.TurnOnWaitUI( true, eWaitID.PURCHASE );
				// Quantity is always 1, and OrderKey is the value saved from GET_ITEM_LIST.
				InAppPlugin.iapBuyItem( SelectedPID, 1, SingletonBehaviour<DRATADEXHubManager>.Instance.UID, OrderKey );
			}
			// 없다면 구매 시작도 전에 돈을 확인 했으니, 트랜잭션을 취소하고 클리어해야 됨
			else
			{
				CancelTransaction();
			}
		}
		else if( type == 1 )
		{
			// Clearing on the cancel reply makes a later CancelTransaction send nothing for the
			// same transaction.
			CurTransaction = null;
		}
	}

	// 서버에서 구매한 영수증을 확인한 후, 트랜잭션 취소
	//--------------------------------------------------------------------------
	public void CancelTransaction()
	{
		// Does nothing when no transaction is held; CurTransaction itself is cleared only when the
		// server's type 1 reply arrives.
		if( CurTransaction != null )
		{
			var cancelMsg						= new CS_PurchaseTransaction();
			cancelMsg.type						= 1;
			// The whole held id is copied into the message's transaction_id buffer.
			CNetConverter.ByteCopy( CurTransaction, cancelMsg.transaction_id, CurTransaction.Length );
			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg( cancelMsg );
		}
	}

	// pid에 해당하는 아이템을 구매
	//--------------------------------------------------------------------------
	public void SendBuyItemMsg( string pid, string strReceipt, string strSignature )
	{
		if( IsBillingTargetNorritec )
		{
			var reqBuyStoneForNorritecMsg = new CS_ShopBuyStoneForNorritec();
			// The server message carries the crystal_id of the row found by pid, not the pid
			// string.
			reqBuyStoneForNorritecMsg.id = SingletonBehaviour<DBManager>.Instance.GetPurchaseCash(pid).crystal_id;

			// ASCII encoding replaces any non-ASCII character with a question mark before the
			// bytes are copied.
			byte[] bytes	= Encoding.ASCII.GetBytes( strReceipt );
			CNetConverter.ByteCopy( bytes, reqBuyStoneForNorritecMsg.receipt, bytes.Length );

			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg( reqBuyStoneForNorritecMsg );
		}
		else
		{
			var reqBuyStoneMsg = new CS_ShopBuyStone();
			reqBuyStoneMsg.id	= SingletonBehaviour<DBManager>.Instance.GetPurchaseCash(pid).crystal_id;

			byte[] receiptBytes	= Encoding.ASCII.GetBytes( strReceipt );
			byte[] signBytes	= Encoding.ASCII.GetBytes( strSignature );
			CNetConverter.ByteCopy( receiptBytes,	reqBuyStoneMsg.receipt,		receiptBytes.Length );
			CNetConverter.ByteCopy( signBytes,		reqBuyStoneMsg.signature,	signBytes.Length	);

			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg( reqBuyStoneMsg );
		}
	}

	// 선택된 아이템 정보를 초기화(실패시)
	//--------------------------------------------------------------------------
	public void ClearSelectedItemInfo()
	{
		// The transaction is only forgotten here, not returned to the server; call
		// CancelTransaction first if it must be given back.
		CurTransaction		= null;
		SelectedPID			= null;
		SelectedReceipt		= null;
		SelectedSignature	= null;
	}
	
	// 선택된 PID, 영수증 등이 존재하는지 확인
	//--------------------------------------------------------------------------
	private bool HasSelectedItemInfo()
	{
		// For billing target 8 a PID and receipt are enough; every other target also needs a
		// signature.
		if( IsBillingTargetNorritec )
		{
			return string.IsNullOrEmpty( SelectedPID ) == false &&
				   string.IsNullOrEmpty( SelectedReceipt ) == false;
		}
		else
		{
			return string.IsNullOrEmpty( SelectedPID ) == false &&
				   string.IsNullOrEmpty( SelectedReceipt ) == false &&
				   string.IsNullOrEmpty( SelectedSignature ) == false;
		}
	}

	// 선택된 아이템 구매 메시지 송신
	//--------------------------------------------------------------------------
	public void SendSelectedBuyItemMsg( byte[] transaction )
	{
		// The transaction is stored first, so the else branch returns this same id when no saved
		// purchase is complete.
		CurTransaction = transaction;
		if( HasSelectedItemInfo() )
		{
			SendBuyItemMsg( SelectedPID, SelectedReceipt, SelectedSignature );
		}
		else
		{
			CancelTransaction();
		}
	}
}
