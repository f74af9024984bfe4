/*
 * Drives each action turn of the battle. Every physics tick FixedUpdate asks the card panel which
 * card is due to act. When one is due, it stops every card's ATB and the round tick. If a teammate
 * of the acting card holds the ball, a pass animation plays before StartFight; otherwise
 * StartFight runs at once. StartFight resets the per-action result flags, builds the target list,
 * zooms on the ball holder and hands control to the AI or to the user's command panel. When the
 * round counter reaches BattleEndTime, the scene switches to the time-over state instead.
 */
using System;
using System.Collections;
using UnityEngine;

public class BattleState_Fight : BattleState
{
	private const float c_fNextActionTime = 1f;

	private const float c_fWaitStateDelay = 0.4f;

	private Player UserPlayer;

	private Enemy RivalPlayer;

	/// <summary>
	/// Set in FixedUpdate before any other method here reads it: StartFight, the pass callbacks,
	/// the command coroutine and the zoom callbacks all act on this card.
	/// </summary>
	private BattleCard m_BattleActionCard;

	/// <summary>
	/// While true, FixedUpdate keeps looking for the next acting card. StartFight clears it for a
	/// turn that has no targets, and WaitStateDelay sets it again.
	/// </summary>
	public bool FindActionOrder = true;

	public BattleState_Fight()
	{
	}

	private void Awake()
	{
		this.UserPlayer = Singleton<BattleInfo>.Instance.UserPlayer;
		this.RivalPlayer = Singleton<BattleInfo>.Instance.RivalPlayer;
	}

	/// <summary>
	/// Only waits one second; the turn loop itself runs from FixedUpdate.
	/// </summary>
	public override IEnumerator StartPlay(BattleCard TargetCard)
	{
		yield return new WaitForSeconds(1f);
		yield break;
	}

