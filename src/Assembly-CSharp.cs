/*
 * Runs the end-of-match result popup and the state components that play the battle cutscenes for a
 * turn, fight, shot, goal and long pass. BattleResultPopup caches the MVP and each side's high
 * point card in Awake and fills the labels at once. Start then runs a coroutine that times the MVP
 * effects from the lengths of their tweens. Sliding the popup with SetPopupMove counts the totals
 * up when the slide ends. The shot state picks what happens after a shot: a goal switches to the
 * Goal state and hands it the reward, while a miss gives the ball to a defending card and restarts
 * ATB. The Fight, Goal and LongPass states hand control onward through tween or SWF end callbacks
 * rather than through return values.
 */
using pumpkin.events;
using UnityEngine;
using System;
using System.Collections;

public class BattleResultPopup : MonoBehaviour
{
    /// <summary>
    /// Used as the first wait in ProcEffectReslut, before the MVP tween timings are counted.
    /// </summary>
    private const float c_fDelayTime = 0.2f; // 사라지는 타임

    private Transform m_transform;
    /// <summary>
    /// The match MVP card, cached in Awake; its character thumbnail fills the Flash effect in
    /// ShowMVPEffect.
    /// </summary>
    private Card m_MVPCard;
    /// <summary>
    /// MVP point taken from the MVP user's game content in Awake and printed on the moving MVP
    /// object.
    /// </summary>
    private int m_nMVPPoint;

    /// <summary>
    /// Each side's high point card, filled by SetMVPInfo and passed to SetLabelData, which shows
    /// its thumbnail and name for that row.
    /// </summary>
    private Card m_UserHighPointCard;
    private Card m_RivalHighPointCard;

    /// <summary>
    /// Compared by reference with the user player in ShowMVPRingUI to choose which row gets the MVP
    /// badge.
    /// </summary>
    private User m_MVPUser;

    //==========================================================================

    private void OnEnable() // back버튼 설정
    {
        // Registers while active so the back button manager can reach AppBackButtonClick;
        // OnDisable unregisters, which also happens when CloseBtnClick deactivates the object.
        AppBackButtonManager.Instance.AddObject(this);
    }
    private void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    private void Awake()
    {
        // Caches the transform because every Find below starts from it.
        m_transform = transform;
        // Order matters: SetMVPInfo must fill the high point card fields before ShowResult passes
        // them to SetLabelData. Awake also runs before Start, so the MVP fields are ready when the
        // effect coroutine reads them.
        SetStaticText();
        SetMVPInfo();
        ShowSymbolResult();
        ShowResult();
    }

    public void SetPopupMove(bool bMove)
    {
        // Both the popup body and the button tween in the same direction, but only the popup tween
        // reports its end. When it finishes, EndMovePopup starts the total point count-up.
        TweenPosition twSetMovePopup = m_transform.Find("MovePopup").GetComponent<TweenPosition>();
        twSetMovePopup.Play(bMove);
        // Assigning the callback after Play is enough, because the tween only finishes on a later
        // frame.
        twSetMovePopup.onFinished = EndMovePopup;

        TweenPosition twSetMoveBtn = m_transform.Find("MoveBtn").GetComponent<TweenPosition>();
        twSetMoveBtn.Play(bMove);
    }

    // ===========================================

    /// <summary>
    /// 고정으로 사용하는 텍스트들을 설정한다.
    /// </summary>
    private void SetStaticText()
    {
        // 팝업.
        Transform ParentPopup = m_transform.Find("MovePopup").Find("LabelCategory");

        // 정적 텍스트 설정.
        UILabel Label = ParentPopup.Find("TimeBonus").GetComponent<UILabel>();
        // Header labels come from DBManager text keys; the per-player values are filled separately
        // by SetLabelData.
        Label.text = DBManager.Instance.GetText("ui_result_time");

        Label = ParentPopup.Find("MVPBonus").GetComponent<UILabel>();
        Label.text = DBManager.Instance.GetText("ui_result_mvp");

        Label = ParentPopup.Find("Stage").GetComponent<UILabel>();
        // The Stage header is blanked rather than looked up.
        Label.text = string.Empty;

        Label = ParentPopup.Find("TotalPoint").GetComponent<UILabel>();
        Label.text = DBManager.Instance.GetText("ui_result_point");
    }

    /// <summary>
    /// 매치 MVP 인포 세팅.
    /// </summary>
    private void SetMVPInfo()
    {
        // Reads both players from the BattleInfo singleton, so the battle must already be set up
        // when the popup is created.
        User UserPlayer = Singleton<BattleInfo>.Instance.UserPlayer;
        User RivalPlayer = Singleton<BattleInfo>.Instance.RivalPlayer;

        m_UserHighPointCard = UserPlayer.GetHighPointCard();
        m_RivalHighPointCard = RivalPlayer.GetHighPointCard();

        // The MVP card and user are decided by BattlePlayManager; this popup only reads them.
        m_MVPCard = BattlePlayManager.Instance.MVPCard;
        m_MVPUser = BattlePlayManager.Instance.MVPUser;

        CBattleGameContent BattleContent = BattlePlayManager.Instance.GetGameContent(m_MVPUser);
        // Only the MVP user's MVPPoint is cached here. The per-row MVP bonus labels read each
        // player's own content instead.
        m_nMVPPoint = BattleContent.MVPPoint;
    }

