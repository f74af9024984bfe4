/*
 * Drives the login screen: it plays the title sounds, waits for the hub service, chooses between
 * guest and account login, and sends the server login once. Update polls the hub error code, runs
 * CheckGuestLogin once after HubLoadDone, and logs in without a click when the player asset data
 * already has a user handle. OnClickGuest and OnClickScreen are re-entered from hub callbacks
 * until the hub reports a login; then IsSendLoginMsg is set and the network login or offline scene
 * load starts. PlayerPrefs record whether a login happened and which kind it was.
 */
using UnityEngine;

public class LoginManager : MonoBehaviour
{
    /// <summary>
    /// Stored as 1 once a login is sent; a missing key or 0 reads as a first login.
    /// </summary>
    private const string c_SaveFirstLogin = "FirstLogin";
    /// <summary>
    /// Saved as 0 after a guest login and as 1 after an account login; a missing key or 0 makes
    /// IsGuestLogin true.
    /// </summary>
    private const string c_SaveGuestLogin = "GuestLogin";

    public GameObject m_ScreenBtnObj;
    public MsgBoxYNBehaviour m_InputBox;
    public UIInput m_NickNameInput;
    public UIInput m_RecommendInput;
    public MsgBoxYNBehaviour m_ErrorBox;
    public MsgBox2BtnBehaviour m_2BtnBox;
    public MsgBox2BtnBehaviour m_hubBtnBox;     // Hub의 Notice를 위한 팝업

    public bool m_IsOnline;

    public GameObject m_LoginBtns;
    public GameObject m_TScreen;
    public GameObject m_NormalTitle;
    public GameObject m_GlobalTitle;

    private string m_strNickName;
    private string m_strRecommendName;

    public UILabel m_VersionLabel;

    /// <summary>
    /// Set once a login is sent. After that, both click handlers only load the main scene, and only
    /// when IsMercuryClosed is true.
    /// </summary>
    public bool IsSendLoginMsg { get; private set; }
    public bool IsMercuryOpened { get; set; }
    public bool IsMercuryClosed { get; set; }
    public bool IsGuestLoginConfirm { get; set; }

    public bool IsFirstLogin { get; set; }
    public bool IsGuestLogin { get; set; }

    /// <summary>
    /// Assigned in Awake and cleared in OnDestroy, so it is null while no login screen exists.
    /// </summary>
    public static LoginManager Instance;

    /// <summary>
    /// Passed to NetworkManager.InitByName; it stays empty unless InputIdForPcTest copies the
    /// nickname input into it.
    /// </summary>
    private string m_IdForPcTest = string.Empty;