	private void FixedUpdate()
	{
		// Polling stays paused while a turn without targets waits out its delay.
		if (!this.FindActionOrder)
		{
			return;
		}
		// Round is a float compared with the integer end time, so for example Round 90.0 against
		// BattleEndTime 90 ends the match as a time-over.
		if (BattlePlayManager.Instance.Round >= (float)BattlePlayManager.Instance.BattleEndTime)
		{
			CardPanelManager.Instance.SetStopAllCardATB();
			BattlePlayManager.Instance.SetRoundTick(false);
			BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_TIMEOVER);
			return;
		}
		Card nowActionOrder = CardPanelManager.Instance.GetNowActionOrder();
		// Null means no card is due to act this tick, so nothing changes and polling continues
		// next tick.
		if (nowActionOrder == null)
		{
			return;
		}
		// Both sides' remaining skill effects are cleared before the new action is set up.
		Singleton<BattleInfo>.Instance.UserPlayer.ClearRemainSkillEffect(null);
		Singleton<BattleInfo>.Instance.RivalPlayer.ClearRemainSkillEffect(null);
		this.m_BattleActionCard = CardPanelManager.Instance.FindBattleCard(nowActionOrder);
		// All ATB and the round tick stop, so no other card can become due while this action plays
		// out.
		CardPanelManager.Instance.SetStopAllCardATB();
		BattlePlayManager.Instance.SetRoundTick(false);
		// There are three cases. If the acting card already holds the ball, or the other side
		// holds it, the fight starts at once. If a teammate holds it, the ball is passed first.
		if (BattlePlayManager.Instance.BallOwnCard == this.m_BattleActionCard)
		{
			this.StartFight();
		}
		else if (BattlePlayManager.Instance.BallOwnCard.m_Owner == this.m_BattleActionCard.m_Owner)
		{
			// The pass tween calls EndBallMoveCardToCard when it finishes; StartFight is handed
			// over as a separate action for SetBallMove to run.
			CardPanelManager.Instance.SetBallMove(BattlePlayManager.Instance.BallOwnCard, this.m_BattleActionCard, new UITweener.OnFinished(this.EndBallMoveCardToCard), new Action(this.StartFight));
		}
		else
		{
			this.StartFight();
		}
	}

	/// <summary>
	/// This is the second half of the pass: the acting card plays its receive animation from the
	/// current ball holder, and the second pass sound plays.
	/// </summary>
	private void EndBallMoveCardToCard(UITweener tween)
	{
		this.m_BattleActionCard.SetReceiveBall(BattlePlayManager.Instance.BallOwnCard, new UITweener.OnFinished(this.EndReceiveCardBounce));
		CSoundManager.Instance.PlaySound("snd_match_pass_part2");
	}

	/// <summary>
	/// Runs when the receiving card's tween ends. The tween's object carries the BattleCard, which
	/// returns to its normal depth before the ball drops to the ground.
	/// </summary>
	private void EndReceiveCardBounce(UITweener tween)
	{
		BattleCard component = tween.GetComponent<BattleCard>();
		component.BackToOriginActionDepthZ();
		CardPanelManager.Instance.PlayBallMovePutGround();
	}

	/// <summary>
	/// Needs m_BattleActionCard and BallOwnCard to be set, as FixedUpdate ensures before calling it
	/// directly or through the pass.
	/// </summary>
	private void StartFight()
	{
		// The previous action's result flags are reset so later checks see only this action's
		// outcome.
		BattlePlayManager.Instance.AttackSuccess = false;
		BattlePlayManager.Instance.DefenseSuccess = false;
		BattlePlayManager.Instance.ShootSuccess = false;
		BattlePlayManager.Instance.CounterByAttackSteal = false;
		BattlePlayManager.Instance.UseSkill = false;
		// If the acting card is on the ball holder's side, it takes the ball and enemy targets are
		// picked the ball-owner way. Otherwise targets are picked the non-owner way.
		if (this.m_BattleActionCard.m_Owner == BattlePlayManager.Instance.BallOwnCard.m_Owner)
		{
			BattlePlayManager.Instance.SetBallOwner(this.m_BattleActionCard);
			CardPanelManager.Instance.InitTargetStatus(Singleton<BattleInfo>.Instance.UserPlayer);
			CardPanelManager.Instance.InitTargetStatus(Singleton<BattleInfo>.Instance.RivalPlayer);
			CardPanelManager.Instance.SetTargetEnemyCardsBallOwner(this.m_BattleActionCard);
		}
		else
		{
			CardPanelManager.Instance.InitTargetStatus(Singleton<BattleInfo>.Instance.UserPlayer);
			CardPanelManager.Instance.InitTargetStatus(Singleton<BattleInfo>.Instance.RivalPlayer);
			CardPanelManager.Instance.SetTargetEnemyCardsNotBallOwner(this.m_BattleActionCard);
			// If AllDie is true for the opposing user, the acting card takes the ball even though
			// its side did not hold it.
			if (CardPanelManager.Instance.AllDie(BattlePlayManager.Instance.GetEnemyUser(this.m_BattleActionCard.m_Owner)))
			{
				BattlePlayManager.Instance.SetBallOwner(this.m_BattleActionCard);
			}
		}
		this.m_BattleActionCard.SetActionOrder();
		this.m_BattleActionCard.transform.localPosition = new Vector3(this.m_BattleActionCard.transform.localPosition.x, this.m_BattleActionCard.transform.localPosition.y, -20f);
		// With an empty target list, a card whose side lacks the ball gives up its turn: it is
		// marked invalid, polling pauses, and WaitStateDelay resumes everything after 0.4 seconds.
		if (CardPanelManager.Instance.m_TargetObjectList.Count == 0)
		{
			if (this.m_BattleActionCard.m_Owner != BattlePlayManager.Instance.BallOwnCard.m_Owner)
			{
				this.m_BattleActionCard.SetInvalidDEF(true);
				this.m_BattleActionCard.WaitBtnClick(false, false);
				this.FindActionOrder = false;
				base.StartCoroutine(this.WaitStateDelay());
				return;
			}
			// A goalkeeper on the ball side with no targets gets the enemy goalkeeper restored to
			// its respawn HP and added as the single target.
			if (this.m_BattleActionCard.m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_GK)
			{
				User enemyUser = BattlePlayManager.Instance.GetEnemyUser(this.m_BattleActionCard.m_Owner);
				Card formationCard = enemyUser.GetFormationCard(eBATTLEPLAY_POSITION.POS_GK, 0);
				BattleCard battleCard = CardPanelManager.Instance.GetBattleCard(enemyUser, formationCard);
				// If the enemy has no battle card for its goalkeeper, the target list stays empty
				// but the zoom still runs.
				if (battleCard != null)
				{
					battleCard.m_CardInfo.HP = BattlePlayManager.Instance.GetRespawnHP(formationCard);
					battleCard.SetEnableTarget();
					battleCard.InitUpdateHP();
					battleCard.UpdateStatus();
					CardPanelManager.Instance.m_TargetObjectList.Add(battleCard.gameObject);
				}
				// Every zoom branch ends in EndZoom for the acting card, which either starts the
				// AI or moves targets in.
				BattleSceneManager.Instance.BallOwnCardZoomIn(this.m_BattleActionCard, new UITweener.OnFinished((UITweener tween) => this.EndZoom(this.m_BattleActionCard)));
			}
			else
			{
				BattleSceneManager.Instance.BallOwnCardZoomIn(BattlePlayManager.Instance.BallOwnCard, new UITweener.OnFinished((UITweener tween) => this.EndZoom(this.m_BattleActionCard)));
			}
		}
		else
		{
			BattleSceneManager.Instance.BallOwnCardZoomIn(BattlePlayManager.Instance.BallOwnCard, new UITweener.OnFinished((UITweener tween) => this.EndZoom(this.m_BattleActionCard)));
		}
		// The command background shows the acting character and, when there is one, the leader of
		// the target list.
		BattleCard targetListLeaderCard = CardPanelManager.Instance.GetTargetListLeaderCard();
		BackBarPanelManager.Instance.EnableCommandBG(this.m_BattleActionCard.m_Owner, true, this.m_BattleActionCard.m_CardInfo.data.CharInfo.Ch_ID, null);
		if (targetListLeaderCard != null)
		{
			BackBarPanelManager.Instance.EnableCommandBG(targetListLeaderCard.m_Owner, true, targetListLeaderCard.m_CardInfo.data.CharInfo.Ch_ID, null);
		}
		// The command panel opens 0.4 seconds later, but only for a user card while auto play is
		// off. In every other case EndZoom hands over to the AI.
		if (!BattleAutoAIManager.Instance.m_EnableAuto && this.m_BattleActionCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer)
		{
			base.StartCoroutine(this.ShowCommandCoroutine());
		}
		CardPanelManager.Instance.MoveEnemyLeaderCard(this.m_BattleActionCard, null);
		CardPanelManager.Instance.MoveOutNonTargetCard();
	}

	private IEnumerator ShowCommandCoroutine()
	{
		yield return new WaitForSeconds(0.4f);
		CommandPanelManager.Instance.SetCommand(this.m_BattleActionCard);
		yield break;
	}

	/// <summary>
	/// A user card in auto mode starts the AI once, because AutoAIPlaying stops a second start. A
	/// manual user card gets enemy targets moved in and collaboration defense shown. A rival card
	/// always starts the AI.
	/// </summary>
	private void EndZoom(BattleCard ActionBattleCard)
	{
		BattlePanelManager.Instance.EnableZoomEffect(false);
		if (ActionBattleCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer)
		{
			if (BattleAutoAIManager.Instance.m_EnableAuto && !BattleAutoAIManager.Instance.AutoAIPlaying)
			{
				Debug.Log(string.Format("EndZoom StartAI And Enable Command is {0}", CommandPanelManager.Instance.IsEnableCommand()));
				BattleAutoAIManager.Instance.AutoAIPlaying = true;
				ActionBattleCard.StartBattleAI();
			}
			else
			{
				CardPanelManager.Instance.MoveEnemyTargetCard(ActionBattleCard, null);
				CardPanelManager.Instance.ShowCollaborationDefense();
			}
		}
		else
		{
			ActionBattleCard.StartBattleAI();
		}
	}

	/// <summary>
	/// Undoes the pause set for a turn without targets: after 0.4 seconds, polling, every card's
	/// ATB and the round tick all resume.
	/// </summary>
	private IEnumerator WaitStateDelay()
	{
		yield return new WaitForSeconds(0.4f);
		this.FindActionOrder = true;
		CardPanelManager.Instance.SetStartAllCardATB();
		BattlePlayManager.Instance.SetRoundTick(true);
		yield break;
	}
}