    private void Start()
    {
        // Starts the timed effect sequence; ShowMVPEffect inside it needs the card and point
        // cached in Awake.
        StartCoroutine(ProcEffectReslut());
    }

    /// <summary>
    /// Win/Lose 심볼스프라이트를 보여준다.
    /// </summary>
    private void ShowSymbolResult()
    {// 심볼.
        // Of the three result symbols, exactly one is active in each branch. The background has
        // only Win and Lose variants, so a draw reuses the Lose background.
        Transform SymbolResult = m_transform.Find("MovePopup").Find("SymbolResult");

        // 배경 심볼.
        Transform SymbolBG = m_transform.Find("MovePopup").Find("SymbolBG");

        // 승리
        if (BattlePlayManager.Instance.StageResult == eSTAGERESULT.WIN)
        {
            SymbolResult.Find("Win").gameObject.SetActive(true);
            SymbolResult.Find("Draw").gameObject.SetActive(false);
            SymbolResult.Find("Lose").gameObject.SetActive(false);

            SymbolBG.Find("Win").gameObject.SetActive(true);
            SymbolBG.Find("Lose").gameObject.SetActive(false);

            // Only win and lose play a sound; a draw is silent.
            CSoundManager.Instance.PlaySound("snd_match_win");
        }

        // 무승부.
        else if (BattlePlayManager.Instance.StageResult == eSTAGERESULT.DRAW)
        {
            SymbolResult.Find("Win").gameObject.SetActive(false);
            SymbolResult.Find("Draw").gameObject.SetActive(true);
            SymbolResult.Find("Lose").gameObject.SetActive(false);

            SymbolBG.Find("Win").gameObject.SetActive(false);
            SymbolBG.Find("Lose").gameObject.SetActive(true);
        }

        // 패배.
        else
        {
            SymbolResult.Find("Win").gameObject.SetActive(false);
            SymbolResult.Find("Draw").gameObject.SetActive(false);
            SymbolResult.Find("Lose").gameObject.SetActive(true);

            SymbolBG.Find("Win").gameObject.SetActive(false);
            SymbolBG.Find("Lose").gameObject.SetActive(true);

            CSoundManager.Instance.PlaySound("snd_match_lose");
        }
    }

    private void ShowResult()
    {// 라벨 데이터.
        // Fills the Player row and the Rival row with the same routine, each with its own high
        // point card.
        User UserPlayer = Singleton<BattleInfo>.Instance.UserPlayer;
        User RivalPlayer = Singleton<BattleInfo>.Instance.RivalPlayer;

        Transform LabelData = m_transform.Find("MovePopup").Find("LabelData");

        // 본인 
        SetLabelData(LabelData.Find("Player"), UserPlayer, m_UserHighPointCard);

        // 상대.
        SetLabelData(LabelData.Find("Rival"), RivalPlayer, m_RivalHighPointCard);
    }

    /// <summary>
    /// 데이터 라벨 데이터
    /// </summary>
    /// <param name="Parent">라벨 부모 </param>
    /// <param name="player">플레이어 </param>
    /// <param name="TeamMVPCard">카드 </param>
    private void SetLabelData(Transform Parent, User player, Card TeamMVPCard)
    {
        // Each row reads that player's battle content for its time bonus, score and MVP bonus. The
        // card passed in supplies the thumbnail and name.
        CBattleGameContent BattleContent = BattlePlayManager.Instance.GetGameContent(player);

        UISprite Image = Parent.Find("AceCard").GetComponent<UISprite>();
        ResourceManager.Instance.SetCharThumbnailImgSpr(Image, TeamMVPCard.data.CharInfo);

        UILabel Label = Parent.Find("TimeBonus").GetComponent<UILabel>();
        Label.text = BattleContent.TimePoint.ToString();

        Label = Parent.Find("Name").GetComponent<UILabel>();
        Label.text = DBManager.Instance.GetText(TeamMVPCard.data.CharInfo.Ch_Name_ID_Symbol);

        Label = Parent.Find("Score").GetComponent<UILabel>();
        Label.text = BattleContent.Score.ToString();

        Label = Parent.Find("TotalPoint").GetComponent<UILabel>();
        // The total starts at "0" because EndMovePopup later counts it up from 0 once the popup
        // slide finishes.
        Label.text = "0";

        Label = Parent.Find("MVPBonus").GetComponent<UILabel>();
        Label.text = BattleContent.MVPPoint.ToString();
    }

