/// <summary>
/// 머큐리 매니져
/// MercuryManager
/// </summary>
public class DRATADEXMercuryManager : SingletonBehaviour<DRATADEXMercuryManager>
{
    /// <summary>
    /// 생성자
    /// </summary>
    /// <returns></returns>
    private DRATADEXMercuryManager() : base()
    {
    }

    /// <summary>
    /// 머큐리 플러그인 객체
    /// </summary>
    /// <value>The mercury plugin.</value>
    private DRATADEXMercuryPlugin MercuryPlugin
    {
        get;
        set;
    }

    /// <summary>
    /// Mercury callback
    /// </summary>
    /// <value>The mercury cb.</value>
    private MercuryCallback MercuryCb
    {
        get;
        set;
    }

    /// <summary>
    /// 머큐리 오픈 여부
    /// </summary>
    /// <value>boolean</value>
    private bool IsMercuryOpened
    {
        get;
        set;
    }

    #region Unity Functions

    /// <summary>
    /// MercuryPlugin stays null until Init, so pause events before then are ignored.
    /// </summary>
    private void OnApplicationPause(bool isPause)
    {
        if (MercuryPlugin == null)
        {
            return;
        }

        if (isPause)
        {
            MercuryPlugin.setPaused();
        }
        else
        {
            MercuryPlugin.setResumed();
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// 초기화.
    /// </summary>
    /// <!--KOREAN-->
    /// <par>설  명 : 초기화</par>
    public override void Init()
    {
        // A set plugin marks Init as done, so repeated calls add no second component or callback.
        if (MercuryPlugin != null)
        {
            return;
        }

        MercuryCb = new MercuryCallback();
        MercuryPlugin = gameObject.AddComponent<DRATADEXMercuryPlugin>();
        MercuryPlugin.createPlugin();
        MercuryPlugin.setLog(false);
        MercuryPlugin.setCallback(MercuryCb);
        MercuryPlugin.setIsUsingStaging(false); // 스테이징 | 라이브 서버 선택

		// The UID is read once here. ShowNotice and ShowEvent read it again on each call.
		MercuryPlugin.setUid(SingletonBehaviour<DRATADEXHubManager>.Instance.UID);
    }

    /// <summary>
    /// Notice 페이지 오픈
    /// 
    /// 강제 팝업 미사용
    /// 재시작시 중복 팝업시 사용할 수 있다.
    /// </summary>
    /// <param name="bForced">강제 팝업 여부</param>
    public void ShowNotice(bool bForced = false)
    {
        // Only one popup at a time. The flag clears only in the callback on -10, -9, -7, -20, -19 or -17,
        // so any other result leaves later calls returning here.
        if (IsMercuryOpened)
        {
            return;
        }

        // Set before showing, so a second call made while this one runs is ignored.
        IsMercuryOpened             = true;

        // The forced path leaves LoginManager and the wait UI untouched.
        if( bForced ) 
        {
            MercuryPlugin.forcedShowForNotice(SingletonBehaviour<DRATADEXHubManager>.Instance.UID);
        }
        else
        {
            // The wait UI opened here is closed by the callback under the same LoginManager check.
            if (LoginManager.Instance != null)
		    {
			    LoginManager.Instance.IsMercuryOpened = true;
			    SingletonBehaviour<NetworkManager>.Instance.TurnOnWaitUI(true, eWaitID.NONE);
		    }
            MercuryPlugin.showForNotice(SingletonBehaviour<DRATADEXHubManager>.Instance.UID);
        }
    }

    /// <summary>
    /// Event 페이지 오픈
    /// 
    /// 강제 팝업 미사용
    /// 재시작시 중복 팝업시 사용할 수 있다.
    /// </summary>
    /// <param name="bForced">강제 팝업 여부</param>
    public void ShowEvent(bool bForced = false)
    {
        if (IsMercuryOpened)
        {
            return;
        }

        IsMercuryOpened             = true;

        if( bForced ) 
        {
            MercuryPlugin.forcedShowForEvent(SingletonBehaviour<DRATADEXHubManager>.Instance.UID);
        }
        else
        {
            if (LoginManager.Instance != null)
		    {
			    LoginManager.Instance.IsMercuryOpened = true;
			    SingletonBehaviour<NetworkManager>.Instance.TurnOnWaitUI(true, eWaitID.NONE);
		    }
            MercuryPlugin.showForEvent(SingletonBehaviour<DRATADEXHubManager>.Instance.UID);
        }
    }

    #endregion

    #region Nested Types

    /// <summary>
    /// 머큐리 콜백 인터페이스
    /// </summary>
    private class MercuryCallback : IMercuryCallback
    {
        #region Methods

        /// <summary>
        /// onMercuryResult
        /// </summary>
        /// 스테이징
        /// -10	MERCURY_DATA_IS_NOT_AVAILABLE	머큐리에서 불러올 데이타가 없습니다.
        /// -9	MERCURY_DIALOG_DISMISS	원격공지창이 닫혔습니다.
        /// -7	MERCURY_NETWORK_DISCONNECT	네트웍이 끊어져 있습니다.
        /// 
        /// 라이브
        /// -20	MERCURY_DATA_IS_NOT_AVAILABLE	머큐리에서 불러올 데이타가 없습니다.
        /// -19	MERCURY_DIALOG_DISMISS	원격공지창이 닫혔습니다.
        /// -17	MERCURY_NETWORK_DISCONNECT	네트웍이 끊어져 있습니다.
        /// <param name="result"></param>
        public void onMercuryResult(int result)
        {
			Singleton<LogMsgBoxManager>.Instance.AddLog("MercuryCallback Result : " + result, false);

            switch (result)
            {
                // Only these staging and live results release the popup flag. All others are just logged.
                case -10:   // MERCURY_DATA_IS_NOT_AVAILABLE
                case -9:    // MERCURY_DIALOG_DISMISS
                case -7:    // MERCURY_NETWORK_DISCONNECT
                case -20:   // MERCURY_DATA_IS_NOT_AVAILABLE
                case -19:   // MERCURY_DIALOG_DISMISS
                case -17:   // MERCURY_NETWORK_DISCONNECT
			        if (LoginManager.Instance != null)
			        {
				        LoginManager.Instance.IsMercuryClosed = true;
				        SingletonBehaviour<NetworkManager>.Instance.TurnOnWaitUI(false, eWaitID.NONE);
				        LoginManager.Instance.OnClickScreen();
			        }

					// The nested callback has no reference to the manager, so it reaches it
					// through the singleton. Being nested lets it use the private setter.
					SingletonBehaviour<DRATADEXMercuryManager>.Instance.IsMercuryOpened = false;
                    break;
            }
        }

        #endregion
    }

    #endregion
}
