/*
 * Handles device startup against the hub. Start runs as a coroutine: it sets up the active-user
 * plugin, polls until a device id (DID) exists, reads the Wi-Fi MAC address, then asks the hub
 * whether this device is registered. DeviceRegisterdCallback sets guest or bound state and
 * releases the wait UI and the login screen. Each request method clears its pending completion
 * delegate and calls the plugin with a private callback name as a string. The matching callback
 * parses the JSON reply, updates the login, UID, DID and session fields, hides the wait UI and
 * runs the delegate. JSONObjectExt reads "error_code" from those replies.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DRATADEXHubManager : SingletonBehaviour<DRATADEXHubManager>
{
    /// <summary>
    /// Stays null until Start runs, which is why OnApplicationPause checks it before forwarding.
    /// </summary>
    private DRATADEXActiveUserPlugin m_ActiveUser;

    private DRATADEXHubManager()
    {
    }

    #region UnityFunction

    /// <summary>
    /// Because it returns IEnumerator, Unity runs Start as a coroutine, and each yield lets a frame
    /// pass between setup, start() and the DID poll. The wait UI turned on here is turned off only
    /// in the success branch of DeviceRegisterdCallback.
    /// </summary>
    private IEnumerator Start()
    {
        NetworkManager.Instance.TurnOnWaitUI(true);
        //------------------------------------------------------------------------
        // Active User
        //------------------------------------------------------------------------
        m_ActiveUser = new DRATADEXActiveUserPlugin();
        m_ActiveUser.setLogged(false);
        m_ActiveUser.setActiveUserCallback(gameObject.name, "ActiveUserCallback");

        // Only for Korean does the manager register the agreement callback and enable the plugin's
        // agreement UI with 1; for other languages neither call is made.
        if (OptionManager.Instance.KnownLanguage == eLanguage.ko)
        {
            m_ActiveUser.setUserAgreeCallback(gameObject.name, "UserAgreeCallback");
            m_ActiveUser.setEnableUserAgreeUI(1);
        }

        yield return null;

        m_ActiveUser.start();

        yield return null;


        // Polls once per fixed step until the plugin reports a DID; ActiveUserCallback can fill
        // DID first and end the loop. If no DID ever arrives, the coroutine never reaches the hub
        // request below.
        while (string.IsNullOrEmpty(DID) == true)
        {
            yield return new WaitForFixedUpdate();
            DID = m_ActiveUser.getDID();
        }

        GetMacAddress();

        //------------------------------------------------------------------------
        // Hub Auth
        //------------------------------------------------------------------------
        DRATADEXHub2Plugin.DRATADEXHub.plugin.Initialize();
        IsLoggedin = false;
        HubErrorCode = 0;

        DRATADEXHub2Plugin.DRATADEXHub.plugin.AsyncRequest("device/registered", null, gameObject, "DeviceRegisterdCallback");
    }

    /// <summary>
    /// Goes through the Android Java bridge: UnityPlayer.currentActivity, then
    /// getSystemService("wifi"), then getConnectionInfo, then getMacAddress. MacAddress keeps its
    /// empty default when the connection info is null.
    /// </summary>
    void GetMacAddress() 
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject wifiObj = currentActivity.Call<AndroidJavaObject>("getSystemService", "wifi");
        AndroidJavaObject wifiInfo = wifiObj.Call<AndroidJavaObject>("getConnectionInfo");

        if (null != wifiInfo)
            MacAddress = wifiInfo.Call<string>("getMacAddress");
    }

    void OnApplicationPause(bool isPause)
    {
        if (m_ActiveUser == null)
            return;

        if (isPause == true)
            m_ActiveUser.onApplicationPaused();
        else
            m_ActiveUser.onApplicationResumed();
    }
    
    #endregion //UnityFunction

    #region ActiveUserFuction

    /// <summary>
    /// 동의 약관 적용
    /// </summary>
    /// <param name="msg"></param>
    private void UserAgreeCallback(string msg)
    {
        Singleton<LogMsgBoxManager>.Instance.AddLog("UserAgreeCallback msg : " + msg);
    }

    /// <summary>
    /// ActiveUser 초기화 종료
    /// </summary>
    /// <param name="msg"></param>
    private void ActiveUserCallback(string msg)
    {
        Singleton<LogMsgBoxManager>.Instance.AddLog("ActiveUserCallback msg : " + msg);

        // A null message or "1" returns without reading the DID; any other message refreshes DID,
        // which also ends the polling loop in Start.
        if (msg == null || msg.Equals("1"))
            return;

        DID = m_ActiveUser.getDID();
        Singleton<LogMsgBoxManager>.Instance.AddLog("ActiveUser DID : " + DID);
    }

    #endregion //ActiveUserFuction

    #region CommonFuction

    public enum State
    {
        GUEST,
        BINDED
    };
    public State CurState
    {
        get { return m_CurState; }
        // Setting BINDED clears GuestUID through its setter, which also writes an empty "guestuid"
        // to PlayerPrefs, so later guest logins on this device start by creating a new guest.
        private set
        {
            m_CurState = value;
            if (value == State.BINDED)
                GuestUID = string.Empty;
        }
    }
    private State m_CurState;

    public bool IsGuest
    {
        get { return CurState == State.GUEST; }
    }

    public string GuestUID
    {
        get { return m_GuestUID; }
        // Every assignment is saved to PlayerPrefs under "guestuid"; DeviceRegisterdCallback
        // assigns m_GuestUID directly, which skips this write.
        set 
        { 
            m_GuestUID = value;
            PlayerPrefs.SetString("guestuid", value);
        }
    }
    private string m_GuestUID = string.Empty;

    /// <summary>
    /// 0 means no error. Reset to 0 in Start, GuestLogin and HubAuth; set from "error_code" on
    /// failed replies, or -1 when the registration reply lacks that field.
    /// </summary>
    public int HubErrorCode
    {
        get;
        set;
    }

    public bool IsLoggedin
    {
        get;
        private set;
    }

    #endregion //CommonFuction

    #region GuestFunction
    /// <summary>
    /// True once AcquireUidCallback has stored a non-empty "uid"; GuestBind sends CandidateUID as
    /// the account to bind the guest to.
    /// </summary>
    public bool IsAcquiredCandidateUID
    {
        get { return !string.IsNullOrEmpty(CandidateUID); }
    }

    public string CandidateUID
    {
        get { return m_CandidateUID; }
        private set { m_CandidateUID = value; }
    }
    private string m_CandidateUID = string.Empty;
    #endregion //GuestFunction

    #region UserFunction
    /// <summary>
    /// 유저 UID 저장
    /// </summary>
    public string HubUID
    {
        get { return m_HubUID; }
        set { m_HubUID = value; }
    }

    /// <summary>
    /// 게스트일 경우 GuestUID, 유저일 경우 HubUID 를 리턴
    /// </summary>
    public string UID
    {
        // Example: in GUEST state with GuestUID "42", this returns "42" even if HubUID still holds
        // a value from an earlier auth.
        get { return IsGuest ? GuestUID : HubUID; }
    }
    #endregion //UserFunction

    #region HubFunction
    /// <summary>
    /// 유져들의 인증키
    /// </summary>
    public string SessionKey
    {
        get { return m_SessionKey; }
        private set { m_SessionKey = value; }
    }
    private string m_SessionKey = string.Empty;

    /// <summary>
    /// 단말 식별키
    /// </summary>
    public string DID
    {
        get { return m_DID; }
        set { m_DID = value; }
    }

    public string MacAddress
    {
        get { return m_MacAddress; }
        private set { m_MacAddress = value; }
    }
    #endregion //HubFunction

    #region Private Value

    private string m_HubUID = string.Empty;
    private string m_DID = string.Empty;
    private string m_MacAddress = string.Empty;

    /// <summary>
    /// One pending completion slot per request kind, cleared when run and at the start of each
    /// request; a second request of the same kind before the reply replaces the first caller's
    /// delegate.
    /// </summary>
    private System.Action m_OnGuestLoggedinFunc;
    private System.Action m_OnGuestAcquiredUidFunc;
    private System.Action m_OnGuestBindedFunc;
    private System.Action m_OnHubAuthedFunc;
    private System.Action m_OnHubLogout;
    private System.Action m_OnHubFailFunc;

    #endregion //Private Value

    /// <summary>
    /// Network Callback 함수에서 등록 상태를 받아서 게스트 or 유저 세팅하고 Login 버튼 활성화 시킴
    /// </summary>
    /// <param name="strJSON"></param>
    private void DeviceRegisterdCallback(string strJSON)
    {
        JSONObject json = new JSONObject(strJSON);
        JSONObject errorCode = json.GetField("error_code");

        Debug.Log("DeviceRegisterdCallback=" + strJSON, gameObject);

        // errorCode.n is read only when "error_code" is present; a reply without it takes the error
        // branch with code -1.
        int code = errorCode != null ? (int)errorCode.n : -1;
        if (errorCode != null && code == 0)
        {
            // A registered device becomes BINDED; otherwise it is a GUEST and gets back the guest
            // id saved in PlayerPrefs, or empty if none was saved.
            if (json.GetField("is_registered").b == true)
            {
                CurState = State.BINDED;
            }
            else
            {
                CurState                 = State.GUEST;
                m_GuestUID  = PlayerPrefs.GetString("guestuid", string.Empty);
            }

            DRATADEXPushManager.Instance.Init();
            NetworkManager.Instance.TurnOnWaitUI(false);

            // Only this success path hides the wait UI and sets HubLoadDone; the error branch
            // records HubErrorCode and logs the message.
            if (LoginManager.Instance != null)
                LoginManager.Instance.HubLoadDone = true;
        }
        else
        {
            string message  = "Device Registered Error.\n";
            message         += "ErrorCode : " + code.ToString() + "\n";
            message         += "ErrorMsg : " + json.GetField("error_msg").str;

            Debug.Log(message);
            
            HubErrorCode = code;
        }
    }

    public void GuestLogin(System.Action onGuestLoggedinFunc)
    {
        // Cleared first, so when the user is already logged in the early return leaves no stale
        // delegate and the new one never runs.
        m_OnGuestLoggedinFunc = null;
        HubErrorCode = 0;

        if (IsLoggedin == true)
            return;

        // An empty GuestUID creates a new guest; otherwise the saved guest is authenticated, e.g.
        // id 42 gives the body {"guest_uid":42}. Both replies come to GuestCallback, which tells
        // them apart by "type".
        if (GuestUID == string.Empty)
        {
            int ret = DRATADEXHub2Plugin.DRATADEXHub.plugin.AsyncRequest("guest/create", string.Empty, gameObject, "GuestCallback");
            if (ret == 0)
                NetworkManager.Instance.TurnOnWaitUI(true);
        }
        else
        {
            Debug.Log("guestuid = " + GuestUID);
            int ret = DRATADEXHub2Plugin.DRATADEXHub.plugin.AsyncRequest("guest/auth", "{\"guest_uid\":" + GuestUID + "}", gameObject, "GuestCallback");
            if (ret == 0)
                NetworkManager.Instance.TurnOnWaitUI(true);
        }

        // Stored whatever the plugin returned, unlike GuestAcquireUid, GuestBind and HubAuth,
        // which store their delegate only on a 0 return.
        m_OnGuestLoggedinFunc = onGuestLoggedinFunc;
    }

    public void ShowUserAgreeTerms()
    {
        m_ActiveUser.showUserAgreeTerms();
    }

    private void GuestCallback(string strJSON)
    {
        Debug.Log("Guest Callback Json : " + strJSON + "\n");
        JSONObject json = new JSONObject(strJSON);

        string command = json.GetField("type").str;

        // The delegate runs on both success and failure, so callers tell the outcome apart by
        // HubErrorCode, which only the failure branch sets.
        if (json.IsErrorCodeSuccess() == true)
        {
            if (command.CompareTo("guest/create") == 0)
            {
                // Going through the GuestUID setter saves the new guest id to PlayerPrefs, so
                // later sessions use guest/auth.
                GuestUID = json.GetField("guest_uid").str;
                IsLoggedin = true;
            }
            else if (command.CompareTo("guest/auth") == 0)
            {
                IsLoggedin = true;
            }

            // DID is taken from any successful reply, whatever its "type".
            DID = json.GetField("did").str;

            NetworkManager.Instance.TurnOnWaitUI(false);

            if (m_OnGuestLoggedinFunc != null)
            {
                m_OnGuestLoggedinFunc();
                m_OnGuestLoggedinFunc = null;
            }
        }
        else
        {
            NetworkManager.Instance.TurnOnWaitUI(false);
            HubErrorCode = json.GetErrorCode();

            if (m_OnGuestLoggedinFunc != null)
            {
                m_OnGuestLoggedinFunc();
                m_OnGuestLoggedinFunc = null;
            }
        }
    }

    public void GuestAcquireUid(System.Action onGuestAcquiredUidFunc)
    {
        m_OnGuestAcquiredUidFunc = null;
        // On a nonzero return the new delegate is not kept and no wait UI is shown, so the caller
        // is never called back.
        int ret = DRATADEXHub2Plugin.DRATADEXHub.plugin.GuestAcquireUid(gameObject, "AcquireUidCallback");
        if (ret == 0)
        {
            m_OnGuestAcquiredUidFunc = onGuestAcquiredUidFunc;
            NetworkManager.Instance.TurnOnWaitUI(true);
        }
    }

    private void AcquireUidCallback(string strJSON)
    {
        Debug.Log("AcquireUid Callback Json : " + strJSON + "\n");
        JSONObject json = new JSONObject(strJSON);
        JSONObject candidateUID = json.GetField("uid");

        NetworkManager.Instance.TurnOnWaitUI(false);

        // A reply without "uid" leaves CandidateUID as it was and does not run the delegate.
        if (candidateUID != null)
        {
            CandidateUID = candidateUID.str;

            if (m_OnGuestAcquiredUidFunc != null)
            {
                m_OnGuestAcquiredUidFunc();
                m_OnGuestAcquiredUidFunc = null;
            }
        }
    }

    public void GuestBind(System.Action onGuestBindedFunc)
    {
        m_OnGuestBindedFunc = null;
        // Binds the saved guest to CandidateUID, so GuestAcquireUid must have filled it first (see
        // IsAcquiredCandidateUID).
        int ret = DRATADEXHub2Plugin.DRATADEXHub.plugin.GuestBind(GuestUID, CandidateUID, gameObject, "GuestBindCallback");
        if (ret == 0)
        {
            m_OnGuestBindedFunc         = onGuestBindedFunc;
            NetworkManager.Instance.TurnOnWaitUI(true);
        }
    }

    private void GuestBindCallback(string strJSON)
    {
        Debug.Log("GuestBind Callback Json : " + strJSON + "\n");
        JSONObject json = new JSONObject(strJSON);

        if (json.IsErrorCodeSuccess() == true)
        {
            // BINDED clears the guest id and its saved preference; uid, DID and session key come
            // from the reply.
            CurState = State.BINDED;
            IsLoggedin = true;
            HubUID = json.GetField("uid").str;

            DID = json.GetField("did").str;

            SessionKey = json.GetField("sessionkey").str;

            SingletonBehaviour<NetworkManager>.Instance.TurnOnWaitUI(false);

            if (m_OnGuestBindedFunc != null)
            {
                m_OnGuestBindedFunc();
                m_OnGuestBindedFunc = null;
            }
        }
        else
        {
            // On failure only the wait UI is hidden: HubErrorCode is not set and the bind delegate
            // is not run.
            NetworkManager.Instance.TurnOnWaitUI(false);
        }
    }

    public void HubLogout(System.Action onHubLogout)
    {
        m_OnHubLogout = null;

        // The return code is not checked and no wait UI is shown. LogoutCallback clears IsLoggedin
        // whatever the reply contains.
        DRATADEXHub2Plugin.DRATADEXHub.plugin.Logout(gameObject, "LogoutCallback");

        m_OnHubLogout = onHubLogout;

    }

    private void LogoutCallback(string strJSON)
    {
        Debug.Log("LogoutCallback Json : " + strJSON + "\n");

        IsLoggedin = false;

        if (m_OnHubLogout != null)
        {
            m_OnHubLogout();
            m_OnHubLogout = null;
        }
    }

    public void HubAuth(System.Action onHubAuthedFunc, System.Action onHubFailFunc = null)
    { 
        HubErrorCode = 0;

        m_OnHubAuthedFunc = null;
        m_OnHubFailFunc = null;

        // Both delegates are kept only when the plugin returns 0; onHubFailFunc may be null.
        int ret = DRATADEXHub2Plugin.DRATADEXHub.plugin.Auth(gameObject, "AuthCallback");
        if (ret == 0)
        {		
            m_OnHubAuthedFunc = onHubAuthedFunc;
            m_OnHubFailFunc = onHubFailFunc;
            NetworkManager.Instance.TurnOnWaitUI(true);
        }
    }

    private void AuthCallback(string strJSON)
    {
        Debug.Log("AuthCallback Json : " + strJSON + "\n");
        JSONObject json = new JSONObject(strJSON);

        if (json.IsErrorCodeSuccess() == true)
        {
            IsLoggedin   = true;
            HubUID       = json.GetField("uid").str;
            DID         = json.GetField("did").str;
            SessionKey  = json.GetField("sessionkey").str;

            NetworkManager.Instance.TurnOnWaitUI(false);

            if (m_OnHubAuthedFunc != null)
            {
                m_OnHubAuthedFunc();
                m_OnHubAuthedFunc = null;
            }

        }
        else
        {
            // HubErrorCode is set before the fail delegate runs, so that delegate can read it.
            HubErrorCode = json.GetErrorCode();

            NetworkManager.Instance.TurnOnWaitUI(false);

            if (m_OnHubFailFunc != null)
            {
                m_OnHubFailFunc();
                m_OnHubFailFunc = null;
            }
        }
    }

    #region FB Invitation
    System.Action<JSONObject> OnRecvFBInvitationListFunc { get; set; }
    public void RequestFBInvitationList(System.Action<JSONObject> onRecvFBInvitationListFunc = null)
    {
        // Stored before the request and never cleared, so it runs for every later successful
        // invitation-list reply until replaced.
        OnRecvFBInvitationListFunc = onRecvFBInvitationListFunc;
        // 소셜 초대 데이터 요청
        int ret = DRATADEXHub2Plugin.DRATADEXHub.plugin.SocialRequest(DRATADEXHub2Plugin.SocialService.Facebook, DRATADEXHub2Plugin.SocialRequestType.InvitationList, null, gameObject, "InvitationListCallback");
        
        // 처리 결과 UI
        if(ret != 0)
            Singleton<LogMsgBoxManager>.Instance.AddLog("SocialAction : " + DRATADEXHub2Plugin.SocialService.Facebook + ":" + DRATADEXHub2Plugin.SocialRequestType.InvitationList + ": ret = " + ret);
        else   
            NetworkManager.Instance.TurnOnWaitUI(true);
    }

    private void InvitationListCallback(string strJSON)
    {
        // 응답 결과 UI
         Singleton<LogMsgBoxManager>.Instance.AddLog(strJSON); 
         
         // 초대 데이터 처리 델리게이트 실행
         JSONObject json = new JSONObject(strJSON);

         if (json.IsErrorCodeSuccess() == true)
         {
             if (OnRecvFBInvitationListFunc != null)
                 OnRecvFBInvitationListFunc(json);
         }
         
         // 대기 UI OFF
         NetworkManager.Instance.TurnOnWaitUI(false);
    }
    #endregion //FB Invitation
    public void RequestFBAppInvitation(string uid)
    {
        // 앱 초대를 위한 json 구성
        Dictionary<string, string> dic = new Dictionary<string, string>();
        // Payload is {"to": uid, "message": invite text}, serialized through JSONObject's
        // dictionary constructor.
        dic.Add("to", uid);
        dic.Add("message", ResourceManager.Instance.GetAppInviteMsg());

        JSONObject json = new JSONObject(dic);

        // 앱초대 하기
        int ret = DRATADEXHub2Plugin.DRATADEXHub.plugin.SocialRequest(DRATADEXHub2Plugin.SocialService.Facebook, DRATADEXHub2Plugin.SocialRequestType.AppInvitation, json.ToString(), gameObject, "AppInvitationCallback");

        // 처리 결과 UI
        if(ret != 0)
            Singleton<LogMsgBoxManager>.Instance.AddLog("SocialAction : " + DRATADEXHub2Plugin.SocialService.Facebook + ":" + DRATADEXHub2Plugin.SocialRequestType.AppInvitation + ": ret = " + ret);
        else   
            NetworkManager.Instance.TurnOnWaitUI(true);
    }

    private void AppInvitationCallback(string strJSON)
    {
        // 응답 결과 UI
        Singleton<LogMsgBoxManager>.Instance.AddLog(strJSON);

        JSONObject json = new JSONObject(strJSON);

        if (json.IsErrorCodeSuccess() == true)
        {
            if (MenuMain.instance != null)
            {
                ArrayList listUid = json.GetField("receivers").list; 
                // The notice opens only when the main menu exists and the first receiver is not
                // the text "null"; an empty list shows nothing.
                if (listUid.Count > 0 && listUid[0].ToString() != "null")
                    MsgBoxManager.Instance.MsgBoxNotice.Open(null, "friend_invitation_main", "friend_invitation_invite_send");
            }
        }

        // 대기UI
        NetworkManager.Instance.TurnOnWaitUI(false);
    }

    public void OpenDialogMoreGame()
	{
        // "game" and "home" dialogs share DialogCloseCallback, which logs the reply and hides the
        // wait UI.
        int ret = DRATADEXHub2Plugin.DRATADEXHub.plugin.ShowDialog("game", gameObject, "DialogCloseCallback");
        if (ret == 0)
            NetworkManager.Instance.TurnOnWaitUI(true);
    }

    public void OpenDialogHome()
    {
        int ret = DRATADEXHub2Plugin.DRATADEXHub.plugin.ShowDialog("home", gameObject, "DialogCloseCallback");
        if (ret == 0)
            NetworkManager.Instance.TurnOnWaitUI(true);
	}

    private void DialogCloseCallback(string strJSON)
    {
        Singleton<LogMsgBoxManager>.Instance.AddLog(strJSON);
 
        NetworkManager.Instance.TurnOnWaitUI(false);
    }
}

#region Json Extension

public static class JSONObjectExt
{
    /// <summary>
    /// Truncates the numeric "error_code" to int; IsErrorCodeSuccess is true only when that value
    /// is 0.
    /// </summary>
    public static int GetErrorCode(this JSONObject jsonObj)
    {
        return (int)jsonObj.GetField("error_code").n;
    }

    public static bool IsErrorCodeSuccess(this JSONObject jsonObj)
    {
        return GetErrorCode(jsonObj) == 0;
    }
}

#endregion //Json Extension
