/*
 * Shows a slide-in popup for one card with its thumbnail, name, four stats with manager bonuses, a
 * favorite toggle and a main button labelled by the caller. Open fills and animates it. Close
 * either plays the animation backwards or hides the popup at once, and a screen cover blocks input
 * while the box slides. The caller's main action and optional close callback are kept until the
 * next Open. The favorite button sends a card lock request through NetworkManager; on success it
 * refreshes the popup, the list slot bound to the card and the card management screen.
 */
using UnityEngine;
using System;

public class CardManagePopupUI : MonoBehaviour {
    public bool CoverCardListMode { get; private set; }
    public GameObject m_ScreenCoverObj;

    public GameObject m_BgObj;
    public GameObject m_BoxObj;

    public UIButton m_MainBtn;

    public CardListUIContent m_CardContent;

    public BasicStatDisplayBehaviour m_POWDisplayer;
    public BasicStatDisplayBehaviour m_TECDisplayer;
    public BasicStatDisplayBehaviour m_PHYDisplayer;
    public BasicStatDisplayBehaviour m_SPDDisplayer;

    public UILabel m_NameLabel;
    public UILabel m_MainBtnLabel;

    public UISprite m_FavoriteBtnSpr;
    public GameObject m_NoticeSpecializePointObj;
    public CardListUI m_CardListUI;

    public Vector3 m_BgPosAtCoverCardList = new Vector3(0, 0, 0);
    public Vector3 m_BoxPosAtCoverCardList = new Vector3(0, 0, 0);

    public bool IsOpened { get; private set; }