    /// <summary>
    /// Sequence: the win effect and MVP effect start at once, then the coroutine waits
    /// c_fDelayTime. The Flash is shown after the first tween's delay plus duration and hidden
    /// after the second's. The MVP badge appears after the third tween's duration, without its
    /// delay. For example, tweens of (0.1+0.5), (0+0.3) and (delay, 0.4) give the badge at
    /// 0.2+0.6+0.3+0.4 = 1.5 s.
    /// </summary>
    private IEnumerator ProcEffectReslut()
    {
        ShowWinEffect();
        ShowMVPEffect();

        yield return new WaitForSeconds(c_fDelayTime);

        // 데이터.
        Transform ParentData = m_transform.Find("MovePopup").Find("LabelData");
        CBattleGameContent UserBattleContent = BattlePlayManager.Instance.GetGameContent(ePLAYER.PLAYER_USER);
        CBattleGameContent RivalBattleContent = BattlePlayManager.Instance.GetGameContent(ePLAYER.PLAYER_RIVAL);

        // MVP.
        Transform ParentEffect = m_transform.Find("Effect").Find("MVPEffect").Find("MoveObject").Find("MVP");
        // Reads TwPosList indices 0, 1 and 2 in turn, so the MVP object's CListTweenPosition needs
        // at least three entries.
        TweenPosition FirstTwPos = ParentEffect.GetComponent<CListTweenPosition>().TwPosList[0].GetComponent<TweenPosition>();

        // The waits add up step by step, so each tween's timing is measured from the end of the
        // previous wait, not from the coroutine start.
        float fShowTime = FirstTwPos.delay + FirstTwPos.duration;

        yield return new WaitForSeconds(fShowTime);

        ShowMVPRingEffect();

        TweenPosition SecondTwPos = ParentEffect.GetComponent<CListTweenPosition>().TwPosList[1].GetComponent<TweenPosition>();

        float fHideTime = SecondTwPos.delay + SecondTwPos.duration;

        yield return new WaitForSeconds(fHideTime);

        HideMVPRingEffect();

        TweenPosition ThirdTwPos = ParentEffect.GetComponent<CListTweenPosition>().TwPosList[2].GetComponent<TweenPosition>();

        float fShowMVPRingTime = ThirdTwPos.duration;

        yield return new WaitForSeconds(fShowMVPRingTime);

        ShowMVPRingUI();
    }

