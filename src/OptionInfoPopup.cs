/*
 * Options panel with sound, push, vibration and speech-bubble toggles, language and server choice,
 * and version and support texts. ShowOptionPopup(true) slides the panel in, snapshots the current
 * language and server, and fills every row; ShowOptionPopup(false) slides it out and deactivates
 * m_Parent when the tween ends. Toggles write to OptionManager and save at once, and the language
 * and server checkboxes do the same through OnActivateLang and OnActivateServer. On close, a
 * changed server, or else a changed language, opens a notice whose confirm action resets the
 * network and flags and returns to the login scene.
 */
using UnityEngine;
using System;

public class OptionInfoPopup : MonoBehaviour
{
    /// <summary>
    /// Combined with the patch version below: app version 1.2 and patch 3.0.1 give "v1.2.301", with
    /// a trailing "s" added on the sandbox.
    /// </summary>
    readonly string c_AppVersion = "v{0}.";

    private Transform m_transform;

    public GameObject m_Parent;
    public GameObject m_TabBasic;
    public GameObject m_TabLanguage;
    public GameObject m_TabServer;

    public GameObject m_GuestBind;

    /// <summary>
    /// ShowOptionPopup fixes the indices: 0 BGM, 1 effects, 2 voice, 3 push, 4 vibration, 5 speech
    /// bubble; fewer than six entries would throw there.
    /// </summary>
    public OptionItem[] ItemList = new OptionItem[6];
    public UILabel m_LabelInquire;
    public UILabel m_LabelAddress;
    public UILabel m_BtnCommunity;
    public UILabel m_BtnAgreeTerms;

    /// <summary>
    /// Parallel to LangItemList: row i stands for langs[i], so both arrays must keep the same order
    /// and LangItemList must not be longer. The xu row is hidden.
    /// </summary>
    private eLanguage[] langs = new eLanguage[] { eLanguage.ko, eLanguage.en, eLanguage.fr, eLanguage.de, eLanguage.zh_CN, eLanguage.zh_TW, eLanguage.xu };
    public GameObject[] LangItemList = new GameObject[7];

    public UILabel m_CurServer;
    /// <summary>
    /// Row i stands for GetServerList()[i]; rows beyond that list are hidden, so non-managers see
    /// two rows.
    /// </summary>
    public GameObject[] ServerList = new GameObject[6];

    /// <summary>
    /// These snapshots are replaced each time the popup is shown and are compared with
    /// OptionManager on close to detect a change.
    /// </summary>
    private eLanguage changedLang = eLanguage.xu;
    private eServer changedServ = eServer.custom_2;