    void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);
    }

    /// <summary>
    /// Also drops any pending card lock listener, so a reply arriving after the popup is hidden is
    /// not handled here.
    /// </summary>
    void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CARD_LOCK, this);
    }
    
    void Start()
    {
        m_InformBtnLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_info");
        m_CancelBtnLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_cancel");
    }

    /// <summary>
    /// Also makes the chosen spot the box tween's end point, so the slide-in lands there.
    /// </summary>
    public void ResetPos(bool bCoverCardListMode)
    {
        m_BgObj.transform.localPosition = bCoverCardListMode ? m_BgPosAtCoverCardList : new Vector3(0, 0, 0);
        m_BoxObj.transform.localPosition = bCoverCardListMode ? m_BoxPosAtCoverCardList : new Vector3(0, 0, 0);

        m_BoxObj.GetComponent<TweenPosition>().to = m_BoxObj.transform.localPosition;

        CoverCardListMode = bCoverCardListMode;
    }

    private bool m_IsInit = false;
    private Vector3 m_CardContentOriginPos;



    /// <summary>
    /// Runs once. Open can run while the popup is still inactive, before Start has set the button
    /// labels, so they are set here too. The slot's original position is saved so it can be
    /// restored after a manager card moves it.
    /// </summary>
    private void Init()
    {
        if (!m_IsInit)
        {
            m_InformBtnLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_info");
            m_CancelBtnLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_cancel");

            m_CardContentOriginPos = m_CardContent.transform.localPosition;
            m_IsInit = true;
        }
    }

    private InvenCard m_CardInfo;
    private Action m_OnCloseFunc;
    public void Open(InvenCard card, string mainBtnStr, Action onClickMainBtnFunc,
        bool isMainBtnEnable = true, Action onCloseFunc = null)
    {
        Init();

        if (card == null)
        {
            return;
        }

        IsOpened = true;

        m_ScreenCoverObj.SetActive(true);

        TweenAlpha bgTaweenAlpha = m_BgObj.GetComponent<TweenAlpha>();
        bgTaweenAlpha.alpha = bgTaweenAlpha.from;
        bgTaweenAlpha.Play(true);
        bgTaweenAlpha.Reset();

        TweenPosition boxTweenPos = m_BoxObj.GetComponent<TweenPosition>();
        // The cover is lifted only when the slide-in ends.
        boxTweenPos.onFinished = (tw) =>
        {
            m_ScreenCoverObj.SetActive(false);
        };
        // Matching the start height to the end height keeps the slide from moving vertically.
        boxTweenPos.from.y = boxTweenPos.to.y;
        boxTweenPos.position = boxTweenPos.from;
        boxTweenPos.Play(true);
        boxTweenPos.Reset();

        CSoundManager.Instance.PlaySound("snd_info_open");

        m_CardInfo = card;
        m_CardContent.CardInfo = card;
        m_CardContent.PrintCategory(CardListUI.eSortCategory.LV);

        m_POWDisplayer.Display(card.POW, card.POWPlusCnt, card, NumValCalculator.CalcPOW, Singleton<ManagementManager>.Instance.GetIncPowByManager());
        m_TECDisplayer.Display(card.TEC, card.TECPlusCnt, card, NumValCalculator.CalcTEC, Singleton<ManagementManager>.Instance.GetIncTecByManager());
        m_PHYDisplayer.Display(card.PHY, card.PHYPlusCnt, card, NumValCalculator.CalcPHY, Singleton<ManagementManager>.Instance.GetIncPhyByManager());
        m_SPDDisplayer.Display(card.SPD, card.SPDPlusCnt, card, NumValCalculator.CalcSPD, Singleton<ManagementManager>.Instance.GetIncSpdByManager());
        // Managers have no stats, so the stat row is hidden and the card slot moves to x = 0 while
        // keeping its saved y and z; other cards return to the saved position.
        m_POWDisplayer.transform.parent.gameObject.SetActive(!eChPositionExt.IsManager(card.CharInfo.Ch_Position));

        m_CardContent.transform.localPosition = eChPositionExt.IsManager(card.CharInfo.Ch_Position) ?
            new Vector3(0, m_CardContentOriginPos.y, m_CardContentOriginPos.z) : m_CardContentOriginPos;
        RefreshFavoriteBtnSpr();

        m_NameLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(card.CharInfo.Ch_Name_ID_Symbol);
        m_MainBtnLabel.text = mainBtnStr;

        m_OnClickMainBtnFunc = onClickMainBtnFunc;
        m_OnCloseFunc = onCloseFunc;

        gameObject.SetActive(true);
        m_MainBtn.SetEnableWithLabel(isMainBtnEnable, true);

        PrintRemainSpecializePoint();
    }

    private void RefreshFavoriteBtnSpr()
    {
        m_FavoriteBtnSpr.spriteName = (m_CardInfo.Favorite != 0) ? "icon_like_on" : "icon_like_off";
    }

    private void PrintRemainSpecializePoint()
    {
        if (m_NoticeSpecializePointObj != null)
        {
            // Same rule as the list slot's badge, but without the IsOnCardListUI check.
            if ((m_CardInfo == null) || (0L == m_CardInfo.Handle) || eChPositionExt.IsManager(m_CardInfo.CharInfo.Ch_Position))
            {
                m_NoticeSpecializePointObj.gameObject.SetActive(false);
            }
            else
            {
                int remainSpecializePoint = m_CardInfo.CurRemainSpecializePoint;

                if (remainSpecializePoint > 0)
                {

                    m_NoticeSpecializePointObj.gameObject.SetActive(true);
                    m_NoticeSpecializePointObj.GetComponentInChildren<UILabel>().text = remainSpecializePoint.ToString();
                }
                else
                {
                    m_NoticeSpecializePointObj.gameObject.SetActive(false);
                }
            }
        }

    }

	/// <summary>
	/// IsOpened drops at once, and the close callback runs right away even while the slide-out
	/// still plays; pass false to skip the callback.
	/// </summary>
	public void Close(bool bCallOnCloseFunc = true, bool bImmediately = false) {
        IsOpened = false;

        if (bImmediately)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            m_ScreenCoverObj.SetActive(true);

            TweenAlpha bgTaweenAlpha = m_BgObj.GetComponent<TweenAlpha>();
            bgTaweenAlpha.Play(false);

            TweenPosition boxTweenPos = m_BoxObj.GetComponent<TweenPosition>();
            boxTweenPos.onFinished = (tw) =>
            {
                this.gameObject.SetActive(false);
                m_ScreenCoverObj.SetActive(false);
            };
            boxTweenPos.Play(false);

            CSoundManager.Instance.PlaySound("snd_info_close");
        }

		if (m_OnCloseFunc != null && bCallOnCloseFunc) {
			m_OnCloseFunc();
		}
	}

	void OnClickCloseBtn() {
		Close();
	}

	private Action m_OnClickMainBtnFunc;
	/// <summary>
	/// Closes without the close callback and then runs the main action, so only one of the caller's
	/// two callbacks fires.
	/// </summary>
	void OnClickMainBtn() {
		Close( false);
		if(m_OnClickMainBtnFunc != null) {
			m_OnClickMainBtnFunc();
		}
    }

    void OnClickFavoriteBtn()
    {
        // The listener is registered before sending. The request carries the desired new state: a
        // current value of 1 asks for false, and any other value asks for true.
        SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CARD_LOCK, this);
        
        CS_CardLock req = new CS_CardLock();
        req.card_sid = m_CardInfo.Handle;
        req.iFavorite = (m_CardInfo.Favorite == 1) ? false : true; // 변경 후 

        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(req);
    }

    void OnRecv_SC_CardLock(SC_CardLock msg)
    {
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CARD_LOCK, this);

        // A non-zero result leaves the card and the icon unchanged.
        if (0 != msg.result )
        {
            return;
        }


        // XOR flips 0 and 1, e.g. 1 becomes 0.
        m_CardInfo.Favorite ^= 1;
        RefreshFavoriteBtnSpr();

        // 전체 즐겨찾기 갱신
        if (m_CardListUI != null)
        {
            // Only the slot currently bound to this card through its render data is refreshed.
            if (m_CardInfo.CardListRenderData.TargetContent != null)
            {
                m_CardInfo.CardListRenderData.TargetContent.RefreshFavoriteIcon();
            }
        }

        // 유닛매니지 화면이면
        if (CardManageMain.Instance != null)
        {
            CardManageMain.Instance.OnRefreshFavorite();
        }
    }

    public UILabel m_InformBtnLabel;
    public UILabel m_CancelBtnLabel;
    void OnClickInformBtn()
    {
        // Closes this popup, which fires the close callback, before opening the full card info
        // popup for the same card.
        Close();
        MsgBoxManager.Instance.CardInfoPopup.Open(m_CardInfo, false, true, m_CardListUI, false, false, true);
    }

    public void AppBackButtonClick() {
		Close();
	}
}
