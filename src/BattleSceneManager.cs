/*
 * Drives the battle scene: it keeps the battle state machine, picks the background music and
 * starts the tutorial, and moves a "camera" by tweening the background and card panels. Awake
 * builds the state-name table that ChangeBattleState relies on, so Start can enter STATE_INIT. The
 * zoom methods share four tweens. Each call retargets those tweens from their current transforms,
 * using arrays indexed by the user player's current position. The shared tweens let a new zoom cut
 * off one still running. ReStartATB is a finish step that resumes card ATB after a short delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleSceneManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null before this object wakes and
    /// after it is destroyed.
    /// </summary>
    static BattleSceneManager s_Instance = null;
    public static BattleSceneManager Instance
    {
        get
        {
            return s_Instance;
        }
    }

    #region Public Variables

    public Dictionary<eSTATE_BATTLESCENE, string> m_dicFSM;
    /// <summary>
    /// Static, so every instance shares it. Each Awake replaces it with a machine bound to that
    /// instance's gameObject.
    /// </summary>
    public static CStateMachine<BattleState> m_BattleStateMachine;
    /// <summary>
    /// Recorded only after the machine has switched, so it reflects the last state requested
    /// through ChangeBattleState.
    /// </summary>
    public eSTATE_BATTLESCENE m_CurrentBattleState;

    public TweenPosition m_BackGroundTwPos;
    public TweenScale    m_BackGroundTwScale;

    public TweenPosition m_CardPanelTwPos;
    public TweenScale    m_CardPanelTwScale;

    public bool          ShowGoalSWF;

    // 줌상/하단에 따른 배경 줌 수치.
    public float[]       arZoomInScale;
    /// <summary>
    /// Each zoom array holds three entries indexed by (int)UserPlayer.m_CurrentPosition. A position
    /// index outside 0–2 throws IndexOutOfRangeException in every zoom method.
    /// </summary>
    public float[]       arZoomOutScale;
    public float[]       arZoomInPosY;
    public float[]       arZoomOutPosY;

    public GameObject    PrefabSpeechBubble;
    #endregion

    #region Private Variables

    /// <summary>
    /// Card panels are 1.0 when zoomed in and 0.7 when zoomed out. The panel Z is held at -10 in
    /// every zoom.
    /// </summary>
    const float     c_fCardZoomInScale  = 1.0f;
    const float     c_fCardZoomOutScale = 0.7f;
    const float     c_fCardPanelDepthZ  = -10f;

    /// <summary>
    /// Seconds that ReStartATBCoroutine waits before the cards' ATB resumes.
    /// </summary>
    const float     c_fReStartATBDelay  = 0.3f;

    const float     c_fCardZoomTime     = 0.5f;     // 롱패스이동이랑 카드 줌인 시간이 달라 롱패스 시간 별도 선언.
    const float     c_fLongPassTime     = 0.7f;
    #endregion

    /// <summary>
    /// Unity runs Awake before Start, so the state table exists before Start requests STATE_INIT.
    /// </summary>
    void Awake()
    {
        s_Instance = this;
        m_BattleStateMachine = new CStateMachine<BattleState>(gameObject);
        SetStateMachine();

        // Example: at position index 0 a zoom-in moves the background to scale 1.8 at Y -215, and
        // a zoom-out moves it to scale 1.2 at Y -140. At index 1 the Y is 0 either way.
        arZoomInScale = new float[] { 1.8f, 1.6f, 0.85f };
        arZoomOutScale = new float[] { 1.2f, 1.1f, 0.6f };

        arZoomInPosY = new float[] { -215f, 0f, 250f };
        arZoomOutPosY = new float[] { -140f, 0f, 175f };    // +35 이펙트 때문에 밀림. EffectManager.MovePositionZoomOut() 참조.

        ShowGoalSWF = false;
    }

    void OnDestroy()
    {
        s_Instance = null;
    }

    void Start()
    {
        ChangeBattleState(eSTATE_BATTLESCENE.STATE_INIT);
        
        // Copies home level, experience and gold into the Effect fields, so they start equal to
        // the stored asset values for this battle.
        PlayerAssetManager.Instance.EffectHomeLv = PlayerAssetManager.Instance.AssetInfo.HomeLv;
        PlayerAssetManager.Instance.EffectHomeExp = PlayerAssetManager.Instance.AssetInfo.HomeExp;
        PlayerAssetManager.Instance.EffectGold = PlayerAssetManager.Instance.AssetInfo.Gold;
        
        // 브금 넣기
        if (Singleton<BattleInfo>.Instance.BattleMatch is CMatch || Singleton<BattleInfo>.Instance.BattleMatch is RMatch)
        {
            CSoundManager.Instance.PlayBattleColosseumBGM();
        }
        else
        {
            CSoundManager.Instance.PlayBattleBGM();
        }
		
        if (TutorialManager.CreateInstance)
        {
            TutorialManager.Instance.Initialize();
            TutorialManager.Instance.SetNextStep();
        }
    }

    /// <summary>
    /// Maps each scene state to the state name passed to the machine. A state missing from this
    /// table makes ChangeBattleState throw KeyNotFoundException. Add reports a duplicate key by
    /// throwing ArgumentException.
    /// </summary>
    void SetStateMachine()
    {
        m_dicFSM = new Dictionary<eSTATE_BATTLESCENE, string>();
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_INIT, "BattleState_Init");
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_INTRO, "BattleState_Intro");
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_START, "BattleState_Start");
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_WAIT, "BattleState_Wait");
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_FIGHT, "BattleState_Fight");
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_TURNSTART, "BattleState_TurnStart");
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_TURNEND, "BattleState_TurnEnd");
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_LINEMOVE, "BattleState_LineMove");
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_LINEMOVEEND, "BattleState_LineMoveEnd");
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_SHOOT, "BattleState_Shoot");
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_GOAL, "BattleState_Goal");
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_GOALEND, "BattleState_GoalEnd");
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_GOALFAIL, "BattleState_GoalFail");
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_STAGEEND, "BattleState_StageEnd");
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_LONGPASSMOVE, "BattleState_LongPassMove");
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_LONGPASSMOVEEND, "BattleState_LongPassMoveEnd");
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_TIMEOVER, "BattleState_TimeOver");
    }

    public void ChangeBattleState(eSTATE_BATTLESCENE State)
    {
        m_BattleStateMachine.ChangeState(m_dicFSM[State]);
        m_CurrentBattleState = State;
    }

    public void SetZoomInBackGroundPosAndScale()
    {
    }

    /// <summary>
    /// Centres the view on the ball owner by moving the background and panels to the negative of
    /// the card's local X. Example: a card at X 200 gives a target X of -200. Only the background
    /// position tween gets EndZoomMove, so the callback runs once, when that tween ends. Each tween
    /// starts from its current transform, then Reset rewinds it to play the new from/to over 0.5 s.
    /// </summary>
    public void BallOwnCardZoomIn(BattleCard BallOwnCard, UITweener.OnFinished EndZoomMove)
    {
        // Back Ground
        m_BackGroundTwPos.from = m_BackGroundTwPos.transform.localPosition;
        m_BackGroundTwPos.to = new Vector3(-BallOwnCard.transform.localPosition.x, arZoomInPosY[(int)Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition], 0);
        m_BackGroundTwPos.enabled = true;
        m_BackGroundTwPos.Reset();
        m_BackGroundTwPos.duration = c_fCardZoomTime;
        m_BackGroundTwPos.onFinished = EndZoomMove;

        float fScale = arZoomInScale[(int)Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition];
        m_BackGroundTwScale.from = m_BackGroundTwScale.transform.localScale;
        m_BackGroundTwScale.to = new Vector3(fScale, fScale, 1f);
        m_BackGroundTwScale.enabled = true;
        m_BackGroundTwScale.Reset();
        m_BackGroundTwScale.duration = c_fCardZoomTime;

        // Card Panels
        m_CardPanelTwPos.from = m_CardPanelTwPos.transform.localPosition;
        m_CardPanelTwPos.to = new Vector3(-BallOwnCard.transform.localPosition.x, 0f, c_fCardPanelDepthZ);
        m_CardPanelTwPos.enabled = true;
        m_CardPanelTwPos.Reset();
        m_CardPanelTwPos.duration = c_fCardZoomTime;

        m_CardPanelTwScale.from = m_CardPanelTwScale.transform.localScale;
        m_CardPanelTwScale.to = new Vector3(c_fCardZoomInScale, c_fCardZoomInScale, 1f);
        m_CardPanelTwScale.enabled = true;
        m_CardPanelTwScale.Reset();
        m_CardPanelTwScale.duration = c_fCardZoomTime;
        BattlePanelManager.Instance.EnableZoomEffect(true);
    }

    /// <summary>
    /// Follows the same steps as BallOwnCardZoomIn, but it takes a bare position and runs over 0.7
    /// s for the long pass. It leaves the zoom effect as it is.
    /// </summary>
    public void LongPassReceiveCardPositionZoomIn(Vector3 BallOwnCardPos, UITweener.OnFinished EndZoomMove)
    {
        // Back Ground
        m_BackGroundTwPos.from = m_BackGroundTwPos.transform.localPosition;
        m_BackGroundTwPos.to = new Vector3(-BallOwnCardPos.x, arZoomInPosY[(int)Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition], 0);
        m_BackGroundTwPos.enabled = true;
        m_BackGroundTwPos.Reset();
        m_BackGroundTwPos.duration = c_fLongPassTime;
        m_BackGroundTwPos.onFinished = EndZoomMove;

        float fScale = arZoomInScale[(int)Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition];
        m_BackGroundTwScale.from = m_BackGroundTwScale.transform.localScale;
        m_BackGroundTwScale.to = new Vector3(fScale, fScale, 1f);
        m_BackGroundTwScale.enabled = true;
        m_BackGroundTwScale.Reset();
        m_BackGroundTwScale.duration = c_fLongPassTime;

        // Card Panels
        m_CardPanelTwPos.from = m_CardPanelTwPos.transform.localPosition;
        m_CardPanelTwPos.to = new Vector3(-BallOwnCardPos.x, 0f, c_fCardPanelDepthZ);
        m_CardPanelTwPos.enabled = true;
        m_CardPanelTwPos.Reset();
        m_CardPanelTwPos.duration = c_fLongPassTime;

        m_CardPanelTwScale.from = m_CardPanelTwScale.transform.localScale;
        m_CardPanelTwScale.to = new Vector3(c_fCardZoomInScale, c_fCardZoomInScale, 1f);
        m_CardPanelTwScale.enabled = true;
        m_CardPanelTwScale.Reset();
        m_CardPanelTwScale.duration = c_fLongPassTime;
    }

    /// <summary>
    /// Returns the background to X 0 with the zoom-out Y and scale for the current position. It
    /// shrinks the panels to 0.7 and keeps them at depth -10. No duration is set here, so each
    /// tween keeps the duration from its last zoom. EndZoomOut fires when the background position
    /// tween ends.
    /// </summary>
    public void NormalZoomOut(UITweener.OnFinished EndZoomOut)
    {
        // Back Ground.
        m_BackGroundTwPos.from = m_BackGroundTwPos.transform.localPosition;
        m_BackGroundTwPos.to = new Vector3(0f, arZoomOutPosY[(int)Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition], 0f);
        m_BackGroundTwPos.enabled = true;
        m_BackGroundTwPos.Reset();
        m_BackGroundTwPos.onFinished = EndZoomOut;

        float fScale = arZoomOutScale[(int)Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition];
        m_BackGroundTwScale.from = m_BackGroundTwScale.transform.localScale;
        m_BackGroundTwScale.to = new Vector3(fScale, fScale, 1f);
        m_BackGroundTwScale.enabled = true;
        m_BackGroundTwScale.Reset();

        // Card Panels
        m_CardPanelTwPos.from = m_CardPanelTwPos.transform.localPosition;
        m_CardPanelTwPos.to = Vector3.zero + (Vector3.forward * c_fCardPanelDepthZ);
        m_CardPanelTwPos.enabled = true;
        m_CardPanelTwPos.Reset();

        m_CardPanelTwScale.from = m_CardPanelTwScale.transform.localScale;
        m_CardPanelTwScale.to = new Vector3(c_fCardZoomOutScale, c_fCardZoomOutScale, 1f);
        m_CardPanelTwScale.enabled = true;
        m_CardPanelTwScale.Reset();
        BattlePanelManager.Instance.EnableZoomEffect(true);
    }

    /// <summary>
    /// Snaps both scales at once without tweens. It always uses the middle zoom-in scale (1.6),
    /// whatever the player's position.
    /// </summary>
    public void CenterZoomIn()
    {
        float fScale = arZoomInScale[1];
        m_BackGroundTwScale.transform.localScale = new Vector3(fScale, fScale, 1f);
        m_CardPanelTwScale.transform.localScale = new Vector3(c_fCardZoomInScale, c_fCardZoomInScale, 1f);
    }

    /// <summary>
    /// Picks the X for the view to centre on and moves the line-push card before the background and
    /// panels are tweened.
    /// </summary>
    public void LineMove(UITweener.OnFinished EndLineMove)
    {
        GameObject LineMoveTarget = CardPanelManager.Instance.m_LinePushCard.gameObject;
        float fMoveTargetPosX = LineMoveTarget.transform.localPosition.x;
        bool bLinePushOriginalPosMove = false;

        // 첫 플레이어와 타겟지정 카드 위치가 다른 경우.. 원래 위치로 이동.
        BattleCard FirstSelectCard = BattlePlayManager.Instance.AttackCard;
        BattleCard TargetCard = BattlePlayManager.Instance.TargetCard;
        // The repositioning branch runs only when the attacking card is the line-push card and it
        // sits in a different detail position from the target. The card then tweens to the X from
        // GetLinePushMovePosX over 0.5 s, after a 0.5 s delay, and the view centres on that X.
        if( FirstSelectCard != null && TargetCard != null && 
            FirstSelectCard.m_CardInfo == CardPanelManager.Instance.m_LinePushCard.m_CardInfo &&
            FirstSelectCard.m_eDetailPos != TargetCard.m_eDetailPos )
        {
            fMoveTargetPosX = CardPanelManager.Instance.GetLinePushMovePosX(CardPanelManager.Instance.m_LinePushCard);
            Vector3 vtTargetPos = new Vector3(fMoveTargetPosX, LineMoveTarget.transform.localPosition.y, LineMoveTarget.transform.localPosition.z);
            TweenPosition twNewLinePushPos = TweenPosition.Begin(LineMoveTarget, 0.5f, vtTargetPos);
            twNewLinePushPos.delay = 0.5f;
            bLinePushOriginalPosMove = true;
            Debug.Log("No Same Detail Pos Move~~~~~~~~~~~~~~~~~~~~");
        }

        if( !bLinePushOriginalPosMove)
        {
            // Otherwise the card keeps its X and is nudged 10 units along Y over 0.1 s. The nudge
            // is +10 for the user's card and -10 for the opponent's. The view centres on the
            // card's current X.
            float fChangeZ = (CardPanelManager.Instance.m_LinePushCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer) ? 10f : -10f;
            Vector3 vtTargetPos = LineMoveTarget.transform.localPosition + (Vector3.up * fChangeZ);
            TweenPosition twNewLinePushPos = TweenPosition.Begin(LineMoveTarget, 0.1f, vtTargetPos);
            twNewLinePushPos.delay = 0f;
        }

        // Back Ground
        m_BackGroundTwPos.from = m_BackGroundTwPos.transform.localPosition;
        m_BackGroundTwPos.to = new Vector3(-fMoveTargetPosX, arZoomInPosY[(int)Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition], 0);
        m_BackGroundTwPos.enabled = true;
        m_BackGroundTwPos.Reset();
        // EndLineMove hangs on the background position tween. No durations are set here, so every
        // tween reuses its last duration.
        m_BackGroundTwPos.onFinished = EndLineMove;

        float fScale = arZoomInScale[(int)Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition];
        m_BackGroundTwScale.from = m_BackGroundTwScale.transform.localScale;
        m_BackGroundTwScale.to = new Vector3(fScale, fScale, 1f);
        m_BackGroundTwScale.enabled = true;
        m_BackGroundTwScale.Reset();

        // Card Panels
        m_CardPanelTwPos.from = m_CardPanelTwPos.transform.localPosition;
        m_CardPanelTwPos.to = new Vector3(-fMoveTargetPosX, 0f, c_fCardPanelDepthZ);
        m_CardPanelTwPos.enabled = true;
        m_CardPanelTwPos.Reset();

        m_CardPanelTwScale.from = m_CardPanelTwScale.transform.localScale;
        m_CardPanelTwScale.to = new Vector3(c_fCardZoomInScale, c_fCardZoomInScale, 1f);
        m_CardPanelTwScale.enabled = true;
        m_CardPanelTwScale.Reset();
    }

    /// <summary>
    /// The tweener argument is not read. The zoom effect is turned off at once, and the ATB restart
    /// waits in a coroutine.
    /// </summary>
    public void ReStartATB(UITweener tween)
    {
        BattlePanelManager.Instance.EnableZoomEffect(false);

        StartCoroutine(ReStartATBCoroutine());
    }

    /// <summary>
    /// After the 0.3 s delay it restarts all card ATB, resumes the round tick and sets the SWF
    /// state to normal. The coroutine runs on this component, so it stops if the object is
    /// destroyed first.
    /// </summary>
    IEnumerator ReStartATBCoroutine()
    {
        yield return new WaitForSeconds(c_fReStartATBDelay);
        CardPanelManager.Instance.SetStartAllCardATB();
        BattlePlayManager.Instance.SetRoundTick(true);
        SWFPanelManager.Instance.ChangeSWFState(eBATTLESWFSTATE.SWF_NORMAL);
    }
    /// <summary>
    /// Nothing is created when the speech bubble option is off. The key is prefixed, so "goal"
    /// becomes "subtitles_goal". If the lookup returns that same key unchanged, the text is treated
    /// as absent and no bubble is made.
    /// </summary>
    public void CreateSpeechBubble(Transform Parent, float fPosX, float fPosY, bool bUserPlayer, string strSpeech)
    {
        if (!Singleton<OptionManager>.Instance.SpeechBubble)
        {
            return;
        }

        strSpeech = string.Format("subtitles_{0}", strSpeech);
        if (DBManager.Instance.GetText(strSpeech).Equals(strSpeech))
        {
            return;
        }

        GameObject SpeechBubble = GameObject.Instantiate(PrefabSpeechBubble) as GameObject;
        SpeechBubble.transform.parent = Parent;
        // Places the bubble at the given X and Y under the parent and one unit toward the camera
        // on Z. Its scale is reset to one so the parent's scale applies to it directly.
        SpeechBubble.transform.localPosition = Vector3.back * 1f + Vector3.right * fPosX + Vector3.up * fPosY;
        SpeechBubble.transform.localScale = Vector3.one;
        SpeechBubble.GetComponent<CBattleSpeechBubble>().SetSpeechBubble(bUserPlayer, DBManager.Instance.GetText(strSpeech));
    }
}
