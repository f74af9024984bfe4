/*
 * Shows a full detail popup for one card and keeps its panels, stat labels and voice button in
 * sync with that card. Open is the entry point: it stores the card, branches into player or
 * manager layouts, and for players rebuilds game stats on a scratch Card by applying specialize
 * and spirit-stone passive skills, then adds any formation position bonus. Awake builds the voice
 * closures and position-point lookup that Open and the click handlers rely on, and Start wires the
 * tween and radio-button callbacks. The full-screen art view, favorite toggling (a
 * request/response pair over NetworkManager) and closing are driven by click handlers.
 * AppBackButtonClick closes nested popups before the card view itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Only one instance is expected to be visible at a time; Instance tracks whichever one is
/// currently enabled.
/// </summary>
public class CardInfoPopup : MonoBehaviour
{
    /// <summary>
    /// Run at most once: OnClickCloseBtn clears it before invoking it when the close slide
    /// finishes.
    /// </summary>
    public System.Action OnCloseFunc { get; set; }
    /// <summary>
    /// Returns the card last passed to Open, so it is null until Open has succeeded once.
    /// </summary>
    public InvenCard CardInfo { get { return m_Card; } }

    /// <summary>
    /// Assigned in OnEnable and cleared in OnDisable, so it is non-null only while the popup is
    /// active.
    /// </summary>
    public static CardInfoPopup Instance { get; private set; }


    /// <summary>
    /// Besides showing the card, this object carries the TweenPosition used for slide-in/out and
    /// the TweenTransform used for the full-screen zoom.
    /// </summary>
    [SerializeField] public FullSizeCard   m_FullSizeCard = null;
    /// <summary>
    /// Backdrop of the full-screen art view; its reverse-finish handler in Start hides it and
    /// releases the back-button wait.
    /// </summary>
    [SerializeField] public TweenAlpha     m_FullScreenCardBackTw = null;
    [SerializeField] public UILabel        m_FullScreenCardBackILLUSTLabel = null;
    [SerializeField] public UILabel        m_FullScreenCardBackCVLabel = null;
    /// <summary>
    /// Together with the evolution button below, picks which art the full-screen view shows; the
    /// handlers are attached in Start.
    /// </summary>
    [SerializeField] public UICheckbox     m_FullScreenCardBackNormalRadioBtn = null;
    [SerializeField] public UICheckbox     m_FullScreenCardBackEvolutionRadioBtn = null;
    /// <summary>
    /// Faded from 0 to 1 on an animated Open and back to 0 on close.
    /// </summary>
    [SerializeField] public List<GameObject> m_AlphaPanelObjs = new List<GameObject>();
    [SerializeField] public UIButton       m_PlayVoiceBtn = null;
    [SerializeField] public UIButton       m_CloseBtn = null;

    [Header("- 레벨(우측상단)")]
    [SerializeField] public UILabel        m_CurLvLabel = null;
    [SerializeField] public UILabel        m_MaxLvLabel = null;
    [SerializeField] public UILabel        m_ReqExpLabel = null;
    [SerializeField] public UISlider       m_ExpProgressBar = null;

    [Header("- 기본 능력치")]
    [SerializeField] public LimitBreakInfoBehaviour m_LimitBreak = null;
    [SerializeField] public BasicStatDisplayBehaviour m_POWDisplayer = null;
    [SerializeField] public BasicStatDisplayBehaviour m_TECDisplayer = null;
    [SerializeField] public BasicStatDisplayBehaviour m_PHYDisplayer = null;
    [SerializeField] public BasicStatDisplayBehaviour m_SPDDisplayer = null;

    [Header("- 게임능력치")]
    [SerializeField] public UILabel        m_AttackLabel = null;
    [SerializeField] public UILabel        m_StealLabel = null;
    [SerializeField] public UILabel        m_PassLabel = null;
    [SerializeField] public UILabel        m_ActionSpeedLabel = null;
    [SerializeField] public UILabel        m_DefenceLabel = null;
    [SerializeField] public UILabel        m_HitPointLabel = null;
    [SerializeField] public UILabel        m_SwiftChanceLabel = null;
    [SerializeField] public UILabel        m_CounterChanceLabel = null;

    [Header("- 스탯 인포 버튼 이펙트")]
    [SerializeField] public UISpriteAnimationInstant   m_InfoBtnEff = null;
    [SerializeField] public GameObject     m_StatInfoPopupObj = null;

    [Header("- 포지션별 적성")]
    [SerializeField] public GameObject     m_PositionPointsObj = null;

    [Header("- 감독 고유기")]
    [SerializeField] public UILabel        m_AceEffNameLabel = null;
    [SerializeField] public UILabel        m_AceEffDescLabel = null;

    [Header("- 특기 업그레이드")]
    [SerializeField] public GameObject     m_NoticeSpecializePoint = null;
    [SerializeField] public UIButton       m_OpenSpecializePopupBtn = null;
    /// <summary>
    /// Filled by index from 0 in Open, one slot per entry, using the card's specialized skill and
    /// level at that index.
    /// </summary>
    [SerializeField] public List<SpecializeSlotBehaviour> m_SpecializeSlots = null;
    [SerializeField] public SpecializePopupBehaviour       m_SpecializePopup = null;

    [Header("- 성향 인포 버튼 이펙트")]
    [SerializeField] public UISpriteAnimationInstant       m_CharacterTypeInfoBtnEff = null;
    [SerializeField] public CharacterTypeInfoPopupBehaviour m_CharacterTypeInfoPopup = null;

    [Header("- 정령석 정보")]
    [SerializeField] public UISpriteAnimationInstant m_SpiritStoneInfoBtnEff = null;
    [SerializeField] public GameObject m_SpiritStoneInfoPopupObj = null;

    [Header("- 속성(즐겨찾기, 포지션, 성별)")]
    [SerializeField] public GameObject m_FavoriteBtnObj = null;
    [SerializeField] public GameObject m_TypePropertyObj = null;
    [SerializeField] public GameObject m_SexPropertyObj = null;
    [SerializeField] public GameObject m_TeamPropertyObj = null;

    [Header("- 하단 설명(일러스트, CV)")]
    [SerializeField] public UILabel        m_DescLabel = null;
    [SerializeField] public UILabel        m_ILLUSTLabel = null;
    [SerializeField] public UILabel        m_CVLabel = null;

    [Header("- 스킬 인포(액티브, 패시브)")]
    [SerializeField] public SkillInfoBehaviour m_ActiveSkillInfo = null;
    [SerializeField] public SkillInfoBehaviour m_PassiveSkillInfo = null;
    [SerializeField] public UILabel            m_ActiveSkillCoolTimeLabel = null;

    [Header("- 카드개체")]
    [SerializeField] public GameObject     m_PlayerCardInfoObj = null;
    [SerializeField] public GameObject     m_ManagerCardInfoObj = null;
    [SerializeField] public GameObject     m_DescObj = null;

    [Header("- 메시지박스")]
    [SerializeField] public MsgBoxYNBehaviour      m_MsgBoxNotice = null;
    [SerializeField] public MsgBoxYNBehaviour      m_MsgBoxYN = null;

#region 정령석
    /// <summary>
    /// Slot i shows the card's spirit stone i and element i + 1; the slot's position in this list
    /// is also the index passed back to OnClickSpiritStoneSlot.
    /// </summary>
    [SerializeField] public List<SpiritStoneSlotBehaviour> m_SpiritStoneSlotList = null;
    [SerializeField] public SpiritStonePopup m_SpiritStonePopup = null;
#endregion

    /// <summary>
    /// Local Y of the description block; Open picks this one for players and the one below for
    /// managers.
    /// </summary>
    private const float PlayerDescObjY = -300f;
    private const float ManagerDescObjY = -116f;

    // @prefab
    public GameObject PrefabSpeechBubble;
    /// <summary>
    /// Instantiated under this popup when the voice button is used while the ment sound option is
    /// off.
    /// </summary>
    public GameObject PrefabMentSoundPopup;


    /// <summary>
    /// Card currently shown; every handler and the stat calculation read it, so Open must run
    /// before them.
    /// </summary>
    private InvenCard                       m_Card = null;
    /// <summary>
    /// Cached normal/evolved IDs for the full-screen art switch; OnDisable clears it so the next
    /// showing derives it again.
    /// </summary>
    private CollectionCardInfo              m_CollectionCardInfo = null;

    /// <summary>
    /// Only replaced on an animated Open, so refresh calls with bDoOpenPerform false keep pointing
    /// at the list that opened the popup.
    /// </summary>
    private CardListUI m_CardListUI = null; // 선수 정보 팝업에서 현재 썸네일 업데이트
    private int m_PlayVoiceIdx = 0; // 순번 보이스 출력용

    private class CollectionCardInfo
    {
        /// <summary>
        /// Only state 2 enables the evolution art button.
        /// </summary>
        public byte state; // 0: 미획득, 1: 노멀 획득, 2: 각성획득
        public ColPlayerInfo info;
    }

    /// <summary>
    /// When true the voice button does nothing at all, not even the notice message box.
    /// </summary>
    private bool m_NullSound = false;
    /// <summary>
    /// Throttle for the voice button; cleared on click and set back one second later by
    /// PossiblePlaySoundDelay.
    /// </summary>
    private bool m_PossiblePlayMentSound = true;

    /// <summary>
    /// Keyed by horizontal position; the array is indexed by Position.positionW, with one entry for
    /// GK and three for the others.
    /// </summary>
    private readonly Dictionary<eChPosition, GameObject[]> m_PositionPointDic = new Dictionary<eChPosition, GameObject[]>();
    /// <summary>
    /// Bonus of the formation slot the card occupies, or null; releasing a pressed position point
    /// restores it.
    /// </summary>
    private Position DefaultPositionBonused { get; set; }
    /// <summary>
    /// Scratch unit reused on every Open: its data is set to the card and reinitialized before
    /// skills are applied, and SetGameStat reads its stats.
    /// </summary>
    private readonly Card m_CardForCalcGameStat = new Card();

    /// <summary>
    /// NGUI color tag prefixed to a stat label when a position bonus raises that stat.
    /// </summary>
    private static readonly string m_StatBuffColor = "[6BE4FE]";

    /// <summary>
    /// Built once in Awake; Open points PlayVoiceFuncList at the player or manager list based on
    /// the card's position.
    /// </summary>
    private List<Action<int>> m_PlayPlayerVoiceFuncList = new List<Action<int>>();
    private List<Action<int>> m_PlayManagerVoiceFuncList = new List<Action<int>>();
    /// <summary>
    /// Null when the popup was opened muted, which makes the voice button show a notice instead of
    /// playing.
    /// </summary>
    private List<Action<int>> PlayVoiceFuncList { get; set; }
    /// <summary>
    /// Setter wraps to 0 on a null list or any out-of-range value, so incrementing past the end
    /// cycles; with 10 player voices, index 9 plus one becomes 0.
    /// </summary>
    private int PlayVoiceIdx
    {
        get { return m_PlayVoiceIdx; }
        set
        {
            if (PlayVoiceFuncList == null || value < 0 || PlayVoiceFuncList.Count <= value)
            {
                m_PlayVoiceIdx = 0;
            }
            else
            {
                m_PlayVoiceIdx = value;
            }
        }
    }

    /// <summary>
    /// Player voices are added in the order battle 1-3, win 1-3, skill 1-2, lose 1-2 (10 entries);
    /// manager voices are idle 1-3, ready 1-3, action 1-3 (9 entries).
    /// </summary>
    private void Awake()
    {
        for (int i = 0; i < 3; i++)
        {
            // The copy gives each closure its own 1-based number; capturing the loop variable
            // directly would share one variable across all iterations.
            int idx = i + 1;
            m_PlayPlayerVoiceFuncList.Add(
                (id) =>
                {
                    CSoundManager.Instance.PlayCharBattleSound(id, idx, true, CardInfoSpeechBubble);
                }
            );
        }

        for (int i = 0; i < 3; i++)
        {
            int idx = i + 1;
            m_PlayPlayerVoiceFuncList.Add(
                (id) =>
                {
                    CSoundManager.Instance.PlayCharWinSound(id, idx, true, CardInfoSpeechBubble);
                }
            );
        }
        
        for (int i = 0; i < 2; i++)
        {
            int idx = i + 1;
            m_PlayPlayerVoiceFuncList.Add(
                (id) =>
                {
                    CSoundManager.Instance.PlayCharSkillSound(id, idx, true, CardInfoSpeechBubble);
                }
            );
        }

        for (int i = 0; i < 2; i++)
        {
            int idx = i + 1;
            m_PlayPlayerVoiceFuncList.Add(
                (id) =>
                {
                    CSoundManager.Instance.PlayCharLoseSound(id, idx, true, CardInfoSpeechBubble);
                }
            );
        }

        for (int i = 0; i < 3; i++)
        {
            int idx = i + 1;
            m_PlayManagerVoiceFuncList.Add(
                (id) =>
                {
                    CSoundManager.Instance.PlayCharIdleSound(id, idx, true, CardInfoSpeechBubble);
                }
            );
        }

        for (int i = 0; i < 3; i++)
        {
            int idx = i + 1;
            m_PlayManagerVoiceFuncList.Add(
                (id) =>
                {
                    CSoundManager.Instance.PlayCharReadySound(id, idx, true, CardInfoSpeechBubble);
                }
            );
        }

        for (int i = 0; i < 3; i++)
        {
            int idx = i + 1;
            m_PlayManagerVoiceFuncList.Add(
                (id) =>
                {
                    CSoundManager.Instance.PlayCharActionSound(id, idx, true, CardInfoSpeechBubble);
                }
            );
        }

        // Point objects are found by child name, the enum name plus an index such as "MF2"; a
        // missing child makes .gameObject throw here.
        foreach (eChPosition posH in new eChPosition[] {eChPosition.FW, eChPosition.MF, eChPosition.DF})
        {
            GameObject[] posWList = new GameObject[3];
            for (int i = 0; i < 3; ++i)
            {
                posWList[i] = m_PositionPointsObj.transform.Find(string.Format("{0}{1}", posH, i)).gameObject;
            }
            m_PositionPointDic.Add(posH, posWList);
        }

        // Goalkeeper has a single point named "GK0", so only positionW 0 is valid for GK.
        m_PositionPointDic.Add(eChPosition.GK, new GameObject[] { m_PositionPointsObj.transform.Find("GK0").gameObject });
    }

    // Use this for initialization
    private void Start()
    {
        // When the info button effect finishes it schedules Reset one second later, so the effect
        // repeats with a pause; the same pattern follows for the other two effects.
        m_InfoBtnEff.OnFinished = () =>
        {
            m_InfoBtnEff.Invoke("Reset", 1f);
        };
        m_InfoBtnEff.Reset();

        m_CharacterTypeInfoBtnEff.OnFinished = () =>
        {
            m_CharacterTypeInfoBtnEff.Invoke("Reset", 1f);
        };
        m_CharacterTypeInfoBtnEff.Reset();


        m_SpiritStoneInfoBtnEff.OnFinished = () =>
        {
            m_SpiritStoneInfoBtnEff.Invoke("Reset", 1f);
        };
        m_SpiritStoneInfoBtnEff.Reset();

        // After zooming back out (reverse play), z is forced to 0 so the card returns to its
        // resting depth.
        m_FullSizeCard.GetComponent<TweenTransform>().onFinished = (tween) =>
        {
            if (tween.amountPerDelta < 0f) // 역방향 재생일때
            {
                Vector3 localPos = tween.transform.localPosition;
                tween.transform.localPosition = new Vector3(localPos.x, localPos.y, 0f);
            }
        };

        // Only the reverse finish hides the backdrop and clears AppBackButtonManager.Waiting; the
        // forward finish leaves it shown.
        m_FullScreenCardBackTw.onFinished = (tween) =>
        {
            if (tween.amountPerDelta < 0f) // 역방향 재생일때
            {
                tween.gameObject.SetActive(false);
                AppBackButtonManager.Instance.Waiting = false;
            }
        };

        m_FullScreenCardBackNormalRadioBtn.onStateChange = OnActivateNormalMode;
        m_FullScreenCardBackEvolutionRadioBtn.onStateChange = OnActivateEvolutionMode;
    }

    /// <summary>
    /// Shows the normal art by loading the dummy card with the normal ID at the real card's level
    /// and every other value zero, so m_Card itself is left untouched; nothing happens until
    /// collection info exists.
    /// </summary>
    private void OnActivateNormalMode(bool isActive)
    {
        if (isActive && m_CollectionCardInfo != null)
        {
            m_DummyCard.SetData(m_CollectionCardInfo.info.Col_Player_N, CardInfo.Lv, 0, 0, 0, 0, 0, 0, 0);
            m_FullSizeCard.CardInfo = m_DummyCard;
            m_FullSizeCard.UpdateNewTextureDownLoad(m_FullScreenCardBackEvolutionRadioBtn.gameObject);
        }
    }

    /// <summary>
    /// Same as the normal handler but with the evolved ID.
    /// </summary>
    private void OnActivateEvolutionMode(bool isActive)
    {
        if (isActive && m_CollectionCardInfo != null)
        {
            m_DummyCard.SetData(m_CollectionCardInfo.info.Col_Player_E, CardInfo.Lv, 0, 0, 0, 0, 0, 0, 0);
            m_FullSizeCard.CardInfo = m_DummyCard;
            m_FullSizeCard.UpdateNewTextureDownLoad(m_FullScreenCardBackNormalRadioBtn.gameObject);
        }
    }

    /// <summary>
    /// Disables both the collider and the checkbox component so it cannot be clicked or toggled,
    /// and greys its label.
    /// </summary>
    private void SetEnableEvolutionRadioBtn(bool isEnable)
    {
        m_FullScreenCardBackEvolutionRadioBtn.collider.enabled = isEnable;
        m_FullScreenCardBackEvolutionRadioBtn.enabled = isEnable;
        m_FullScreenCardBackEvolutionRadioBtn.transform.Find("Label").GetComponent<UILabel>().color = isEnable ? Color.white : Color.gray;
    }

    /// <summary>
    /// Evolution is selectable only for state 2; the checked button follows whether the shown card
    /// is itself the evolved ID. Without collection info the normal art is forced.
    /// </summary>
    private void RefreshNormalEvolutionMode()
    {
        if (m_CollectionCardInfo != null)
        {
            SetEnableEvolutionRadioBtn(m_CollectionCardInfo.state == 2);
            if (CardInfo.ID == m_CollectionCardInfo.info.Col_Player_E)
                m_FullScreenCardBackEvolutionRadioBtn.isChecked = true;
            else
                m_FullScreenCardBackNormalRadioBtn.isChecked = true;
        }
        else
        {
            SetEnableEvolutionRadioBtn(false);
            m_FullScreenCardBackNormalRadioBtn.isChecked = true;
        }
    }

    private void OnEnable()
    {
        Instance = this;
        // Registering here pairs with RemoveObject in OnDisable, so back-button routing follows
        // the popup's visibility.
        AppBackButtonManager.Instance.AddObject(this);
    }

    private void OnDisable()
    {
        Instance = null;
        m_CollectionCardInfo = null;
        AppBackButtonManager.Instance.RemoveObject(this);
        // Drops the card-lock receiver in case a favorite request was still pending when the popup
        // closed.
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CARD_LOCK, this);
    }

    /// <summary>
    /// Used only for switching full-screen art, keeping m_Card unchanged.
    /// </summary>
    private readonly InvenCard m_DummyCard = new InvenCard();

    /// <summary>
    /// bDoOpenPerform false is the refresh path that skips the intro animation; bMute greys the
    /// speaker and disables voices; bNoticeIfMute false makes a muted button silent instead of
    /// showing a notice; bHideIllustCv replaces illustrator and CV text. A null card is ignored.
    /// </summary>
    public void Open(InvenCard card, bool isNew = false, bool bDoOpenPerform = true, CardListUI cardListUI = null, bool bMute = false, bool bHideIllustCv = false, bool bNoticeIfMute = true)
    {
        if (card == null) return;
        m_PossiblePlayMentSound = true;
        m_NullSound = false;
        // A card with no sound ID is always muted and silent, whatever the caller passed.
        if (card.CharInfo.Ch_Sound_ID == 0)
        {
            m_NullSound = true;
            bMute = true;
        }
        if (bMute == true && bNoticeIfMute == false)
        {
            m_NullSound = true;
        }

        // Refresh path while a list UI is known: the list item's remaining specialize points are
        // reprinted and m_CardListUI keeps its earlier value.
        if (bDoOpenPerform == false && m_CardListUI != null)
        {
            // 특기레벨에 영향 받은 스탯 재계산 - 특기 레벨업 팝업에서 레벨업 후 레벨 정보 변경 시에만 Refresh
            if (card.CardListRenderData.TargetContent != null)
            {
                card.CardListRenderData.TargetContent.PrintRemainSpecializePoint();
            }
        }
        else
        {
            m_CardListUI = cardListUI;
        }

        m_Card = card;
        // Voice index restarts at the first entry for every opened card.
        PlayVoiceFuncList = card.CharInfo.Ch_Position.IsManager() ? m_PlayManagerVoiceFuncList : m_PlayPlayerVoiceFuncList;
        PlayVoiceIdx = 0;

        m_PlayVoiceBtn.tweenTarget.GetComponent<UISprite>().spriteName = bMute ? "card_btn_speaker_dis" : "card_btn_speaker";

        // Cleared after the sprite is chosen, so a muted open keeps the disabled speaker sprite
        // and a null list.
        if (bMute)
        {
            PlayVoiceFuncList = null;
        }

        if (bDoOpenPerform)
        {
            // Each panel fades from 0 to 1 over 0.3 seconds.
            foreach (var item in m_AlphaPanelObjs)
            {
                var tween = TweenAlpha.Begin(item, 0.3f, 1f);
                tween.from = 0f;
                tween.alpha = 0f;
            }

            TweenPosition tp = m_FullSizeCard.GetComponent<TweenPosition>();
            tp.onFinished = null;
            // Position jumps to the tween start before playing forward, so the slide-in always
            // begins from the same place even if a previous close left it elsewhere.
            tp.position = tp.from;
            tp.Play(true);
            tp.Reset();

            m_FullSizeCard.IsNew = isNew;
        }

        // Activated before filling so OnEnable has already set Instance and back-button
        // registration when the labels are built.
        gameObject.SetActive(true);

        RefreshFavoriteBtnSpr();

        m_FullSizeCard.CardInfo = card;

        var isManager = card.CharInfo.Ch_Position.IsManager();
        m_PlayerCardInfoObj.SetActive(isManager == false);
        m_ManagerCardInfoObj.SetActive(isManager);

        m_CurLvLabel.text = string.Format(DBManager.Instance.GetText("ui_ch_level"), card.Lv);
        m_CurLvLabel.color = card.IsMaxLv ? Color.yellow : Color.white;
        m_MaxLvLabel.text = string.Format(DBManager.Instance.GetText("ui_ch_maxlevel"), card.CurMaxLv);
        // Remaining experience is ReqExp minus Exp, e.g. 500 - 320 = 180; at max level 0 is shown.
        m_ReqExpLabel.text = string.Format(DBManager.Instance.GetText("ui_ch_nextlevel"), card.IsMaxLv ? 0 : (card.ReqExp - card.Exp));
        m_ExpProgressBar.sliderValue = card.ExpRate;

        m_LimitBreak.SetLimitBreakCnt(card.LimitBreakCnt);
        
        // Player layout: base stats, computed game stats, position aptitude, specialize slots,
        // properties and spirit stones. Managers take the else branch with skill info only.
        if (isManager == false)
        {
            // POW, TEC, PHY, SPD
            m_POWDisplayer.Display(card.POW, card.POWPlusCnt, card, NumValCalculator.CalcPOW, Singleton<ManagementManager>.Instance.GetIncPowByManager());
            m_TECDisplayer.Display(card.TEC, card.TECPlusCnt, card, NumValCalculator.CalcTEC, Singleton<ManagementManager>.Instance.GetIncTecByManager());
            m_PHYDisplayer.Display(card.PHY, card.PHYPlusCnt, card, NumValCalculator.CalcPHY, Singleton<ManagementManager>.Instance.GetIncPhyByManager());
            m_SPDDisplayer.Display(card.SPD, card.SPDPlusCnt, card, NumValCalculator.CalcSPD, Singleton<ManagementManager>.Instance.GetIncSpdByManager());

            // 특기효과(게임능력치
            card.ResetPositionBonusInfo();
            // Stats are computed on the card first; the scratch unit then takes the card as data
            // and is reinitialized before passive effects are layered on.
            card.CalcGameStats();

            m_CardForCalcGameStat.data = card;
            m_CardForCalcGameStat.Init(typeof(Player));
            // Specialize skills start at index 1 and stop at the first missing one; ApplySkill
            // filters which ones change stats.
            for (int i = 1; i < card.CharInfo.Skill_IDs.Length; ++i)
            {
                Skill baseSkill = card.GetSpecializedSkill(i);
                if (baseSkill == null) break;
                int skLv = card.GetSpecializeLv(i);

                ApplySkill(baseSkill, skLv);
            }
            // Every skill of each equipped stone is applied at that stone's level; empty slots are
            // skipped.
            for (int i = 0; i < m_SpiritStoneSlotList.Count; ++i)
            {
                SpiritStone spiritStoneInfo = card.GetSpiritStone(i);
                if (spiritStoneInfo != null)
                {
                    int skLv = spiritStoneInfo.Lv;
                    foreach (int skillID in spiritStoneInfo.ItemInfo.It_Skill_ids)
                    {
                        ApplySkill(SingletonBehaviour<DBManager>.Instance.GetSkill(skillID), skLv);
                    }
                }
            }

            DefaultPositionBonused = null;

            // A position bonus applies only while the formation tab is open and the card has a
            // slot in the current formation; otherwise the bonus is null.
            if (FormationTap.Instance != null && FormationTap.Instance.gameObject.activeSelf)
            {
                eChPosition pos = eChPosition.NONE;
                int posIdx = -1;
                Singleton<TeamFormationManager>.Instance.CurTeamFormation.GetFormationPosIdx(card, out pos, out posIdx);
                if (pos != eChPosition.NONE && posIdx != -1)
                {
                    DefaultPositionBonused = card.CharInfo.GetPositionBonused(pos, posIdx);
                }
            }
            // Stored on the card so SetGameStat can color boosted stats.
            m_Card.SetPositionBonusInfo(DefaultPositionBonused);

            SetGameStat();


            // 포지션별 적성
            foreach (var item in m_PositionPointDic.Values)
            {
                // All points are hidden first so points from a previously shown card do not
                // remain.
                foreach (var each in item)
                {
                    each.SetActive(false);
                }
            }

            // Positions are read until the first NONE; the card's main position gets the main
            // sprite and color.
            foreach (var eachPos in card.CharInfo.Positions)
            {
                if (eachPos == eChExpertPosition.NONE) break;
                Position posInfo = SingletonBehaviour<DBManager>.Instance.GetPosition(eachPos);
                SetPosition(posInfo, m_PositionPointDic[posInfo.positionH][posInfo.positionW], eachPos == card.CharInfo.Ch_PositionM);
            }



            // 감독고유기
            Skill managerSkill = card.AceSkill;
            // Without an ace skill both labels are emptied.
            m_AceEffNameLabel.text = managerSkill != null ? DBManager.Instance.GetText(managerSkill.Sk_na_id_Symbol) : string.Empty;
            m_AceEffDescLabel.text = managerSkill != null ? managerSkill.GetDescStr(card.Lv, 1) : string.Empty;
            
            
            int idx = 0;
            foreach (var each in m_SpecializeSlots)
            {
                each.SetData(card.GetSpecializedSkill(idx), card.GetSpecializeLv(idx), card.Lv);
                ++idx;
            }

            // Only cards that have a handle and are still in the inventory can be specialized,
            // equipped with stones or favorited.
            bool invenCard = (card.Handle != 0 && Singleton<Inventory>.Instance.GetCard(card.Handle) != null);
            if (invenCard)
            {
                // The point count is written only when the notice is visible.
                m_NoticeSpecializePoint.SetActive(card.IsCanSpecializeMore);
                if (m_NoticeSpecializePoint.activeSelf)
                    m_NoticeSpecializePoint.GetComponentInChildren<UILabel>().text = card.CurRemainSpecializePoint.ToString();
                m_OpenSpecializePopupBtn.isEnabled = true;
            }
            else
            {
                m_NoticeSpecializePoint.SetActive(false);
                m_OpenSpecializePopupBtn.isEnabled = false;
            }

            // 포지션, 성별
            SetProperty(m_TypePropertyObj, Singleton<ResourceManager>.Instance.GetChTypeIconSprName(card.CharInfo.Ch_Type), Singleton<ResourceManager>.Instance.GetChTypeText(card.CharInfo.Ch_Type));
            SetProperty(m_SexPropertyObj, Singleton<ResourceManager>.Instance.GetChGenderIconSprName(card.CharInfo.Ch_Gender), Singleton<ResourceManager>.Instance.GetChGenderText(card.CharInfo.Ch_Gender));
            SetProperty(m_TeamPropertyObj, Singleton<ResourceManager>.Instance.GetChTeamEmblemSprName(card.CharInfo.Ch_Team_ID_Enum), Singleton<ResourceManager>.Instance.GetChTeamText(card.CharInfo.Ch_Team_ID_Enum));

            // 정령석
            this.RefreshSpiritStone(false);
            // Slots of cards not in the inventory lose their collider and have their equip button
            // hidden.
            foreach (var item in m_SpiritStoneSlotList)
            {
                item.collider.enabled = invenCard;
                if (invenCard == false &&  item.m_EquipBtnObj.activeSelf == true)
                {
                    item.m_EquipBtnObj.SetActive(false);
                }
            }
        }
        else
        {
            // 스킬(액티브)
            Skill activeSkillInfo = card.ActiveSkill;
            // Manager layout: the active skill at the card's main skill level.
            m_ActiveSkillInfo.SetSkill(activeSkillInfo, card.Lv, 1, card.MainSkLv);

            // 스킬- 쿨타임
            int cooltime = NumValCalculator.CalcSkillCoolTime(activeSkillInfo, 1);
            // Cooldown shown with an "@" prefix; 0 or less leaves the label empty.
            m_ActiveSkillCoolTimeLabel.text = cooltime > 0 ? string.Format("@{0}", UIUtil.ConvertToCoolTimeStr(cooltime)) : string.Empty;

            // 스킬(패시브)
            Skill passiveSkillInfo = DBManager.Instance.GetSkill(card.CharInfo.Skill_Talant_ID1);
            m_PassiveSkillInfo.SetSkill(passiveSkillInfo, card.Lv, card.ManagerPassiveSkLv);
        }

        // 설명
        m_DescLabel.text = DBManager.Instance.GetText(card.CharInfo.Ch_Story_Symbol);

        // 일러스트, CV
        if (Singleton<OptionManager>.Instance.Language == eLanguage.ko)
        {
            // Illustrator and CV credits are shown only for Korean; other languages hide the
            // back-side credit labels and empty the front ones.
            m_FullScreenCardBackILLUSTLabel.transform.parent.gameObject.SetActive(true);
            m_FullScreenCardBackCVLabel.transform.parent.gameObject.SetActive(true);

            // bHideIllustCv swaps the real credits for a hidden-info text on both labels.
            m_FullScreenCardBackILLUSTLabel.text = DBManager.Instance.GetText(bHideIllustCv ? new Symbol("ui_ch_title_info_hidden") : card.CharInfo.Ch_Illust_Symbol);
            m_FullScreenCardBackCVLabel.text = DBManager.Instance.GetText(bHideIllustCv ? new Symbol("ui_ch_title_info_hidden") : card.CharInfo.Ch_Cv_Symbol);

            m_ILLUSTLabel.text = string.Format(DBManager.Instance.GetText("ui_ch_illust"), m_FullScreenCardBackILLUSTLabel.text);
            m_CVLabel.text = string.Format(DBManager.Instance.GetText("ui_ch_cv"), m_FullScreenCardBackCVLabel.text);
        }
        else
        {
            m_FullScreenCardBackILLUSTLabel.transform.parent.gameObject.SetActive(false);
            m_FullScreenCardBackCVLabel.transform.parent.gameObject.SetActive(false);

            m_ILLUSTLabel.text = string.Empty;
            m_CVLabel.text = string.Empty;
        }

        // Player and manager layouts place the description block at different heights.
        m_DescObj.transform.localPosition = new Vector3(0f, isManager ? ManagerDescObjY : PlayerDescObjY, 0);

        // 닫기버튼 활성화
        m_CloseBtn.isEnabled = true;
    }

    /// <summary>
    /// Adds one passive effect to the scratch unit. Skills pass only if they are passive or item
    /// type, at level 1 or higher, with Sk_Target_Section 1 and Sk_condition1 2; anything else, or
    /// null, is ignored.
    /// </summary>
    private void ApplySkill(Skill skillInfo, int skLv)
    {
        if (skillInfo == null)
            return;
        if ((skillInfo.Sk_Type != eSkType.passive && skillInfo.Sk_Type != eSkType.item)
            || skLv < 1 || skillInfo.Sk_Target_Section != 1 || skillInfo.Sk_condition1 != 2)
            return;

        CardSkill skill = new CardSkill();
        skill.CreatePassiveSkill(m_CardForCalcGameStat, skillInfo, null);

        for (int j = 0; j < skill.SkillEffectList.Count; ++j)
        {
            // Each effect runs at skLv against the skill created on m_CardForCalcGameStat, whose
            // stats SetGameStat reads afterwards.
            skill.SkillEffectList[j].ExecuteSkillEffect(skill, j, skLv);
        }
    }

    private void RefreshFavoriteBtnSpr()
    {
        // The favorite button appears only for cards held in the inventory.
        if (m_Card != null && m_Card.Handle != 0 && Singleton<Inventory>.Instance.GetCard(m_Card.Handle) != null)
        {
            m_FavoriteBtnObj.SetActive(true);
            m_FavoriteBtnObj.GetComponentInChildren<UISprite>().spriteName = m_Card.Favorite != 0 ? "icon_like_on" : "icon_like_off";
        }
        else
        {
            m_FavoriteBtnObj.SetActive(false);
        }
    }
    private void OnClickFavoriteBtn()
    {
        // The receiver is registered just for this request and removed when the reply arrives or
        // the popup is disabled.
        SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CARD_LOCK, this);
        var msg = new CS_CardLock();
        msg.card_sid = CardInfo.Handle;
        // Sends the opposite of the current state: a card at 1 is unfavorited, any other value is
        // favorited.
        msg.iFavorite = CardInfo.Favorite == 1 ? false : true;
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);
    }
    private void OnRecv_SC_CardLock(SC_CardLock msg)
    {
        // Deregistered before checking the result, so a failed request also ends the listening.
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CARD_LOCK, this);

        if (msg.result != 0)
        {
            return;
        }

        // XOR flips the local value between 0 and 1 only after the server reports success.
        m_Card.Favorite ^= 1;
        RefreshFavoriteBtnSpr();

        // Keeps the list thumbnail's icon in step when the popup was opened from a card list.
        if (m_CardListUI != null && m_Card.CardListRenderData.TargetContent != null)
        {
            m_Card.CardListRenderData.TargetContent.RefreshFavoriteIcon();
        }

        if (CardManageMain.Instance != null)
        {
            CardManageMain.Instance.OnRefreshFavorite();
        }
    }
    /// <summary>
    /// Labels show the scratch unit's stats, tinted when the position bonus raises them. Chances
    /// are scaled by 1000 and truncated, so 0.0456 shows as 45.
    /// </summary>
    private void SetGameStat()
    {
        Position statBonusInfo = m_Card.PositionBonusInfo.GetSafeInstance();
        m_AttackLabel.text = string.Format("{0}{1}", statBonusInfo.ATK > 0f ? m_StatBuffColor : string.Empty, m_CardForCalcGameStat.ATK);
        m_StealLabel.text = string.Format("{0}{1}", statBonusInfo.STEAL > 0f ? m_StatBuffColor : string.Empty, m_CardForCalcGameStat.STEAL);
        m_PassLabel.text = string.Format("{0}{1}", statBonusInfo.PASS > 0f ? m_StatBuffColor : string.Empty, m_CardForCalcGameStat.PASS);
        m_ActionSpeedLabel.text = string.Format("{0}{1}", statBonusInfo.SPD > 0f ? m_StatBuffColor : string.Empty, m_CardForCalcGameStat.ActionSpeed);
        m_DefenceLabel.text = string.Format("{0}{1}", statBonusInfo.DEF > 0f ? m_StatBuffColor : string.Empty, m_CardForCalcGameStat.DEF);
        m_HitPointLabel.text = string.Format("{0}{1}", statBonusInfo.HP > 0f ? m_StatBuffColor : string.Empty, (int)m_CardForCalcGameStat.MaxHP);
        m_SwiftChanceLabel.text = string.Format("{0}{1}", statBonusInfo.SWIFT > 0f ? m_StatBuffColor : string.Empty, (int)(m_CardForCalcGameStat.CriticalChance * 1000));
        m_CounterChanceLabel.text = string.Format("{0}{1}", statBonusInfo.COUNTER > 0f ? m_StatBuffColor : string.Empty, (int)(m_CardForCalcGameStat.CounterChance * 1000));

        CheckflickerGameStat(m_AttackLabel, statBonusInfo.ATK);
        CheckflickerGameStat(m_StealLabel, statBonusInfo.STEAL);
        CheckflickerGameStat(m_PassLabel, statBonusInfo.PASS);
        CheckflickerGameStat(m_ActionSpeedLabel, statBonusInfo.SPD);
        CheckflickerGameStat(m_DefenceLabel, statBonusInfo.DEF);
        CheckflickerGameStat(m_HitPointLabel, statBonusInfo.HP);
        CheckflickerGameStat(m_SwiftChanceLabel, statBonusInfo.SWIFT);
        CheckflickerGameStat(m_CounterChanceLabel, statBonusInfo.COUNTER);
    }

    /// <summary>
    /// Boosted stats flicker by restarting their alpha tween; others are held at full alpha with
    /// the tween off.
    /// </summary>
    private void CheckflickerGameStat(UILabel statLabel, float bonus)
    {
        TweenAlpha tween = statLabel.GetComponent<TweenAlpha>();
        if (bonus > 0f)
        {
            tween.Play(true);
            tween.Reset();
        }
        else
        {
            tween.alpha = 1f;
            tween.enabled = false;
        }
    }

    private void SetPosition(Position posInfo, GameObject targetObj, bool isMainPos)
    {
        if (posInfo == null)
            return;

        targetObj.SetActive(true);
        targetObj.GetComponentInChildren<UISprite>().spriteName = isMainPos ? "CV_soccerBoard_point_main" : "CV_soccerBoard_point_sub";
       
        UILabel label = targetObj.GetComponentInChildren<UILabel>();
        label.color = isMainPos ? new Color32(0xfe, 0x63, 0x00, 255) : new Color32(0xd7, 0xba, 0x46, 255);
        // The enum name written here is parsed back by OnPressPositionPoint, so the two must stay
        // consistent.
        label.text = posInfo.position.ToString();
    }

    private void SetProperty(GameObject targetObj, string sprName, string txt)
    {
        // Relies on children named IconSprite and TextLabel under each property object.
        targetObj.transform.FindChild("IconSprite").GetComponent<UISprite>().spriteName = sprName;
        targetObj.transform.FindChild("TextLabel").GetComponent<UILabel>().text = txt;
    }

    /// <summary>
    /// Returns false, doing nothing, while the zoom tween is running; otherwise starts the close
    /// and returns true. AppBackButtonClick uses the result.
    /// </summary>
    private bool OnClickCloseBtn()
    {
        TweenTransform tt = m_FullSizeCard.GetComponent<TweenTransform>();
        if (tt.enabled)
        {
            return false;
        }

        m_CloseBtn.isEnabled = false;

        foreach (var item in m_AlphaPanelObjs)
        {
            var tween = TweenAlpha.Begin(item, 0.3f, 0f);
        }


        TweenPosition tp = m_FullSizeCard.GetComponent<TweenPosition>();
        // The popup is deactivated when the slide-out ends; OnCloseFunc is cleared before calling
        // so a callback that sets a new one keeps it.
        tp.onFinished = (tw) =>
        {
            gameObject.SetActive(false);
            if (OnCloseFunc != null)
            {
                Action tempFunc = OnCloseFunc;
                OnCloseFunc = null;
                tempFunc();
            }
        };
        tp.Play(false);
        

        m_FullSizeCard.Close();
        return true;
    }

    /// <summary>
    /// Toggles the full-screen art view. Collection info is built locally for an evolved card;
    /// otherwise it is requested from the server and filled in by OnRecvCollectionInfo.
    /// </summary>
    private void OnClickFullSizeCard()
    {
        m_FullSizeCard.GetComponent<TweenTransform>().Toggle();
        m_FullScreenCardBackTw.gameObject.SetActive(true);
        m_FullScreenCardBackTw.Toggle();

        if (m_CollectionCardInfo == null)
        {
            if (CardInfo.CharInfo.IsEvolutioned)
            {
                m_CollectionCardInfo = new CollectionCardInfo();
                m_CollectionCardInfo.state = 2;
                m_CollectionCardInfo.info.Col_Player_N = CardInfo.CharInfo.Ch_Number;
                m_CollectionCardInfo.info.Col_Player_E = CardInfo.ID;
            }
            else
            {
                // 각성 정보 요청
                var m = new CS_CollectionList();
                SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(m);
            }
        }

        // Full art is downloaded only when the backdrop tween is at its start.
        if (m_FullScreenCardBackTw.tweenFactor <= 0f)
        {
            m_FullSizeCard.StartTextureDownLoad(m_FullScreenCardBackEvolutionRadioBtn.gameObject);
        }

        RefreshNormalEvolutionMode();
    }

    /// <summary>
    /// Called when the collection list arrives; it stores the state and IDs and enables evolution
    /// art only for state 2.
    /// </summary>
    public void OnRecvCollectionInfo()
    {
        m_CollectionCardInfo = new CollectionCardInfo();
        m_CollectionCardInfo.state = Singleton<CollectionManager>.Instance.GetCollectionState(CardInfo.CharInfo, out m_CollectionCardInfo.info);

        SetEnableEvolutionRadioBtn(m_CollectionCardInfo.state == 2);
    }

    /// <summary>
    /// While pressed, stats are previewed with the bonus of the touched position; release restores
    /// the default bonus.
    /// </summary>
    private void OnPressPositionPoint(GameObject obj)
    {
        eChExpertPosition chPos = (eChExpertPosition)Enum.Parse(typeof(eChExpertPosition), obj.GetComponentInChildren<UILabel>().text);
        m_Card.SetPositionBonusInfo(SingletonBehaviour<DBManager>.Instance.GetPosition(chPos));
        SetGameStat();
    }

    private void OnReleasePositionPoint(GameObject obj)
    {
        m_Card.SetPositionBonusInfo(DefaultPositionBonused);
        SetGameStat();
    }

    private void OnClickOpenSpecializePopupBtn()
    {
        m_SpecializePopup.Open(m_Card);
    }

    /// <summary>
    /// Checks run in order: silent mode returns, a muted list shows a notice, the one-second
    /// throttle returns, then the voice plays.
    /// </summary>
    private void OnClickPlayVoiceBtn()
    {
        if (m_NullSound)
        {
            return;
        }

        if (PlayVoiceFuncList == null)
        {
            m_MsgBoxNotice.Open(null, "ui_collection_none_card_title", "ui_collection_none_card");
            return;
        }

        if (m_PossiblePlayMentSound == false)
        {
            return;
        }

        // The option popup is a reminder only; the voice call below still runs.
        if (Singleton<OptionManager>.Instance.SndMentOn == false && Singleton<OptionManager>.Instance.IsDontShowMentSoundPopupLastSee == false)
        {
            GameObject popup = Instantiate(PrefabMentSoundPopup) as GameObject;
            popup.transform.parent = transform;
            popup.transform.localScale = Vector3.one;
            popup.transform.localPosition = Vector3.back * 100;
        }
        m_PossiblePlayMentSound = false;
        StartCoroutine(PossiblePlaySoundDelay());

        // Uses the full-size card's ID, which is the dummy card's ID after switching art, so
        // voices follow the art shown.
        PlayVoiceFuncList[PlayVoiceIdx](m_FullSizeCard.CardInfo.ID);
        PlayVoiceIdx++;
    }

    /// <summary>
    /// Unity stops coroutines when the object is deactivated; Open resets the flag, so a close
    /// during the delay does not lock the button.
    /// </summary>
    IEnumerator PossiblePlaySoundDelay()
    {
        yield return new WaitForSeconds(1f);
        m_PossiblePlayMentSound = true;
    }

    private void OnClickStatInfoBtn()
    {
        m_StatInfoPopupObj.SetActive(true);
    }

    private void OnClickStatInfoPopup()
    {
        m_StatInfoPopupObj.SetActive(false);
    }

    private void OnClickCharacterTypeInfoBtn()
    {
        m_CharacterTypeInfoPopup.Open(CardInfo.CharInfo.Ch_Type);
    }

    private void OnClickSpiritStoneInfoBtn()
    {
        m_SpiritStoneInfoPopupObj.SetActive(true);
    }

    private void OnClickSpiritStoneInfoPopup()
    {
        m_SpiritStoneInfoPopupObj.SetActive(false);
    }

    public void OnClickSpiritStoneSlot(byte slotIdx)
    {
        // slotIdx indexes m_SpiritStoneSlotList directly and must be within its range.
        m_SpiritStonePopup.Open(m_SpiritStoneSlotList[slotIdx]);
    }

    // 슬롯 추가를 위한 원활한 작업을 위해 Refresh 함수 작성
    public void RefreshSpiritStone(bool bUpdateSpiritStonePopup = true)
    {
        eChElement card_slot = eChElement.nothing;
        for (int i = 0; i < m_SpiritStoneSlotList.Count; ++i)
        {
            // Slot i takes element i + 1, so element 0 never fills a slot; with 3 elements, slot 0
            // gets element 1, slot 1 element 2, slot 2 nothing.
            card_slot = CardInfo.CharInfo.Ch_Elements.Count > (i + 1) ? CardInfo.CharInfo.Ch_Elements[i + 1] : eChElement.nothing;
            m_SpiritStoneSlotList[i].SetData(card_slot, CardInfo.GetSpiritStone(i), (byte)i);
        }

        // An open stone popup is reopened with its own caller so it shows the refreshed slot.
        if (bUpdateSpiritStonePopup && m_SpiritStonePopup.gameObject.activeSelf)
        {
            m_SpiritStonePopup.Open(m_SpiritStonePopup.Caller);
        }
    }

    /// <summary>
    /// Hides the stone popup too so it is not left open on the next showing.
    /// </summary>
    public void Close()
    {
        m_SpiritStonePopup.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }
    
    /// <summary>
    /// One back press closes the innermost open layer: stone popup, type info, stat info, stone
    /// info, full-screen view, then the popup itself.
    /// </summary>
    public void AppBackButtonClick()
    {
        if (m_SpiritStonePopup.gameObject.activeSelf)
        {
            m_SpiritStonePopup.OnAppBackButtonClick();
            AppBackButtonManager.Instance.Waiting = false;
        }
        else if (m_CharacterTypeInfoPopup.gameObject.activeSelf)
        {
            m_CharacterTypeInfoPopup.Close();
            AppBackButtonManager.Instance.Waiting = false;
        }
        else if (m_StatInfoPopupObj.activeSelf)
        {
            OnClickStatInfoPopup();
            AppBackButtonManager.Instance.Waiting = false;
        }
        else if (m_SpiritStoneInfoPopupObj.activeSelf)
        {
            OnClickSpiritStoneInfoPopup();
            AppBackButtonManager.Instance.Waiting = false;
        }
        else if (m_FullScreenCardBackTw.gameObject.activeSelf)
        {
            // Waiting is not cleared here; the backdrop tween's reverse-finish handler does it
            // when the zoom-out ends.
            OnClickFullSizeCard();
        }
        else if (OnClickCloseBtn() == false)
        {
            // The close was refused because the zoom tween is running, so the back button is
            // released immediately.
            AppBackButtonManager.Instance.Waiting = false;
        }
    }

    /// <summary>
    /// Skipped when speech bubbles are off or no subtitle exists; a missing key is detected by
    /// GetText returning the key itself, e.g. "subtitles_X" back unchanged.
    /// </summary>
    public void CreateCardInfoSpeechBubble(string strSpeech)
    {
        if (Singleton<OptionManager>.Instance.SpeechBubble == false)
            return;

        strSpeech = "subtitles_" + strSpeech;
        if (DBManager.Instance.GetText(strSpeech).Equals(strSpeech))
            return;

        var popup = Instantiate(PrefabSpeechBubble) as GameObject;
        popup.transform.parent = m_FullSizeCard.transform;
        popup.transform.localPosition = Vector3.back;
        popup.transform.localRotation = Quaternion.identity;
        popup.transform.localScale = Vector3.one;

        popup.GetComponent<CCardInfoSpeechBubble>().SetSpeechBubble(DBManager.Instance.GetText(strSpeech));
    }

    /// <summary>
    /// Adapter passed to the sound manager calls in Awake.
    /// </summary>
    void CardInfoSpeechBubble(string SoundName)
    {
        CreateCardInfoSpeechBubble(SoundName);
    }
}
