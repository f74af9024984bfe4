/*
 * Holds the auto-play toggle for a battle. m_EnableAuto is whether auto is active, and
 * m_ReserveAuto is what the button shows. SetEnableAutoAI copies m_ReserveAuto into m_EnableAuto,
 * and AutoAIPlaying is set when the button starts auto. Start sets these from content type,
 * chapter type and the PlayerPrefs value under c_strSaveAutoAI, while SaveAutoAI writes
 * m_EnableAuto back to that key.
 */
using UnityEngine;

public class BattleAutoAIManager : MonoBehaviour
{
    public const string c_strSaveAutoAI = "AutoAI";

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null outside this component's lifetime.
    /// </summary>
    public static BattleAutoAIManager Instance;

    /// <summary>
    /// The button needs child objects named "Enable" and "Disable". Transform.Find returns null
    /// otherwise, and the SetActive calls would then throw.
    /// </summary>
    public UIButtonMessage m_BtnAutoAI;

    public bool m_ReserveAuto
    {
        get;
        set;
    }

    public bool m_EnableAuto
    {
        get;
        set;
    }

    public bool AutoAIPlaying
    {
        get;
        set;
    }

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    void Start()
    {
        // League content always enables auto and neither reads nor writes the saved preference.
        if(Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.LEAGUE)
        {
            m_EnableAuto = true;
            AutoAIPlaying = false;
            m_ReserveAuto = true;

            m_BtnAutoAI.transform.Find("Enable").gameObject.SetActive(true);
            m_BtnAutoAI.transform.Find("Disable").gameObject.SetActive(false);

            return;
        }

        // Auto needs both an allowed chapter and a saved value of 1. PlayerPrefs.GetInt returns 0
        // for a missing key, so auto starts off until first saved.
        m_EnableAuto = IsValidAutoAI(Singleton<BattleInfo>.Instance.BattleMatch, Singleton<BattleInfo>.Instance.m_eChapterType);

        if(m_EnableAuto)
            m_EnableAuto = (PlayerPrefs.GetInt(c_strSaveAutoAI) == 1) ? true : false;

        m_BtnAutoAI.transform.Find("Enable").gameObject.SetActive(m_EnableAuto);
        m_BtnAutoAI.transform.Find("Disable").gameObject.SetActive(!m_EnableAuto);

        int AutoAIEnable = (m_EnableAuto) ? 1 : 0;
        // Writing back stores 0 for disallowed chapters, so a later allowed chapter also starts
        // with auto off.
        PlayerPrefs.SetInt(c_strSaveAutoAI, AutoAIEnable);

        m_ReserveAuto = m_EnableAuto;
    }

    /// <summary>
    /// Only COLOSSEUM, FREE, SPECIAL and LEAGUE chapters allow auto.
    /// </summary>
    bool IsValidAutoAI(Match MatchData, eCHAPTER ChapterType)
    {
        if(ChapterType == eCHAPTER.COLOSSEUM)       //고정
            return true;
        if(ChapterType == eCHAPTER.FREE)
            return true;
        if (ChapterType == eCHAPTER.SPECIAL)
            return true;
        if (ChapterType == eCHAPTER.LEAGUE)
            return true;

        return false;
    }

    /// <summary>
    /// Does nothing in league content, where auto is fixed on.
    /// </summary>
    void AutoAIBtnClick()
    {
        if(Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.LEAGUE)
            return;

        if(!IsValidAutoAI(Singleton<BattleInfo>.Instance.BattleMatch, Singleton<BattleInfo>.Instance.m_eChapterType))
        {
            PopupPanelManager.Instance.MsgBoxNotice.Open(null, "auto_warning_title", "auto_warning");

            if(PopupPanelManager.Instance.MsgBoxNotice.m_CloseBtn != null)
                PopupPanelManager.Instance.MsgBoxNotice.m_CloseBtn.gameObject.SetActive(false);

            return;
        }

        // This path starts auto at once. It requires auto to be off, not already started from the
        // button, and the command panel to accept commands.
        if(m_EnableAuto == false && AutoAIPlaying == false && CommandPanelManager.Instance.IsEnableCommand())
        {
            Debug.Log("AutoAIBtnClick");

            AutoAIPlaying = true;
            m_EnableAuto = true;
            m_ReserveAuto = true;

            // During the intro state the kick-off pass is issued; otherwise the current action
            // card's AI starts.
            if(BattleSceneManager.Instance.GetComponent<BattleState_Intro>() != null)
                CommandPanelManager.Instance.KickOffPassCommandClick();
            else
                CardPanelManager.Instance.m_BattleActionCard.StartBattleAI();

            CommandPanelManager.Instance.HideCommand();
            //사용자가 명령을 누를 수 있도록 하기 위해 / 혹시 명령패네화면의 해제에 문제가 있으면 자체적으로 자동AI가 타임오버에 명령을 누르도록 해도 된다
            CommandPanelManager.Instance.CommandClick = true;

            m_BtnAutoAI.transform.Find("Enable").gameObject.SetActive(m_ReserveAuto);
            m_BtnAutoAI.transform.Find("Disable").gameObject.SetActive(!m_ReserveAuto);
        }
        else
        {
            // Only the shown and reserved state flips. It takes effect when SetEnableAutoAI copies
            // it into m_EnableAuto.
            m_ReserveAuto = !m_ReserveAuto;

            m_BtnAutoAI.transform.Find("Enable").gameObject.SetActive(m_ReserveAuto);
            m_BtnAutoAI.transform.Find("Disable").gameObject.SetActive(!m_ReserveAuto);
        }
    }

    public void SetEnableAutoAI()
    {
        m_EnableAuto = m_ReserveAuto;
    }

    public void SaveAutoAI()
    {
        int AutoEnable = (m_EnableAuto) ? 1 : 0;
        PlayerPrefs.SetInt(c_strSaveAutoAI, AutoEnable);
    }
}