    void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);
    }

    void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    void Awake()
    {
        m_transform = transform;

    }

    public UICheckbox m_BasicOptBtn;
    public UICheckbox m_LanguageBtn;
    public UICheckbox m_ServerBtn;

    public TweenPosition m_TwPosTitle;
    public TweenPosition m_TwPosPopup;
    public void ShowOptionPopup(bool bShow)
    {
        m_TwPosTitle.Play(bShow);
        m_TwPosTitle.Reset();
        // The title tween's handler is cleared so that the end handler runs once, from the popup
        // tween.
        m_TwPosTitle.onFinished = null;

        m_TwPosPopup.Play(bShow);
        m_TwPosPopup.Reset();
        // The lambda captures bShow, so the same tween's finish runs EndShowMove after opening and
        // EndUnShowMove after closing.
        m_TwPosPopup.onFinished = (tween) =>
        {
            if (bShow)
            {
                this.EndShowMove(tween);
            }
            else
            {
                this.EndUnShowMove(tween);
            }
        };

        // Hiding only plays the tweens; all the filling below is for opening.
        if (bShow == false)
        {
            return;
        }

        // Each opening resets the panel to the basic tab.
        m_BasicOptBtn.isChecked = true;
        m_LabelInquire.text = SingletonBehaviour<DBManager>.Instance.GetText("option_inquiry");
        m_LabelAddress.text = SingletonBehaviour<DBManager>.Instance.GetText("option_mail_address");
        m_BtnCommunity.text = SingletonBehaviour<DBManager>.Instance.GetText("option_community");
        m_BtnAgreeTerms.text = SingletonBehaviour<DBManager>.Instance.GetText("option_provision");

        // Each row gets its current value and a callback that stores the new value; the row runs
        // the callback only on a real change.
        this.ItemList[0].SetOptionItem("option_bgm", Singleton<OptionManager>.Instance.SndBGMOn, ActOptionSndBgm);
        this.ItemList[1].SetOptionItem("option_effect", Singleton<OptionManager>.Instance.SndEffOn, ActOptionSndEff);
        this.ItemList[2].SetOptionItem("option_voice", Singleton<OptionManager>.Instance.SndMentOn, ActOptionSndMent);
        this.ItemList[3].SetOptionItem("option_push", Singleton<OptionManager>.Instance.PushOn, ActOptionPush);
        this.ItemList[4].SetOptionItem("option_vibration", Singleton<OptionManager>.Instance.Vibration, ActOptionVibration);
        this.ItemList[5].SetOptionItem("option_speechbubble", Singleton<OptionManager>.Instance.SpeechBubble, ActOptionSpeechBubble);

        string appVersion = string.Format(c_AppVersion, Util.GetAppVersion());
        string strVersion = appVersion + UpdatePatchManager.LocalSavePatchVersion.ToString().Replace(".", string.Empty);
        if (Singleton<OptionManager>.Instance.SandBox)
        {
            strVersion += "s";
        }
        m_TwPosPopup.transform.Find("LabelVersion").GetComponent<UILabel>().text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("option_version"), strVersion);

        if (m_GuestBind != null)
        {
            m_GuestBind.SetActive(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest);
        }

        // The checkbox follows KnownLanguage, while the snapshot compared on close is Language.
        eLanguage knownLang = Singleton<OptionManager>.Instance.KnownLanguage;
        changedLang = Singleton<OptionManager>.Instance.Language;
        changedServ = Singleton<OptionManager>.Instance.Server;

        for (int i = 0; i < LangItemList.Length; i++)
        {
            if (knownLang == langs[i])
            {
                // Takes the first checkbox under the row, including inactive ones; this runs
                // before the xu check, so a known xu still checks its hidden row.
                LangItemList[i].GetComponentsInChildren<UICheckbox>(true)[0].isChecked = true;
            }

            if (langs[i] == eLanguage.xu)
            {
                LangItemList[i].SetActive(false);
                continue;
            }

            UILabel[] titles = LangItemList[i].GetComponentsInChildren<UILabel>(true);
            foreach (UILabel title in titles)
            {
                // The key is built from the enum name, as in "option_lang_en".
                title.text = SingletonBehaviour<DBManager>.Instance.GetText(string.Format("option_lang_{0}", langs[i]));
            }
        }

        eServer[] servList = GetServerList();
        for (int i = 0; i < ServerList.Length; i++)
        {
            // Rows past the end of servList are hidden; with six rows and two servers, rows 2 to 5
            // are hidden.
            if (servList.Length <= i)
            {
                ServerList[i].SetActive(false);
                continue;
            }

            if (changedServ == servList[i])
            {
                ServerList[i].GetComponentsInChildren<UICheckbox>(true)[0].isChecked = true;

                // The current-server line is set only for the row that matches the snapshot; if no
                // row matches, m_CurServer keeps its previous text.
                string snp = string.Format("{0} : {1}", SingletonBehaviour<DBManager>.Instance.GetText("option_current_server"),
                                                        SingletonBehaviour<DBManager>.Instance.GetText(string.Format("option_server_{0}", servList[i])));
                m_CurServer.text = snp;
            }

            UILabel[] titles = ServerList[i].GetComponentsInChildren<UILabel>(true);
            foreach (UILabel title in titles)
            {
                title.text = SingletonBehaviour<DBManager>.Instance.GetText(string.Format("option_server_{0}", servList[i]));
            }
        }
    }

    void Start()
    {

    }

    void EndShowMove(UITweener tween)
    {

    }

    void EndUnShowMove(UITweener tween)
    {
        // Runs when the slide-out tween finishes, so the panel disappears after the animation.
        m_Parent.SetActive(false);
    }

    /// <summary>
    /// Saves first, then plays the BGM for the main menu's current page (the page value cast to
    /// int) or stops it.
    /// </summary>
    private void ActOptionSndBgm(bool bOn)
    {
        Singleton<OptionManager>.Instance.SndBGMOn = bOn;
        Singleton<OptionManager>.Instance.SaveOptionValue(eOPTION.BGM, Singleton<OptionManager>.Instance.SndBGMOn);
        if (bOn == true)
        {
            //현재 메뉴에 맞는 음악을 틀어 준다
            CSoundManager.Instance.PlayBGM((int)MenuMain.instance.CurPage);
        }
        else
        {
            //음악을 종료 시킴 
            CSoundManager.Instance.StopBGM();
        }
    }

    private void ActOptionSndEff(bool bOn)
    {
        Singleton<OptionManager>.Instance.SndEffOn = bOn;
        Singleton<OptionManager>.Instance.SaveOptionValue(eOPTION.EFF, Singleton<OptionManager>.Instance.SndEffOn);
    }

    private void ActOptionSndMent(bool bOn)
    {
        Singleton<OptionManager>.Instance.SndMentOn = bOn;
        Singleton<OptionManager>.Instance.SaveOptionValue(eOPTION.MENT, Singleton<OptionManager>.Instance.SndMentOn);
    }

    /// <summary>
    /// Besides being saved, push is also switched on the push manager.
    /// </summary>
    private void ActOptionPush(bool bOn)
    {
        Singleton<OptionManager>.Instance.PushOn = bOn;
        Singleton<OptionManager>.Instance.SaveOptionValue(eOPTION.PUSH, Singleton<OptionManager>.Instance.PushOn);

        SingletonBehaviour<DRATADEXPushManager>.Instance.OnOff(Singleton<OptionManager>.Instance.PushOn);
    }

    private void ActOptionVibration(bool bOn)
    {
        Singleton<OptionManager>.Instance.Vibration = bOn;
        Singleton<OptionManager>.Instance.SaveOptionValue(eOPTION.VIBRATION, Singleton<OptionManager>.Instance.Vibration);
    }

    private void ActOptionSpeechBubble(bool bOn)
    {
        Singleton<OptionManager>.Instance.SpeechBubble = bOn;
        Singleton<OptionManager>.Instance.SaveOptionValue(eOPTION.SPEECHBUBBLE, Singleton<OptionManager>.Instance.SpeechBubble);
    }

    void CommunityBtnClick()
    {
        string url = Singleton<OptionManager>.Instance.GetCommunityURL();
        Application.OpenURL(url);
    }

    void AgreeTermsBtnClick()
    {
        SingletonBehaviour<DRATADEXHubManager>.Instance.ShowUserAgreeTerms();
    }

    void OnClickShowHubDialog()
    {
        if (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest)
            SingletonBehaviour<NetworkManager>.Instance.HubGuestBind();
        else
            SingletonBehaviour<DRATADEXHubManager>.Instance.OpenDialogHome();
    }

    /// <summary>
    /// Every checked row writes and saves its language immediately, so if several are checked, the
    /// last one in array order wins. The restart prompt comes only on close.
    /// </summary>
    void OnActivateLang()
    {
        for (int i = 0; i < this.LangItemList.Length; i++)
        {
            UICheckbox cb = LangItemList[i].GetComponentInChildren<UICheckbox>();
            if (cb != null && cb.isChecked)
            {
                Singleton<OptionManager>.Instance.Language = langs[i];
                Singleton<OptionManager>.Instance.SaveLanguageValue(langs[i]);
            }
        }
    }

    void OnActivateServer()
    {
        eServer[] servList = GetServerList();
        // GetComponentInChildren without includeInactive finds nothing under an inactive row, so
        // rows hidden in ShowOptionPopup return null and servList is not indexed past its end.
        for (int i = 0; i < this.ServerList.Length; i++)
        {
            UICheckbox cb = ServerList[i].GetComponentInChildren<UICheckbox>();
            if (cb != null && cb.isChecked)
            {
                Singleton<OptionManager>.Instance.Server = servList[i];
                Singleton<OptionManager>.Instance.SaveServerValue(servList[i]);
            }
        }
    }

    /// <summary>
    /// Hiding starts first. The server check wins over the language check, so changing both prompts
    /// only for the server; either notice's confirm action resets the network, clears flags and
    /// loads the login scene.
    /// </summary>
    void OnClickCloseBtn()
    {
        ShowOptionPopup(false);

        if (changedServ != Singleton<OptionManager>.Instance.Server)
        {
            MsgBoxYNBehaviour msgBox = MsgBoxManager.Instance.MsgBoxNotice;
            msgBox.Open((Action)delegate
            {
                SingletonBehaviour<NetworkManager>.Instance.Initialize();
                Singleton<FlagManager>.Instance.Clear();

                SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.LOGIN);
            }, "option_setup_server", "option_setup_restart");

            if (msgBox.m_CloseBtn != null)
            {
                // Hides the notice's close button, so the box cannot be dismissed through it.
                msgBox.m_CloseBtn.gameObject.SetActive(false);
            }
        }
        else if (changedLang != Singleton<OptionManager>.Instance.Language)
        {
            MsgBoxYNBehaviour msgBox = MsgBoxManager.Instance.MsgBoxNotice;
            msgBox.Open((Action)delegate
            {
                SingletonBehaviour<NetworkManager>.Instance.Initialize();
                Singleton<FlagManager>.Instance.Clear();

                SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.LOGIN);
            }, "option_setup_language", "option_setup_restart");

            if (msgBox.m_CloseBtn != null)
            {
                msgBox.m_CloseBtn.gameObject.SetActive(false);
            }
        }
    }


    // AppBackButton Mode List에서 실행되는 함수 // 중복되나 사용 위치가 달라서 분리해서 제작했습니다.
    public void AppBackButtonClick()
    {
        OnClickCloseBtn();
    }

    /// <summary>
    /// Managers get six servers and others only the two live ones; this order decides which row
    /// stands for which server, and OnActivateServer relies on the same order.
    /// </summary>
    private eServer[] GetServerList()
    {
        if (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsManager)
        {
            return new eServer[] { eServer.live_ko, eServer.live_global, eServer.dev_ko, eServer.dev_global, eServer.custom_1, eServer.custom_2 };
        }
        else
        {
            return new eServer[] { eServer.live_ko, eServer.live_global };
        }
    }
}
