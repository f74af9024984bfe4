/*
 * Shows the battle command buttons for the acting card and turns a click into that card's action.
 * SetCommand or SetKickOffCommand decides which buttons appear and which are enabled, based on who
 * holds the ball and what the card panel targets. Each click handler checks CommandClick and the
 * button's slide tween, hides the card info popup, calls the matching method on the card, advances
 * the tutorial where its step matches, and hides the buttons. The panel itself is deactivated only
 * when the attack button's hide tween finishes. One instance is published through Instance between
 * Awake and OnDestroy.
 */
using UnityEngine;

public class CommandPanelManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; with two instances, the last one to wake wins and the
    /// first one destroyed clears it.
    /// </summary>
    static CommandPanelManager s_Instance = null;
    static public CommandPanelManager Instance { get { return s_Instance; } }

    private Transform m_transform;
    public Transform ParentCommand;
    public Transform ParentTime;
    public UILabel LabelTime;

    /// <summary>
    /// The six buttons are looked up by name under the child "Command" in Awake; renaming any of
    /// them makes Awake fail with a null reference.
    /// </summary>
    private CBattleCommand CommandAttack;
    private CBattleCommand CommandPass;
    private CBattleCommand CommandSkill;
    private CBattleCommand CommandShoot;
    private CBattleCommand CommandWait;
    private CBattleCommand CommandLongPass;

    /// <summary>
    /// Set by the kick-off pass click and not cleared anywhere in this class.
    /// </summary>
    public bool bPressKickOff = false;
    /// <summary>
    /// True once a command has been chosen for the current turn; every click handler returns early
    /// while it is set, and SetCommand and SetKickOffCommand reset it.
    /// </summary>
    public bool CommandClick { get; set; }

    /// <summary>
    /// The card whose commands are shown; set by SetCommand or SetKickOffCommand and used by every
    /// click handler.
    /// </summary>
    private BattleCard m_ActionCard;

    void Awake()
    {
        s_Instance = this;

        m_transform = transform;
        CommandAttack = m_transform.Find("Command").Find("CommandAttack").GetComponent<CBattleCommand>();
        CommandPass = m_transform.Find("Command").Find("CommandPass").GetComponent<CBattleCommand>();
        CommandSkill = m_transform.Find("Command").Find("CommandSkill").GetComponent<CBattleCommand>();
        CommandShoot = m_transform.Find("Command").Find("CommandShoot").GetComponent<CBattleCommand>();
        CommandWait = m_transform.Find("Command").Find("CommandWait").GetComponent<CBattleCommand>();
        CommandLongPass = m_transform.Find("Command").Find("CommandLongPass").GetComponent<CBattleCommand>();

        // Formats two zeros with two digits each, so the clock starts as 00:00.
        LabelTime.text = string.Format("{0:d2}:{1:d2}", 0, 0);
    }

    void OnDestroy()
    {
        s_Instance = null;
    }

    public void Initialize()
    {
        // Hides the buttons at once, without the hide tweens.
        ParentCommand.gameObject.SetActive(false);
    }

    public void SetCommand(BattleCard ActionCard)
    {
        m_ActionCard = ActionCard;

        ParentCommand.gameObject.SetActive(true);
        CommandClick = false;
        // The three optional buttons are hidden first and shown again below only when their
        // condition holds, so none carries over from an earlier turn.
        CommandShoot.gameObject.SetActive(false);
        CommandWait.gameObject.SetActive(false);
        CommandLongPass.gameObject.SetActive(false);
        // Always true here, so the steal button is enabled whenever the ball holder is among the
        // targets.
        bool bLeaderTarget = true;

        // The user's side holds the ball, so offensive commands are offered; otherwise the user
        // defends against the ball holder.
        if (BattlePlayManager.Instance.BallOwnCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer)
        {
            // A user at the forward position with no targets selected gets breakthrough shown but
            // disabled.
            if (Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_FW &&
                CardPanelManager.Instance.m_TargetObjectList.Count == 0)
            {
                CommandAttack.SetEnable(false, "ui_ch_match_breakthrough", "AttackCommandClick");
            }
            else
            {
                CommandAttack.SetEnable(true, "ui_ch_match_breakthrough", "AttackCommandClick");
            }

            CommandAttack.ShowCommand();
            CommandPass.SetEnable(true, "ui_ch_match_pass", "PassCommandClick");
            CommandPass.ShowCommand();

            SetSkillCommand();

            // Shoot appears only when the acting card's owner is at the forward position;
            // otherwise it stays hidden from the reset above.
            bool bShoot = false;
            if (m_ActionCard.m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_FW)
                bShoot = true;

            if (bShoot)
            {
                CommandShoot.gameObject.SetActive(true);
                CommandShoot.SetEnable(bShoot, "ui_ch_match_shoot", "ShootCommandClick");
                CommandShoot.ShowCommand();
            }

            // BattlePlayManager decides whether a long pass is possible for this card; the button
            // is shown only then.
            bool bValidLongPass = BattlePlayManager.Instance.IsValidLongPassCommand(m_ActionCard.m_Owner, m_ActionCard);
            if (bValidLongPass)
            {
                CommandLongPass.gameObject.SetActive(true);
                CommandLongPass.SetEnable(bValidLongPass, "ui_ch_match_longpass", "LongPassCommandClick");
                CommandLongPass.ShowCommand();
            }
        }
        else
        {
            bool bDefenseTarget = false;
            // Looks through all selected targets for the ball holder's card; steal and block are
            // offered only when it is one of them.
            for (int i = 0; i < CardPanelManager.Instance.m_TargetObjectList.Count; ++i)
            {
                BattleCard tempCard = CardPanelManager.Instance.m_TargetObjectList[i].GetComponent<BattleCard>();
                if (tempCard == BattlePlayManager.Instance.BallOwnCard)
                    bDefenseTarget = true;
            }

            if (bDefenseTarget)
            {
                CommandAttack.SetEnable(bLeaderTarget, "ui_ch_match_steal", "StealCommandClick");
                CommandAttack.ShowCommand();
                CommandPass.SetEnable(true, "ui_ch_match_block", "BlockCommandClick");
                CommandPass.ShowCommand();
                SetSkillCommand();
            }
            else
            {                  
                // The ball holder is not targeted: all three main buttons show the impossible
                // label with an empty handler name, Wait is the only enabled choice, and the card
                // is marked as invalid defense.
                CommandAttack.SetEnable(false, "ui_ch_match_defense_impossible", string.Empty);
                CommandAttack.ShowCommand();
                CommandPass.SetEnable(false, "ui_ch_match_defense_impossible", string.Empty);
                CommandPass.ShowCommand();
                CommandSkill.SetEnable(false, "ui_ch_match_defense_impossible", string.Empty);
                CommandSkill.ShowCommand();
                // SetSkillCommand is not called on this path, so its highlight sprite is switched
                // off here.
                CommandSkill.transform.Find("SprAnimSkill").gameObject.SetActive(false);

                CommandWait.gameObject.SetActive(true);
                CommandWait.SetEnable(true, "ui_ch_match_wait", "WaitCommandClick");
                CommandWait.ShowCommand();

                m_ActionCard.SetInvalidDEF(true);
            }
        }

        // At these tutorial steps the current step's guide is shown again once the buttons are
        // set; at most one branch applies.
        if (TutorialManager.CreateInstance && TutorialManager.Instance.IsState(eTutorialStep.STEP_MATCH11_4))
            TutorialManager.Instance.GetCurState().ShowState(true);
        else if (TutorialManager.CreateInstance && TutorialManager.Instance.IsState(eTutorialStep.STEP_MATCH11_8))
            TutorialManager.Instance.GetCurState().ShowState(true);
        else if (TutorialManager.CreateInstance && TutorialManager.Instance.IsState(eTutorialStep.STEP_MATCH_4_14))
            TutorialManager.Instance.GetCurState().ShowState(true);
        else if (TutorialManager.CreateInstance && TutorialManager.Instance.IsState(eTutorialStep.STEP_MATCH_4_13))
            TutorialManager.Instance.GetCurState().ShowState(true);
        else if (TutorialManager.CreateInstance && TutorialManager.Instance.IsState(eTutorialStep.STEP_MATCH_4_17))
            TutorialManager.Instance.GetCurState().ShowState(true);
    }

    /// <summary>
    /// Enables the skill button only if the card has an active skill and three checks pass in
    /// order: spirits, ATB, then the skill's activation condition. Once one check fails, the later
    /// ones are not called. For example, enough spirits but an ATB that is not ready leaves the
    /// button disabled without asking BattleSkillManager. The SprAnimSkill highlight follows the
    /// same result.
    /// </summary>
    void SetSkillCommand()
    {
        if (m_ActionCard.m_CardInfo.data.ActiveSkill != null)
        {
            bool bSkillActive = m_ActionCard.IsValidSkillSpirits();
            if (bSkillActive)
                bSkillActive = m_ActionCard.m_CardInfo.IsValidSkillATB();
            if (bSkillActive)
                bSkillActive = BattleSkillManager.Instance.IsValidActiveCondition(m_ActionCard.m_CardInfo.data.ActiveSkill, m_ActionCard);

            CommandSkill.SetEnable(bSkillActive, "ui_ch_active_skill", "SkillCommandClick");
            // The skill's spirit display is turned on even when the button is disabled.
            CommandSkill.SetEnableSkillSpirits(true, m_ActionCard.m_CardInfo.data.ActiveSkill, m_ActionCard);
            CommandSkill.ShowCommand();
            
            CommandSkill.transform.Find("SprAnimSkill").gameObject.SetActive(bSkillActive);
        }
        else
        {
            CommandSkill.SetEnable(false, "ui_ch_active_skill", "SkillCommandClick");
            CommandSkill.SetEnableSkillSpirits(false, null, null);
            CommandSkill.ShowCommand();
            CommandSkill.transform.Find("SprAnimSkill").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Kick-off turn: only Pass is enabled, and it routes to KickOffPassCommandClick instead of
    /// PassCommandClick; breakthrough and skill are shown disabled.
    /// </summary>
    public void SetKickOffCommand(BattleCard ActionCard)
    {
        m_ActionCard = ActionCard;

        ParentCommand.gameObject.SetActive(true);
        CommandShoot.gameObject.SetActive(false);
        CommandWait.gameObject.SetActive(false);
        CommandLongPass.gameObject.SetActive(false);
        CommandClick = false;

        CommandAttack.SetEnable(false, "ui_ch_match_breakthrough", string.Empty);
        CommandAttack.ShowCommand();
        CommandPass.SetEnable(true, "ui_ch_match_pass", "KickOffPassCommandClick");
        CommandPass.ShowCommand();
        CommandSkill.SetEnable(false, "ui_ch_active_skill", string.Empty);
        CommandSkill.SetEnableSkillSpirits(false, null, null);
        CommandSkill.ShowCommand();
        CommandSkill.transform.Find("SprAnimSkill").gameObject.SetActive(false);
    }

    /// <summary>
    /// A TweenPosition that is still enabled means the button is sliding in. Manual clicks are
    /// ignored then, while the auto AI bypasses that check. The same two guards open every click
    /// handler.
    /// </summary>
    public void AttackCommandClick()
    {
        if (CommandClick)
            return;
        if (!BattleAutoAIManager.Instance.AutoAIPlaying && CommandAttack.GetComponent<TweenPosition>().enabled)
            return;

        ExecuteCommandClick();
        CommandClick = true;

        // The leader of the current target list is handed to the battle panel before the card acts
        // on it.
        BattleCard TargetLeader = CardPanelManager.Instance.GetTargetListLeaderCard();
        BattlePanelManager.Instance.SetAttackAndTargetLeader(m_ActionCard, TargetLeader);
        m_ActionCard.AttackBtnClick();

        // STEP_EVENTMATCH6 reacts only to a user-owned card; the other steps advance whichever
        // side clicked.
        if (m_ActionCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer &&
            TutorialManager.CreateInstance && TutorialManager.Instance.IsState(eTutorialStep.STEP_EVENTMATCH6))
            TutorialManager.Instance.GetCurState().ShowState(true);
        else if (TutorialManager.CreateInstance && TutorialManager.Instance.IsState(eTutorialStep.STEP_EVENTMATCH5_3))
            TutorialManager.Instance.SetNextStep();
        else if (TutorialManager.CreateInstance && TutorialManager.Instance.IsState(eTutorialStep.STEP_MATCH11_12))
            TutorialManager.Instance.SetNextStep();
        else if (TutorialManager.CreateInstance && TutorialManager.Instance.IsState(eTutorialStep.STEP_MATCH_3_15))
            TutorialManager.Instance.SetNextStep();

        // Starts the hide tweens; the panel deactivates when the attack button's tween ends.
        HideCommand();
    }

    public void PassCommandClick()
    {
        if (CommandClick)
            return;
        if (!BattleAutoAIManager.Instance.AutoAIPlaying && CommandPass.GetComponent<TweenPosition>().enabled)
            return;

        ExecuteCommandClick();

        // Here the tutorial guide is shown before CommandClick is set and the pass runs, unlike in
        // the attack handler.
        if (m_ActionCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer)
        {
            if (TutorialManager.CreateInstance && TutorialManager.Instance.IsState(eTutorialStep.STEP_EVENTMATCH6))
                TutorialManager.Instance.GetCurState().ShowState(true);
        }

        CommandClick = true;
        m_ActionCard.PassBtnClick();

        if (TutorialManager.CreateInstance && TutorialManager.Instance.IsState(eTutorialStep.STEP_MATCH11_4))
            TutorialManager.Instance.SetNextStep();
        else if (TutorialManager.CreateInstance && TutorialManager.Instance.IsState(eTutorialStep.STEP_MATCH11_7))
            TutorialManager.Instance.SetNextStep();
        else if (TutorialManager.CreateInstance && TutorialManager.Instance.IsState(eTutorialStep.STEP_MATCH_4_13))
            TutorialManager.Instance.SetNextStep();

        HideCommand();
    }

    public void KickOffPassCommandClick()
    {
        if (CommandClick)
            return;
        if (!BattleAutoAIManager.Instance.AutoAIPlaying && CommandPass.GetComponent<TweenPosition>().enabled)
            return;

        ExecuteCommandClick();

        bPressKickOff = true;
        CommandClick = true;

        m_ActionCard.KickOffPassBtnClick();

        if (TutorialManager.CreateInstance && TutorialManager.Instance.IsState(eTutorialStep.STEP_EVENTMATCH3_1))
            TutorialManager.Instance.SetNextStep();
        else if (TutorialManager.CreateInstance && TutorialManager.Instance.IsState(eTutorialStep.STEP_MATCH10_1))
            TutorialManager.Instance.SetNextStep();


        HideCommand();
    }

    public void StealCommandClick()
    {
        if (CommandClick)
            return;
        if (!BattleAutoAIManager.Instance.AutoAIPlaying && CommandAttack.GetComponent<TweenPosition>().enabled)
            return;

        ExecuteCommandClick();

        CommandClick = true;

        BattleCard TargetLeader = CardPanelManager.Instance.GetTargetListLeaderCard();
        BattlePanelManager.Instance.SetAttackAndTargetLeader(m_ActionCard, TargetLeader);
        m_ActionCard.StealBtnClick();

        if (TutorialManager.CreateInstance && TutorialManager.Instance.IsState(eTutorialStep.STEP_MATCH_3_12))
            TutorialManager.Instance.SetNextStep();

        HideCommand();
    }

    public void BlockCommandClick()
    {
        if (CommandClick)
            return;
        if (!BattleAutoAIManager.Instance.AutoAIPlaying && CommandPass.GetComponent<TweenPosition>().enabled)
            return;
        
        ExecuteCommandClick();

        CommandClick = true;

        m_ActionCard.BlockBtnClick();

        HideCommand();
    }

    /// <summary>
    /// Unlike the other handlers, this one neither sets CommandClick nor hides the buttons, so the
    /// panel stays open and further clicks still pass the first guard.
    /// </summary>
    public void SkillCommandClick()
    {
        if (CommandClick)
            return;
        if (!BattleAutoAIManager.Instance.AutoAIPlaying && CommandSkill.GetComponent<TweenPosition>().enabled)
            return;
        
        ExecuteCommandClick();
        if (m_ActionCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer)
        {
            if (TutorialManager.CreateInstance && TutorialManager.Instance.IsState(eTutorialStep.STEP_EVENTMATCH6))
                TutorialManager.Instance.GetCurState().ShowState(true);
        }

        m_ActionCard.SkillBtnClick();

        if (TutorialManager.CreateInstance && TutorialManager.Instance.IsState(eTutorialStep.STEP_EVENTMATCH4_1))
            TutorialManager.Instance.SetNextStep();
        else if (TutorialManager.CreateInstance && TutorialManager.Instance.IsState(eTutorialStep.STEP_EVENTMATCH6_7))
            TutorialManager.Instance.SetNextStep();
        else if (TutorialManager.CreateInstance && TutorialManager.Instance.IsState(eTutorialStep.STEP_MATCH11_1))
            TutorialManager.Instance.SetNextStep();
        else if (TutorialManager.CreateInstance && TutorialManager.Instance.IsState(eTutorialStep.STEP_MATCH11_8))
            TutorialManager.Instance.SetNextStep();
        else if (TutorialManager.CreateInstance && TutorialManager.Instance.IsState(eTutorialStep.STEP_MATCH_4_14))
            TutorialManager.Instance.SetNextStep();
        else if (TutorialManager.CreateInstance && TutorialManager.Instance.IsState(eTutorialStep.STEP_MATCH_4_17))
            TutorialManager.Instance.SetNextStep();
    }

    public void ShootCommandClick()
    {
        if (CommandClick)
            return;
        if (!BattleAutoAIManager.Instance.AutoAIPlaying && CommandShoot.GetComponent<TweenPosition>().enabled)
            return;

        ExecuteCommandClick();

        CommandClick = true;

        BattleCard TargetLeader = CardPanelManager.Instance.GetTargetListLeaderCard();
        BattlePanelManager.Instance.SetAttackAndTargetLeader(m_ActionCard, TargetLeader);
        m_ActionCard.ShootBtnClick();

        if (TutorialManager.CreateInstance && TutorialManager.Instance.IsState(eTutorialStep.STEP_MATCH11_15))
            TutorialManager.Instance.SetNextStep();
        HideCommand();
    }

    public void WaitCommandClick()
    {
        if (CommandClick)
            return;
        if (!BattleAutoAIManager.Instance.AutoAIPlaying && CommandWait.GetComponent<TweenPosition>().enabled)
            return;

        ExecuteCommandClick();

        CommandClick = true;
        
        m_ActionCard.WaitBtnClick(true, true);

        HideCommand();
    }

    public void LongPassCommandClick()
    {
        if (CommandClick)
            return;
        if (!BattleAutoAIManager.Instance.AutoAIPlaying && CommandLongPass.GetComponent<TweenPosition>().enabled)
            return;

        ExecuteCommandClick();

        CommandClick = true;

        m_ActionCard.LongPassBtnClick();

        HideCommand();
    }

    /// <summary>
    /// All six buttons run their hide, including ones hidden for this turn; only the attack button
    /// gets a finish callback, which deactivates the parent.
    /// </summary>
    public void HideCommand()
    {
        CommandAttack.HideCommand(EndHideCommand);
        CommandPass.HideCommand(null);
        CommandSkill.HideCommand(null);
        CommandShoot.HideCommand(null);
        CommandWait.HideCommand(null);
        CommandLongPass.HideCommand(null);
    }

    void EndHideCommand(UITweener tween)
    {
        ParentCommand.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shared first step of every click handler: hides the battle card info popup before the card
    /// acts.
    /// </summary>
    void ExecuteCommandClick()
    {
        PopupPanelManager.Instance.TransformBattleCardInfo.gameObject.SetActive(false);
    }

    /// <summary>
    /// True while the buttons are shown and no command has been chosen yet.
    /// </summary>
    public bool IsEnableCommand()
    {
        if (ParentCommand.gameObject.activeSelf && CommandClick == false)
            return true;
        return false;
    }

    /// <summary>
    /// Shows or hides the match clock.
    /// </summary>
    public void SetEnableTime(bool bActive)
    {
        ParentTime.gameObject.SetActive(bActive);
    }
}