    /// <summary>
    /// 승리 이펙트
    /// </summary>
    private void ShowWinEffect()
    {
        // 최상위 
        Transform ParentEffect = m_transform.Find("Effect");

        // 승리 이펙트.
        Transform Effect = ParentEffect.Find("WinEffect");

        // 승리시.
        if (BattlePlayManager.Instance.StageResult == eSTAGERESULT.WIN)
        {
            // The win effect is shown only for WIN; draws and losses both fall into the hide
            // branch.
            Effect.gameObject.SetActive(true);
        }

        // 패배시.
        else
        {// 승리 이펙트 숨김.
            Effect.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// MVP이펙트
    /// </summary>
    private void ShowMVPEffect()
    {
        Transform Effect = m_transform.Find("Effect").Find("MVPEffect");
        // Activates the moving MVP object and sets its point, but keeps the Flash hidden until
        // ShowMVPRingEffect. The Flash thumbnail is still loaded now so it is ready when shown.
        Effect.gameObject.SetActive(true);

        // 이동하는 MVP Object.
        Effect.Find("MoveObject").gameObject.SetActive(true);
        Effect.Find("MoveObject").Find("Point").GetComponent<UILabel>().text = m_nMVPPoint.ToString();

        // Flash Buff Effect.
        Effect.Find("Flash").gameObject.SetActive(false);
        UISprite Image = Effect.Find("Flash").Find("CardTexture").GetComponent<UISprite>();
        ResourceManager.Instance.SetCharThumbnailImgSpr(Image, m_MVPCard.data.CharInfo);
    }

    private void ShowMVPRingEffect()
    {
        Transform Effect = m_transform.Find("Effect").Find("MVPEffect");
        // The Flash is switched on and off by ShowMVPRingEffect and HideMVPRingEffect, paced by
        // the coroutine waits.
        Effect.Find("Flash").gameObject.SetActive(true);
    }

    private void HideMVPRingEffect()
    {
        Transform Effect = m_transform.Find("Effect").Find("MVPEffect");
        Effect.Find("Flash").gameObject.SetActive(false);
    }

    private void ShowMVPRingUI()
    {// 데이터.
        Transform LabelData = m_transform.Find("MovePopup").Find("LabelData");

        Transform TLabel, MVP;
        // Any MVP user other than the user player goes to the else branch and is shown as the
        // rival. In both branches the other row's badge is turned off.
        if (m_MVPUser == Singleton<BattleInfo>.Instance.UserPlayer)
        {
            CBattleGameContent UserBattleContent = BattlePlayManager.Instance.GetGameContent(ePLAYER.PLAYER_USER);

            TLabel = LabelData.Find("Player");
            MVP = TLabel.Find("MVP");
            MVP.gameObject.SetActive(true);

            UILabel Label = MVP.Find("MVPPoint").GetComponent<UILabel>();
            // The badge point is read again from game content rather than from the cached
            // m_nMVPPoint.
            Label.text = UserBattleContent.MVPPoint.ToString();

            TLabel = LabelData.Find("Rival");
            MVP = TLabel.Find("MVP");
            MVP.gameObject.SetActive(false);
        }
        else
        {
            CBattleGameContent RivalBattleContent = BattlePlayManager.Instance.GetGameContent(ePLAYER.PLAYER_RIVAL);

            TLabel = LabelData.Find("Rival");
            MVP = TLabel.Find("MVP");
            MVP.gameObject.SetActive(true);

            UILabel Label = MVP.Find("MVPPoint").GetComponent<UILabel>();
            Label.text = RivalBattleContent.MVPPoint.ToString();

            TLabel = LabelData.Find("Player");
            MVP = TLabel.Find("MVP");
            MVP.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 집계 MOVE 종료 후 각 플레이어의 획득 점수를 더해준 후 결과 값을 보여 준다.
    /// </summary>
    private void EndMovePopup(UITweener Tween)
    {
        // Called as the popup tween's onFinished. It adds a CGraduallyIncreaseNum to each row's
        // TotalPoint label and starts it from 0 toward that player's match total from
        // BattlePlayManager.
        CBattleGameContent UserBattleContent = BattlePlayManager.Instance.GetGameContent(ePLAYER.PLAYER_USER);
        CBattleGameContent RivalBattleContent = BattlePlayManager.Instance.GetGameContent(ePLAYER.PLAYER_RIVAL);

        Transform ParnetData = m_transform.Find("MovePopup").Find("LabelData");

        UILabel Label = ParnetData.Find("Player").Find("TotalPoint").GetComponent<UILabel>();
        // The component is added by type name and cast, so a name that does not resolve gives no
        // component.
        CGraduallyIncreaseNum GraduallyIncreaseNumber = (CGraduallyIncreaseNum)Label.gameObject.AddComponent("CGraduallyIncreaseNum");
        GraduallyIncreaseNumber.SetIncreaseNumber(0, BattlePlayManager.Instance.GetMatchTotalPoint(UserBattleContent), 0.8f, 0.3f);

        Label = ParnetData.Find("Rival").Find("TotalPoint").GetComponent<UILabel>();
        GraduallyIncreaseNumber = (CGraduallyIncreaseNum)Label.gameObject.AddComponent("CGraduallyIncreaseNum");
        GraduallyIncreaseNumber.SetIncreaseNumber(0, BattlePlayManager.Instance.GetMatchTotalPoint(RivalBattleContent), 0.8f, 0.3f);
    }

    /// <summary>
    /// 닫기 버튼.
    /// </summary>
    private void CloseBtnClick()
    {
        // Deactivating first raises OnDisable and removes this popup from the back button manager.
        // Destroy is deferred by Unity to the end of the frame, so the remaining lines still run.
        this.gameObject.SetActive(false);
        PopupPanelManager.Instance.ShowClearPopup();

        Destroy(this.gameObject);
        // Clears the manager's reference to this popup, since the object is being destroyed.
        PopupPanelManager.Instance.TransformResult = null;

        // Hides the battle panels along with the popup, after the clear popup has been asked to
        // show.
        BackBarPanelManager.Instance.gameObject.SetActive(false);
        BackGroundPanelManager.Instance.gameObject.SetActive(false);
        BattlePanelManager.Instance.gameObject.SetActive(false);
        CardPanelManager.Instance.gameObject.SetActive(false);
        CommandPanelManager.Instance.gameObject.SetActive(false);
    }

    /// <summary>
    /// Back button and close button share one close path.
    /// </summary>
    public void AppBackButtonClick() // back버튼 설정
    {
        CloseBtnClick();
    }
}
public class BattleSWFState : MonoBehaviour
{
    protected float m_fLocalTime = 0f;
}

public class BattleSWFState_AttackEffect : BattleSWFState
{
}

public class BattleSWFState_BattleTurnWin : BattleSWFState
{
    private void Start()
    {
    }

    private void EndSWFBattleTurnWin(CEvent e)
    {
    }
}

public class BattleSWFState_Fight : BattleSWFState
{
    /// <summary>
    /// Set through SetActionAndTargetLeader. Both must be assigned before Start runs, because Start
    /// uses them right away.
    /// </summary>
    private BattleCard m_ActionCard;
    private BattleCard m_TargetLeaderCard;
    /* 설명 : 각각의 경우를 체크하기 위해 넘겨주는 액션. */
    private Action m_ActionEndFight;

    /// <summary>
    /// Fight flow: a prepare move, then a clash move, then impact effects and critical logs, then
    /// both cards move back. The action card's return then finishes the fight, with an optional
    /// line push pass first. Only the action card's callbacks drive this; the target callbacks just
    /// flash and return.
    /// </summary>
    private void Start()
    {
        /* 설명 : 어택 카드는 타켓 방향으로 이동 시키고, 타켓 카드는 그대로 두줌 */
        CardPanelManager.Instance.SetPrepareFightMoveCard(m_ActionCard, EndPrepareFightMove);
        // Targets are moved through their owner and CardPanelManager's target list, with no
        // callback, so the action card alone signals when the prepare step ends.
        CardPanelManager.Instance.SetPrepareFightMoveCard(m_TargetLeaderCard.m_Owner, CardPanelManager.Instance.m_TargetObjectList, null);
        CSoundManager.Instance.PlaySound("snd_match_breakthrough");
    }

    private void EndPrepareFightMove(UITweener tween)
    {
        // Both clash moves are given the action card's local x as it stands when its prepare move
        // ended, so the targets move relative to the same point.
        CardPanelManager.Instance.SetFightMoveCard(m_ActionCard, m_ActionCard.transform.localPosition.x, EndActionFightCardMove);
        CardPanelManager.Instance.SetFightMoveCard(m_TargetLeaderCard.m_Owner, CardPanelManager.Instance.m_TargetObjectList, m_ActionCard.transform.localPosition.x, EndTargetFightCardMove);
    }

    private void EndActionFightCardMove(UITweener tween)
    {
        // 카드 서로 간 충돌 시 카메라 흔들림 영역 재설정.
        BackBarPanelManager.Instance.GetComponent<CCameraShake>().enabled = true;
        // Shake is enabled before being triggered, because the component may be disabled between
        // fights.
        BackBarPanelManager.Instance.GetComponent<CCameraShake>().Shake(false);

        // 타격감 이펙트 출력.
        BattlePanelManager.Instance.ShowFightEffect();

        // 백 그라운드 카메라 흔들림 활성화.
        BackGroundPanelManager.Instance.EnableCameraShake();

        // 대미지 중복 처리를 방지하하기 위해 내 타겟 List를 업데이트 시킴
        CardPanelManager.Instance.UpdateTargetListByDamage(Singleton<BattleInfo>.Instance.UserPlayer);
        CardPanelManager.Instance.UpdateTargetListByDamage(Singleton<BattleInfo>.Instance.RivalPlayer);

        /* 설명 : 크리티컬 로그 생성 */
        if (CardPanelManager.Instance.m_BattleActionCard.m_CardInfo.Critical == true)
        {
            // The action card's critical is logged on its own. Among the targets, at most one
            // critical log is written, for the first critical target. Targets [B plain, C
            // critical, D critical] give one log for C's owner.
            BattleLogManager.Instance.CreateLog(CardPanelManager.Instance.m_BattleActionCard.m_Owner, eBATTLELOG.LOG_Critical, 0, 0, 0);
        }

        bool isCriticalOnceMore = false;
        for (int i = 0; i < CardPanelManager.Instance.m_TargetObjectList.Count; i++)
        {
            BattleCard tTargetCard = CardPanelManager.Instance.m_TargetObjectList[i].GetComponent<BattleCard>();

            if (false == isCriticalOnceMore &&
                true == tTargetCard.m_CardInfo.Critical)
            {
                isCriticalOnceMore = true;
                BattleLogManager.Instance.CreateLog(tTargetCard.m_Owner, eBATTLELOG.LOG_Critical, 0, 0, 0);
            }
        }

        // The tween's own object is the card that just finished moving, which is the action card
        // here.
        BattleCard ActionCard = tween.GetComponent<BattleCard>();
        ActionCard.SetFightWhiteFlash();

        // The coroutine only starts the back move and yields one frame. Continuation comes from
        // the tween callback EndBackMoveActionCard, not from the coroutine ending.
        StartCoroutine(BackMoveToPreparePos(ActionCard, EndBackMoveActionCard));
    }

    private void EndTargetFightCardMove(UITweener tween)
    {
        BattleCard TargetCard = tween.GetComponent<BattleCard>();
        TargetCard.SetFightWhiteFlash();

        StartCoroutine(BackMoveToPreparePos(TargetCard, EndBackMoveTargetCard));
    }

    /// <summary>
    /// 돌아가는 카드 이동
    /// </summary>
    /// <param name="BackMoveCard">이동할 카드</param>
    /// <param name="EndBackMove">설정 끝내기</param>
    /// <returns></returns>
    private IEnumerator BackMoveToPreparePos(BattleCard BackMoveCard, UITweener.OnFinished EndBackMove)
    {
        // Starts the return to the prepare position; EndBackMove is handed to the tween as its
        // finish callback.
        CardPanelManager.Instance.SetBackMoveToPrepareFightPos(BackMoveCard, EndBackMove);
        yield return null;
    }
    private void EndBackMoveActionCard(UITweener tween)
    {
        // With a pending line push pass, the ball moves first and the cards are restored in
        // EndActionSetBackToOrigianAllCards. Otherwise they are restored at once.
        if (m_ActionCard.PassAfterLineAction == true)
        {
            StartCoroutine(LinePushCardPass(m_ActionCard, EndActionSetBackToOrigianAllCards));
        }
        else
        {
            SetBackToOrigianAllCards();
        }
    }

    private void EndBackMoveTargetCard(UITweener tween)
    {
    }

    private void SetBackToOrigianAllCards()
    {
        // Returns the action card, applies each target's normal attack result, pulls out cards
        // back, then zooms out with ReStartATB as the zoom-out callback so ATB resumes after the
        // camera settles.
        m_ActionCard.BackToOrigin();

        for (int i = 0; i < CardPanelManager.Instance.m_TargetObjectList.Count; i++)
        {
            CardPanelManager.Instance.UpdateTargetByNormalAttack(CardPanelManager.Instance.m_TargetObjectList[i]);
        }

        CardPanelManager.Instance.MoveOutCardsBackToOrigin();
        BattleSceneManager.Instance.NormalZoomOut(BattleSceneManager.Instance.ReStartATB);
    }

    /// <summary>
    /// 실제 전투가 일어나는 카드.
    /// </summary>
    public void SetActionAndTargetLeader(BattleCard ActionCard, BattleCard TargetLeaderCard)
    {
        // Must be called before this component's Start, which reads both fields.
        m_ActionCard = ActionCard;
        m_TargetLeaderCard = TargetLeaderCard;
    }

    /// <summary>
    /// 행동이 종료 되었을때 불리어질 액션
    /// </summary>
    public void SetActionEndFight(Action ActionEndFight)
    {
        m_ActionEndFight = ActionEndFight;
    }

    private IEnumerator LinePushCardPass(BattleCard FightActionCard, Action EndActionLinePushCardPass)
    {
        // Short pause before the pass. The flag is then cleared, so a later back move of this card
        // does not trigger another pass.
        yield return new WaitForSeconds(0.1f);

        FightActionCard.PassAfterLineAction = false;
        BattleCard ReceiveCard = CardPanelManager.Instance.GetBallPassLinePushCardAfterActionCard(FightActionCard);
        // The receiver is parked on BattlePlayManager until the ball move ends.
        // EndActionSetBackToOrigianAllCards then makes it the ball owner and clears it.
        BattlePlayManager.Instance.PassReceiveCard = ReceiveCard;
        CardPanelManager.Instance.SetBallMove(FightActionCard, ReceiveCard, FightActionCard.EndBallMoveCardToCardByPass, EndActionLinePushCardPass);
    }

    private void EndActionSetBackToOrigianAllCards()
    {
        BattlePlayManager.Instance.SetBallOwner(BattlePlayManager.Instance.PassReceiveCard);
        BattlePlayManager.Instance.PassReceiveCard = null;
        SetBackToOrigianAllCards();
    }
}

public class BattleSWFState_Goal : BattleSWFState
{
    /// <summary>
    /// Reward data for the goal animation, set by SetGoal from the shot state and read in Start.
    /// </summary>
    private int m_GoalRewardRarity = 0;
    private byte m_GoalRewardType = 0;
    private int m_GoalRewardId = 0;

    private void Start()
    {
        // Plays the goal SWF with the stored reward. The shot state calls SetGoal right after
        // switching to this state, so the values are in place before Unity runs this Start.
        SWFPanelManager.Instance.PlaySWFGoal(m_GoalRewardRarity, m_GoalRewardType, m_GoalRewardId, EndGoalSWF);
        BattleSceneManager.Instance.ShowGoalSWF = true;
    }

    /// <summary>
    /// 보여질 제품을 받아 저장한다.
    /// </summary>
    public void SetGoal(int rarity, byte GoalRewardType, int GoalRewardId)
    {
        m_GoalRewardRarity = rarity;
        m_GoalRewardType = GoalRewardType;
        m_GoalRewardId = GoalRewardId;
    }

    /// <summary>
    /// SWF 끝났을 시
    /// </summary>
    public void EndGoalSWF(CEvent e)
    {
        // Order on end: stop the SWF, put the SWF panel back to its normal state, then advance the
        // battle scene to GOALEND.
        SWFPanelManager.Instance.StopSWFGoal();
        SWFPanelManager.Instance.ChangeSWFState(eBATTLESWFSTATE.SWF_NORMAL);
        BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_GOALEND);
    }
}

public class BattleSWFState_LongPass : BattleSWFState
{
    private void Awake() // awake시 연출 재생
    {
        // Plays on Awake, not Start, for the side of the current ball owner. The end callback
        // undoes it in the same order as the goal state.
        SWFPanelManager.Instance.PlayMCLongPass(BattlePlayManager.Instance.BallOwnCard.m_Owner, EndMCLongPass);
    }

    private void EndMCLongPass(CEvent e)
    {
        SWFPanelManager.Instance.StopMCLongPass();
        SWFPanelManager.Instance.ChangeSWFState(eBATTLESWFSTATE.SWF_NORMAL);
        BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_LONGPASSMOVEEND);
    }

}

public class BattleSWFState_Normal : BattleSWFState
{
}

public class BattleSWFState_Shoot : BattleSWFState
{
    private BattleCard m_ShootCard;
    /// <summary>
    /// Where the shooting card stood before the shot; handed to SetShootBallMove together with the
    /// card.
    /// </summary>
    Vector3 m_ShootCardBeforePos;

    public void SetShootState(BattleCard ShootCard, Vector3 BeforePos)
    {
        m_ShootCard = ShootCard;
        m_ShootCardBeforePos = BeforePos;
    }

    private void Start()
    {
        // The success or failure path is chosen here by AttackSuccess, and only by its callback.
        // Both paths play the base shoot sound, and a success adds a second one.
        if (BattlePlayManager.Instance.AttackSuccess == true)
        {
            BattlePanelManager.Instance.SetShootBallMove(m_ShootCard, m_ShootCardBeforePos, EndShootBallMoveSuccess);
            
            CSoundManager.Instance.PlaySound("snd_match_shoot");
            CSoundManager.Instance.PlaySound("snd_match_shoot2");
        }
        else
        {
            BattlePanelManager.Instance.SetShootBallMove(m_ShootCard, m_ShootCardBeforePos, EndShootBallMoveFail);
          
            CSoundManager.Instance.PlaySound("snd_match_shoot");
        }
    }

    /* 설명 : 슛과 공 움직임이 끝났을 때 */
    private void EndShootBallMoveSuccess(UITweener tween)
    {
        // On arrival the targets take damage, then the success sprite animation runs. The ball
        // spins to 2000 along z with linear easing, against 1000 with ease-out on a miss, and its
        // end callback picks the after-shot coroutine.
        ProcShootCollider();
        BattlePanelManager.Instance.ShowShootSuccess(EndShootSprAnim);

        Tween360Rotation Tw360Rotation = tween.GetComponent<Tween360Rotation>();
        // The same Tween360Rotation on the ball is reconfigured for each shot, so to, method and
        // onFinished are all set again here.
        Tw360Rotation.to = Vector3.forward * 2000f;
        Tw360Rotation.method = UITweener.Method.Linear;

        Tw360Rotation.Play(true);
        Tw360Rotation.Reset();

        Tw360Rotation.onFinished = EndBallRotateSuccess;
    }

    private void EndShootBallMoveFail(UITweener tween)
    {
        ProcShootCollider();
        BattlePanelManager.Instance.ShowShootFail(EndShootSprAnim);

        Tween360Rotation Tw360Rotation = tween.GetComponent<Tween360Rotation>();
        Tw360Rotation.to = Vector3.forward * 1000f;
        Tw360Rotation.method = UITweener.Method.EaseOut;

        Tw360Rotation.Play(true);
        Tw360Rotation.Reset();

        Tw360Rotation.onFinished = EndBallRotateFail;
    }

    private void EndShootSprAnim()
    {
        if (BattlePlayManager.Instance.AttackSuccess == true)
        {
            // The success effect is added only after a hit; a miss ends the sprite animation with
            // nothing more.
            BattlePanelManager.Instance.ShowSootSuccessEffect();
        }
    }

    /// <summary>
    /// Ball 회전 성공 설정
    /// </summary>
    private void EndBallRotateSuccess(UITweener tween)
    {
        StartCoroutine(SetAfterShootSuccess());
        
    }

    /// <summary>
    /// ball 회전 실패 설정
    /// </summary>
    private void EndBallRotateFail(UITweener tween)
    {
        StartCoroutine(SetAfterShootFail());
    }

    private IEnumerator SetAfterShootSuccess()
    {
        yield return new WaitForSeconds(0.3f);

        // After a 0.3 s pause, the shot ball is hidden, the line winner is set and the scorer's
        // goalkeepers are blacked out. The reward for the goal is then worked out.
        Singleton<BattleInfo>.Instance.DebugBattleRewardId();

        BattlePanelManager.Instance.HideShootBall(BattlePlayManager.Instance.AttackSuccess);

        // 현재 공을 가진 Card가 막강의 카드.
        if (m_ShootCard == null)
            m_ShootCard = BattlePlayManager.Instance.BallOwnCard;

        // 라인 승리자 세팅.
        BattlePlayManager.Instance.SetLineWinner(m_ShootCard.m_Owner, BattlePlayManager.Instance.GetEnemyUser(m_ShootCard.m_Owner));

        // 골 한 사용자의 모든 골키퍼를 블랙아웃 상태로 만든다.
        BattlePlayManager.Instance.SetGoalInUserGoalKeepUser(m_ShootCard.m_CardInfo);

        // 다음 Goal 상태로 전환.
        /* 설명 : RewardType, RewardId 세팅 */
        CBattleGameContent BattleContent = BattlePlayManager.Instance.GetGameContent(m_ShootCard.m_Owner);
        // Reward type and id both come from the scorer's score. Type 0 takes its rarity from the
        // character's Ch_Value and type 1 from the item's It_Value. Any other type, or a missing
        // record, leaves the rarity at 0; a missing record is logged.
        byte RewardType = Singleton<BattleInfo>.Instance.GetRewardType(BattleContent.Score);
        int RewardId = Singleton<BattleInfo>.Instance.GetRewardID(BattleContent.Score);

        // 레어리티 세팅
        int rarity = 0;

        if (RewardType == 0)
        {
            Character ChracterInfo = DBManager.Instance.GetCharacter(Singleton<BattleInfo>.Instance.GetRewardID(BattleContent.Score));
            if (ChracterInfo != null)
            {
                rarity = ChracterInfo.Ch_Value;
            }
            else
            {
                Debug.Log("Error!! Reward Character id is " + Singleton<BattleInfo>.Instance.GetRewardID(BattleContent.Score));
            }
        }
        else if (RewardType == 1)
        {
            Item ItemInfo = DBManager.Instance.GetItem(Singleton<BattleInfo>.Instance.GetRewardID(BattleContent.Score));
            if (ItemInfo != null)
            {
                rarity = ItemInfo.It_Value;
            }
            else
            {
                Debug.Log("Error!! Reward Item id is " + Singleton<BattleInfo>.Instance.GetRewardID(BattleContent.Score));
            }
        }

        // The SWF state must change to SWF_GOAL before GetComponent can find the Goal state to
        // receive SetGoal.
        SWFPanelManager.Instance.ChangeSWFState(eBATTLESWFSTATE.SWF_GOAL);
        SWFPanelManager.Instance.GetComponent<BattleSWFState_Goal>().SetGoal(rarity, RewardType, RewardId);

        // SetGoal 후 상태를 현재로.
        BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_GOAL);
    }

    private IEnumerator SetAfterShootFail()
    {
        yield return new WaitForSeconds(0.3f);

        BattlePanelManager.Instance.HideShootBall(BattlePlayManager.Instance.AttackSuccess);

        /* 설명 : 어택카드를 제자리로 돌림 */
        m_ShootCard.BackToOrigin();
        // The missed shooter goes back to its place and is reset as a line push card at its
        // owner's current position.
        m_ShootCard.InitLinePushCard(false, m_ShootCard.m_Owner.m_CurrentPosition, false);

        BattleCard AliveCard = null;

        for (int i = 0; i < CardPanelManager.Instance.m_TargetObjectList.Count; i++)
        {
            BattleCard TargetCard = CardPanelManager.Instance.m_TargetObjectList[i].GetComponent<BattleCard>();

            /* 설명 : 방어카드들을 '원래 자리'로 돌림 */
            TargetCard.BackToOrigin();
            TargetCard.UpdateStatus();
            /* 설명 : 공을 받을 대상을 정해줌 */
            if (TargetCard.IsGK())
            {
                /* 설명 : GK 가 있으면 GK에게 넘겨줌 */
                AliveCard = TargetCard;
            }

            // Receiver choice: a goalkeeper among the targets always takes the ball, even over a
            // living card found earlier. Otherwise the first target that is alive and not blacked
            // out takes it. Targets [A alive, GK] give GK; [A alive, B alive] give A.
            if (AliveCard == null && TargetCard.m_CardInfo.IsAlive() && !TargetCard.m_CardInfo.IsBlackOut())
            {
                /* 설명 : 죽지 않은 카드가 있으면 받을 대상으로 정해줌 */
                AliveCard = TargetCard;
            }
        }

        if (AliveCard == null)
        {
            // With no target able to receive, the enemy's active cards named BattleCard0 upward
            // are scanned. Each living one overwrites the last, so the highest-indexed living card
            // is chosen.
            Transform ParentEnemy = CardPanelManager.Instance.GetEnemyCardsParent(m_ShootCard.m_Owner);

            for (int i = 0; i < ParentEnemy.childCount; i++)
            {
                GameObject ChildObject = ParentEnemy.Find(string.Format("BattleCard{0}", i)).gameObject;
                if (ChildObject.activeSelf == true)
                {
                    BattleCard BattleCardInfo = ChildObject.GetComponent<BattleCard>();
                    if (BattleCardInfo.m_CardInfo.IsAlive())
                    {
                        AliveCard = BattleCardInfo;
                    }
                }
            }
        }
        CardPanelManager.Instance.MoveOutCardsBackToOrigin();
        BattlePlayManager.Instance.SetBallOwner(AliveCard);
        // The receiver gets the ball and a full ATB gauge of Card.c_nMaxATB before ATB restarts on
        // zoom-out. The action order list is rebuilt last.
        AliveCard.m_CardInfo.ATB = Card.c_nMaxATB;
        AliveCard.UpdateATB();
        BattleSceneManager.Instance.NormalZoomOut(BattleSceneManager.Instance.ReStartATB);

        CardPanelManager.Instance.SetActionOrderList();
    }

    private void ProcShootCollider()
    {
        // Every target flashes and loses HP. Unlike the fight state, only the action card's
        // critical is logged here, never a target's.
        for (int i = 0; i < CardPanelManager.Instance.m_TargetObjectList.Count; i++)
        {
            BattleCard TargetCardInfo = CardPanelManager.Instance.m_TargetObjectList[i].GetComponent<BattleCard>();
            TargetCardInfo.SetFightWhiteFlash();
            TargetCardInfo.DecreaseHPByDamage();
        }

        // 카드 서로 간 충돌 시 카메라 흔들림 영역 재설정.
        BackBarPanelManager.Instance.GetComponent<CCameraShake>().enabled = true;
        BackBarPanelManager.Instance.GetComponent<CCameraShake>().Shake(false);

        // 백 그라운드 카메라 흔들림 활성화.
        BackGroundPanelManager.Instance.EnableCameraShake();

        /* 설명 : 크리티컬 로그 생성 */
        if (CardPanelManager.Instance.m_BattleActionCard.m_CardInfo.Critical == true)
        {
            BattleLogManager.Instance.CreateLog(CardPanelManager.Instance.m_BattleActionCard.m_Owner, eBATTLELOG.LOG_Critical, 0, 0, 0);
        }
    }
}

public class BattleSWFState_Turn : BattleSWFState
{
    private void Awake()
    {
        Debug.Log("BattleSWFState_Turn");
    }

    private void Start()
    {
    }

    private void EndSWFAction(CEvent e)
    {
    }
}