    void Awake()
    {
        Instance = this;

        Debug.Log("LoginManager");

        SingletonBehaviour<NetworkManager>.Instance.IsActivated = m_IsOnline;
        CSoundManager.Instance.Initialize();

        m_strNickName = string.Empty;
        m_strRecommendName = string.Empty;

        HubLoadDone = false;

        // A missing key returns the default 0, so a fresh install counts both as a first login and
        // as a guest login.
        IsFirstLogin = PlayerPrefs.GetInt(c_SaveFirstLogin, 0) == 0 ? true : false;
        IsGuestLogin = PlayerPrefs.GetInt(c_SaveGuestLogin, 0) == 0 ? true : false;

        IsGuestLoginConfirm = false;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    void Start()
    {
        m_NickNameInput.defaultText = SingletonBehaviour<DBManager>.Instance.GetText("ui_nickname_nickname_input");
        m_RecommendInput.defaultText = SingletonBehaviour<DBManager>.Instance.GetText("ui_nickname_recommender_input");

        m_VersionLabel.text = string.Format("v{0}", Util.GetAppVersion());

        // StartPlayBGM retries every second until the push plugin exists, while the title sound
        // plays after 0.05 seconds.
        Invoke("StartPlayBGM", 1.0f);

        Singleton<OptionManager>.Instance.InitializeSound();
        Invoke("StartPlayTitle", 0.05f);

        SingletonBehaviour<DRATADEXHubManager>.Instance.Init();

        if (TutorialManager.CreateInstance)
        {
            SingletonBehaviour<TutorialManager>.Instance.AllClearTutorialSystem();
        }
    }

    void OnEnable()
    {
        InitBtns();
        // Re-reads the saved flags each time the screen is enabled, since a sent login writes new
        // values.
        IsFirstLogin = PlayerPrefs.GetInt(c_SaveFirstLogin, 0) == 0 ? true : false;
        IsGuestLogin = PlayerPrefs.GetInt(c_SaveGuestLogin, 0) == 0 ? true : false;
        Debug.Log(string.Format("OnEnable Login {0},{1}", IsFirstLogin, IsGuestLogin));
    }

    void InitBtns()
    {
        m_ScreenBtnObj.SetActive(false);
        m_LoginBtns.SetActive(false);
        m_NormalTitle.SetActive(false);
        // The global title stays on, which lets DisableLoginBtn and EnableLoginBtn toggle the
        // touch screen object.
        m_GlobalTitle.SetActive(true);
        m_TScreen.SetActive(false);
    }

    public bool HubLoadDone { get; set; }
    /// <summary>
    /// Guards CheckGuestLogin so that it runs on only one frame after HubLoadDone becomes true.
    /// </summary>
    private bool autoLoginTryF = false;

    private float m_fChkTime = 0.0f;

    void Update()
    {
        // Before the hub has loaded, a nonzero hub error code is consumed, the wait UI is hidden,
        // and a quit box shows the code.
        if (HubLoadDone == false && SingletonBehaviour<DRATADEXHubManager>.Instance.HubErrorCode != 0)
        {
            int errorCode = SingletonBehaviour<DRATADEXHubManager>.Instance.HubErrorCode;
            SingletonBehaviour<DRATADEXHubManager>.Instance.HubErrorCode = 0;
            SingletonBehaviour<NetworkManager>.Instance.TurnOnWaitUI(false);
            AppBackButtonManager.Instance.OpenQuitMsgBoxByFullStrDesc(string.Format(SingletonBehaviour<DBManager>.Instance.GetText("login_com2us_hive_error"), errorCode));
            return;
        }

        // Returns early on that frame, so the polling below starts on the next frame.
        if (HubLoadDone == true && autoLoginTryF == false)
        {
            CheckGuestLogin();
            return;
        }

        // Runs only while no login was sent and every login control is hidden, which is the state
        // while waiting on the hub.
        if (IsSendLoginMsg == false && !m_LoginBtns.activeSelf && !m_ScreenBtnObj.activeSelf && !m_TScreen.activeSelf)
        {
            m_fChkTime += Time.deltaTime;

            // A nonzero user handle means the asset data already belongs to a user. The login then
            // proceeds without a click, as guest or account according to its IsGuest flag.
            if (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle != 0)
            {
                IsMercuryClosed = true;
                if (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest == true)
                {
                    OnClickGuest();
                }
                else
                {
                    OnClickScreen();
                }
            }

            // After more than 3 seconds with all controls hidden, the screen button is shown so
            // the player can continue by hand.
            if (m_fChkTime > 3)
            {
                m_fChkTime = 0.0f;
                Debug.Log(string.Format("{0},{1},{2}", m_LoginBtns.activeSelf, m_ScreenBtnObj.activeSelf, m_TScreen.activeSelf));
                DisableLoginBtn();
            }
        }
        else
            m_fChkTime = 0.0f;
    }

    public void CheckGuestLogin()
    {
        autoLoginTryF = true;
        Debug.Log(string.Format("CheckGuestLogin {0},{1}", SingletonBehaviour<DRATADEXHubManager>.Instance.IsGuest, IsGuestLogin), gameObject);

        // On a first login, the choice is left to the player through the login buttons.
        if (IsFirstLogin)
        {
            EnableLoginBtn();
            return;
        }

        // A guest, known from the hub or from the saved flag, logs in silently as guest;
        // EnableLoginBtn then routes the screen button to OnClickGuest.
        if (SingletonBehaviour<DRATADEXHubManager>.Instance.IsGuest || IsGuestLogin)
        {
            if (SingletonBehaviour<DRATADEXHubManager>.Instance.IsLoggedin == false)
            {
                SingletonBehaviour<DRATADEXHubManager>.Instance.GuestLogin(EnableLoginBtn);
            }
            else
            {
                EnableLoginBtn();
            }
        }
        else
        {
            // Otherwise only the screen button is shown.
            DisableLoginBtn();
        }
    }

    void StartPlayBGM()
    {
        // Options and login music wait for the push plugin; the method reschedules itself every
        // second until the plugin is present.
        if (SingletonBehaviour<DRATADEXPushManager>.Instance.PushPlugin == null)
        {
            Invoke("StartPlayBGM", 1.0f);
            return;
        }

        Singleton<OptionManager>.Instance.Initialize();

        CSoundManager.Instance.PlayLoginBGM();
    }

    void StartPlayTitle()
    {
        CSoundManager.Instance.PlayTitleLogo();
    }

    void OnDisable()
    {
        CSoundManager.Instance.StopBGM();
    }

    public void OnClickGuest()
    {
        Debug.Log(string.Format("OnClickGuest {0},{1},{2},{3},{4},{5}", IsSendLoginMsg, IsMercuryClosed, SingletonBehaviour<DRATADEXHubManager>.Instance.IsGuest, SingletonBehaviour<DRATADEXHubManager>.Instance.IsLoggedin, IsFirstLogin, IsGuestLoginConfirm), gameObject);

        // Once the login is sent, further clicks only load the main scene, and only after
        // IsMercuryClosed was set.
        if (IsSendLoginMsg == true)
        {
            if (IsMercuryClosed == true)
                SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.MAIN);
        }
        else if (SingletonBehaviour<DRATADEXHubManager>.Instance.IsLoggedin == false)
        {
            // GuestLoginDone re-enters this method after a successful hub guest login.
            SingletonBehaviour<DRATADEXHubManager>.Instance.GuestLogin(GuestLoginDone);
        }
        else if (IsFirstLogin && !IsGuestLoginConfirm)
        {
            // A first guest login asks for confirmation. Confirming sets IsGuestLoginConfirm and
            // re-enters this method, while the other button forces an account login through
            // OnClickScreen.
            m_hubBtnBox.Open(SingletonBehaviour<DBManager>.Instance.GetText("login_guest_title"),
                              SingletonBehaviour<DBManager>.Instance.GetText("login_guest_info"),
                              SingletonBehaviour<DBManager>.Instance.GetText("login_guest_title"),
                              SingletonBehaviour<DBManager>.Instance.GetText("login_com2us_hub_title"),
                              () => { IsGuestLoginConfirm = true; OnClickGuest(); },
                              () => { forceLoginF = true; OnClickScreen(); },
                              null);

            // Hiding the close button leaves only the two choices.
            if (m_hubBtnBox.m_CloseBtn != null)
                m_hubBtnBox.m_CloseBtn.gameObject.SetActive(false);
        }
        else
        {
            SingletonBehaviour<DRATADEXMercuryManager>.Instance.Init();
            SingletonBehaviour<DRATADEXOfferwallManager>.Instance.Init();
            if (IsSendLoginMsg == false)
            {
                SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest = true;
                IsSendLoginMsg = true;
                if (m_IsOnline == true)
                {
                    SingletonBehaviour<NetworkManager>.Instance.InitByName(m_IdForPcTest);
                    // Records that a login happened and that it was a guest login; Awake and
                    // OnEnable read these values back.
                    PlayerPrefs.SetInt(c_SaveFirstLogin, 1);
                    PlayerPrefs.SetInt(c_SaveGuestLogin, 0);
                }
                else
                {
                    // Offline mode skips the server and opens the main scene directly.
                    SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.MAIN);
                }
            }
        }
    }

    public void GuestLoginDone()
    {
        Debug.Log("GuestLoginDone  " + SingletonBehaviour<DRATADEXHubManager>.Instance.IsLoggedin, gameObject);

        if (SingletonBehaviour<DRATADEXHubManager>.Instance.IsLoggedin == false)
        {
            int errorCode = SingletonBehaviour<DRATADEXHubManager>.Instance.HubErrorCode;
            SingletonBehaviour<DRATADEXHubManager>.Instance.HubErrorCode = 0;

            // Code 1402 shows a guest-unavailable message and, on confirm, falls back to account
            // login. Codes 0 and 2001 show nothing, and any other code shows the generic hub error
            // with its number.
            if(errorCode == 1402)
            {
                m_ErrorBox.Open(() => { DisableLoginBtn(); OnClickScreen(); }, "G_ui_ios_hub_error_title_1", "login_guest_not_available", "ui_button_confirm");
            }
            else if(errorCode != 0 && errorCode != 2001)
                m_ErrorBox.OpenByFullStrDesc(() => { }, "G_ui_ios_hub_error_title_1", string.Format(SingletonBehaviour<DBManager>.Instance.GetText("login_com2us_hive_error"), errorCode));
        }
        else
            OnClickGuest();
    }

    /// <summary>
    /// Set by the guest confirmation box to force a hub account login even when the hub already
    /// reports a login.
    /// </summary>
    private bool forceLoginF = false;
    public void OnClickScreen()
    {
        Debug.Log(string.Format("OnClickScreen {0},{1},{2},{3}", IsSendLoginMsg, IsMercuryClosed, SingletonBehaviour<DRATADEXHubManager>.Instance.IsGuest, SingletonBehaviour<DRATADEXHubManager>.Instance.IsLoggedin), gameObject);

        if (IsSendLoginMsg == true)
        {
            if (IsMercuryClosed == true)
                SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.MAIN);
        }
        // 다른 계정으로 로그인 시도한 경우
        else if (forceLoginF || SingletonBehaviour<DRATADEXHubManager>.Instance.IsLoggedin == false)
        {
            // Cleared before HubAuth, so the success callback's re-entry reaches the login-sending
            // branch instead of authenticating again.
            forceLoginF = false;
            // On success, the screen button is shown and this method runs again. On failure,
            // EnableLoginBtn shows the error or the login buttons.
            SingletonBehaviour<DRATADEXHubManager>.Instance.HubAuth(() => { DisableLoginBtn(); OnClickScreen(); }, EnableLoginBtn);
        }
        else
        {
            SingletonBehaviour<DRATADEXMercuryManager>.Instance.Init();
            SingletonBehaviour<DRATADEXOfferwallManager>.Instance.Init();
            if (IsSendLoginMsg == false)
            {
                SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest = false;
                IsSendLoginMsg = true;
                if (m_IsOnline == true)
                {
                    SingletonBehaviour<NetworkManager>.Instance.InitByName(m_IdForPcTest);
                    PlayerPrefs.SetInt(c_SaveFirstLogin, 1);
                    // Saved as 1, so the saved flag no longer asks CheckGuestLogin for a guest
                    // login.
                    PlayerPrefs.SetInt(c_SaveGuestLogin, 1);
                }
                else
                {
                    SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.MAIN);
                }
            }
        }
    }

    private void EnableLoginBtn()
    {
        Debug.Log(string.Format("EnableLoginBtn {0}", SingletonBehaviour<DRATADEXHubManager>.Instance.IsLoggedin));

        // When the hub is already logged in, only the screen button shows, and its click is
        // rerouted to OnClickGuest.
        if(SingletonBehaviour<DRATADEXHubManager>.Instance.IsLoggedin == true)
        {
            DisableLoginBtn();
            m_ScreenBtnObj.GetComponent<UIButtonMessage>().functionName = "OnClickGuest";
        }
        else
        {
            int errorCode = SingletonBehaviour<DRATADEXHubManager>.Instance.HubErrorCode;
            // Error codes other than 0 and 2001 are consumed and shown. Otherwise the login
            // buttons fade in with the tween and the screen button is hidden.
            if (errorCode != 0 && errorCode != 2001)
            {
                SingletonBehaviour<DRATADEXHubManager>.Instance.HubErrorCode = 0;
                m_ErrorBox.OpenByFullStrDesc(() => { }, "error_network_1_title", string.Format(SingletonBehaviour<DBManager>.Instance.GetText("login_com2us_hive_error"), errorCode));
            }
            else
            {
                m_LoginBtns.SetActive(true);
                m_LoginBtns.GetComponent<TweenAlpha>().Play(true);
                m_ScreenBtnObj.SetActive(false);
                if (m_GlobalTitle.activeSelf)
                    m_TScreen.SetActive(false);
            }
        }
    }

    private void DisableLoginBtn()
    {
        m_LoginBtns.SetActive(false);
        m_ScreenBtnObj.SetActive(true);
        // The touch screen object follows the screen button only while the global title is active.
        if (m_GlobalTitle.activeSelf)
            m_TScreen.SetActive(true);
    }

    /// <summary>
    /// Reuses the nickname input for a test id. The default texts are cleared and the recommender
    /// field is hidden until InputIdForPcTest restores them.
    /// </summary>
    void OpenInputBoxForInputTestID()
    {
        m_ScreenBtnObj.SetActive(false);
        m_NickNameInput.defaultText = string.Empty;
        m_RecommendInput.defaultText = string.Empty;
        m_RecommendInput.gameObject.SetActive(false);

        m_InputBox.Open(InputIdForPcTest, "Input your ID(Number only).", null, "ui_button_confirm");

        AppBackButtonManager.Instance.Waiting = true;
    }

    void InputIdForPcTest()
    {
        m_NickNameInput.defaultText = SingletonBehaviour<DBManager>.Instance.GetText("ui_nickname_nickname_input");
        m_RecommendInput.defaultText = SingletonBehaviour<DBManager>.Instance.GetText("ui_nickname_recommender_input");
        m_RecommendInput.gameObject.SetActive(true);

        // The typed text becomes the id passed to InitByName when OnClickScreen sends the login.
        m_IdForPcTest = m_NickNameInput.text;
        m_NickNameInput.text = string.Empty;
        OnClickScreen();
    }

    public void OpenInputBox()
    {
        m_ScreenBtnObj.SetActive(false);
        m_InputBox.Open(SendSetNickNameMsg, "ui_nickname_enter");

        // Refills the fields with the values from the last send, found by child path under the
        // input box.
        if (string.IsNullOrEmpty(m_strNickName) == false)
        {
            m_InputBox.transform.Find("NicknameInput").GetComponent<UIInput>().label.text = m_strNickName;
        }
        if (string.IsNullOrEmpty(m_strRecommendName) == false)
        {
            m_InputBox.transform.Find("Recommend").Find("Input").GetComponent<UIInput>().label.text = m_strRecommendName;
        }

        AppBackButtonManager.Instance.Waiting = true;
    }

    void SendSetNickNameMsg()
    {
        char ch;
        string input = m_NickNameInput.text;
        // Every character must fall in one of the listed ranges; the first one that does not opens
        // error 1 and stops. An empty string skips the loop and is caught by the next check.
        for (int i = 0; i < input.Length; ++i)
        {
            ch = input[i];
            if ((ch >= 'a' && ch <= 'z') || (ch >= 'A' && ch <= 'Z') || (ch >= '0' && ch <= '9') ||   //nick name
                (ch >= 0xAC00 && ch <= 0xD7AF) ||                                                      //한글
                (ch >= 0xC0 && ch <= 0x2AF) ||                                                         //로마자
                (ch >= 0x4E00 && ch <= 0x9FBF) ||                                                      //CJK 한자
                (ch >= 0x3040 && ch <= 0x309F) ||                                                      //히라가나
                (ch >= 0x30A0 && ch <= 0x30FF) ||                                                      //가타카나
                (ch >= 0x4E00 && ch <= 0xA000) ||                                                      //CJK 통합 한자
                (ch >= 0x3400 && ch <= 0x4DC0) ||                                                      //CJK 확장 A
                (ch >= 0x20000 && ch <= 0x2A6E0) ||                                                    //CJK 확장 B
                (ch >= 0x2A700 && ch <= 0x2B740) ||                                                    //CJK 확장 C
                (ch >= 0x2B740 && ch <= 0x2B820) ||                                                    //CJK 확장 D
                (ch >= 0xF900 && ch <= 0xFB00) ||                                                      //CJK 호환 한자
                (ch >= 0x4E00 && ch <= 0xA000) ||                                                      //CJK 통합 한자
                (ch >= 0x2F800 && ch <= 0x2FA20) ||                                                     //CJK 호환 보충
                (ch >= 0x9FA6 && ch <= 0x9FCC))                                                         //CJK 통합 한자
                continue;
            OpenErrorBox(1);
            return;
        }

        // Names that the DB manager reports as prohibited get the same error 1.
        if (string.IsNullOrEmpty(m_NickNameInput.text) == true || SingletonBehaviour<DBManager>.Instance.IsProhibited(m_NickNameInput.text))
        {
            OpenErrorBox(1);
        }
        else if (string.IsNullOrEmpty(m_RecommendInput.text) == true)
        {
            // An empty recommender asks for confirmation: confirm sends anyway, while cancel and
            // close reopen the nickname box.
            m_2BtnBox.Open(SingletonBehaviour<DBManager>.Instance.GetText("ui_nickname_recommender_fail_title"),
                            SingletonBehaviour<DBManager>.Instance.GetText("ui_nickname_recommender_fail"),
                            SingletonBehaviour<DBManager>.Instance.GetText("ui_button_confirm"),
                            SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_cancel"),
                            SendNickNameAndRecommendMsg,
                            Cancel2BtnBox,
                            Cancel2BtnBox);
            AppBackButtonManager.Instance.Waiting = true;
        }
        else
        {
            SendNickNameAndRecommendMsg();
        }
    }

    void SendNickNameAndRecommendMsg()
    {
        CS_SetNickName msg = new CS_SetNickName();
        byte[] tmpName = Util.GetBytes(m_NickNameInput.text);
        CNetConverter.ByteCopy(tmpName, msg.nickname, tmpName.Length);

        byte[] tmpRecommendName = Util.GetBytes(m_RecommendInput.text);
        CNetConverter.ByteCopy(tmpRecommendName, msg.recommend, tmpRecommendName.Length);

        // Kept so that a later OpenInputBox, for example from OpenErrorBox, shows the last values.
        m_strNickName = m_NickNameInput.text;
        m_strRecommendName = m_RecommendInput.text;

        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);
    }

    private void Cancel2BtnBox()
    {
        // Hides the confirmation box before reopening the nickname input.
        m_2BtnBox.gameObject.SetActive(false);
        OpenInputBox();
    }

    /// <summary>
    /// Maps result codes 1 to 6 to their message keys, and each box reopens the nickname box on
    /// confirm. Any other code opens no box but still sets Waiting.
    /// </summary>
    public void OpenErrorBox(int result)
    {
        if (result == 1) // 닉네임 미입력 또는 비속어 사용 시 노출
        {
            m_ErrorBox.Open(OpenInputBox, "ui_nickname_error_title", "ui_nickname_error1", "ui_button_confirm");
        }
        else if (result == 2) // 닉네임 글자 수 제한 초과 시
        {
            m_ErrorBox.Open(OpenInputBox, "ui_nickname_error_title", "ui_nickname_error2", "ui_button_confirm");
        }
        else if (result == 3) // 닉네임 규정 위반 시
        {
            m_ErrorBox.Open(OpenInputBox, "ui_nickname_error_title", "ui_nickname_error3", "ui_button_confirm");
        }
        else if (result == 4) // 닉네임 중복 시 노출
        {
            m_ErrorBox.Open(OpenInputBox, "ui_nickname_error_title", "ui_nickname_error4", "ui_button_confirm");
        }
        else if (result == 5) // 추천인 ID 규정 위반 시
        {
            m_ErrorBox.Open(OpenInputBox, "ui_nickname_error_title", "ui_nickname_error5", "ui_button_confirm");
        }
        else if (result == 6) // 추천인 ID 찾을 수 없음
        {
            m_ErrorBox.Open(OpenInputBox, "ui_nickname_error_title", "ui_nickname_error6", "ui_button_confirm");
        }

        AppBackButtonManager.Instance.Waiting = true;
    }

    /// <summary>
    /// Chains the hub guest steps: acquire a uid, bind it, then continue the login through
    /// OnClickScreen.
    /// </summary>
    void OnGuestLoggedin()
    {
        SingletonBehaviour<DRATADEXHubManager>.Instance.GuestAcquireUid(OnGuestAcquiredUid);
    }

    void OnGuestAcquiredUid()
    {
        Debug.Log("OnGuestAcquiredUid", gameObject);
        SingletonBehaviour<DRATADEXHubManager>.Instance.GuestBind(OnGuestBinded);
    }

    void OnGuestBinded()
    {
        Debug.Log("OnGuestBinded" + SingletonBehaviour<DRATADEXHubManager>.Instance.IsGuest, gameObject);
        OnClickScreen();
    }
}
