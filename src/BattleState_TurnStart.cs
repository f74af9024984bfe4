/*
 * Runs the start of a battle turn. Start binds both players' card objects and builds AI for both
 * sides. When a side around the line-push card has no living cards, it restores one card to
 * respawn HP. It then brings the cards on stage, builds the action order and launches StartPlay.
 * StartPlay waits, clears the per-turn flags and restarts ATB. When a line-push card exists, it
 * stops ATB again, gives that card the ball, picks its targets and either shoots, switches to
 * STATE_LINEMOVE, or zooms in with EndZoom as the zoom callback before switching to STATE_FIGHT.
 */
using UnityEngine;
using System.Collections;

public class BattleState_TurnStart : BattleState 
{
	/// <summary>
	/// Seconds StartPlay waits before it reads the action order.
	/// </summary>
	private const float c_fControlStart = 1.5f;

	/// <summary>
	/// Polled by StartPlay after its initial delay; while false the coroutine waits frame by frame.
	/// It starts true, so the wait only happens if other code clears it.
	/// </summary>
	public bool FindActionOrder = true;

	public BattleState_TurnStart()
	{
	}
		
	void    Start() 
	{
        // Both players' card objects are bound before the AI and the action order are built from
        // them.
        CardPanelManager.Instance.SetPlayerCardObject(Singleton<BattleInfo>.Instance.UserPlayer);
        CardPanelManager.Instance.SetPlayerCardObject(Singleton<BattleInfo>.Instance.RivalPlayer);

        BattleAIManager.Instance.Initialize();
        BattleAIManager.Instance.CreateAI(Singleton<BattleInfo>.Instance.UserPlayer);
        BattleAIManager.Instance.CreateAI(Singleton<BattleInfo>.Instance.RivalPlayer);

        // BallOwnCard must already be set, since its owner is read without a check. When no
        // line-push card is found, EnemyUser stays null and the && checks below skip both
        // revivals, so AllDie is never called with null.
        BattleCard LinePushCard = CardPanelManager.Instance.GetLinePushCard(BattlePlayManager.Instance.BallOwnCard.m_Owner);
        User EnemyUser = LinePushCard ? BattlePlayManager.Instance.GetEnemyUser(LinePushCard.m_Owner) : null;
        if (LinePushCard && CardPanelManager.Instance.AllDie(EnemyUser))
        {
            // The enemy side has no living cards: its GK at formation index 0 gets respawn HP, and
            // its HP display and status are refreshed.
            Card EnemyGKCard = EnemyUser.GetFormationCard(eBATTLEPLAY_POSITION.POS_GK, 0);
            BattleCard EnemyBattleGKCard = CardPanelManager.Instance.GetBattleCard(EnemyUser, EnemyGKCard);
            // GetBattleCard may find no card, in which case the revival is skipped.
            if (EnemyBattleGKCard)
            {
                EnemyBattleGKCard.m_CardInfo.HP = BattlePlayManager.Instance.GetRespawnHP(EnemyGKCard);
                EnemyBattleGKCard.InitUpdateHP();
                EnemyBattleGKCard.UpdateStatus();
            }
        }
        if (LinePushCard && CardPanelManager.Instance.AllDie(LinePushCard.m_Owner))
        {
            // Same revival for the line-push card's own side, using the card at index 1 of its
            // current position.
            Card SelfDFCard = LinePushCard.m_Owner.GetFormationCard(LinePushCard.m_Owner.m_CurrentPosition, 1);
            BattleCard SelfBattleDFCard = CardPanelManager.Instance.GetBattleCard(LinePushCard.m_Owner, SelfDFCard);
            if (SelfBattleDFCard)
            {
                SelfBattleDFCard.m_CardInfo.HP = BattlePlayManager.Instance.GetRespawnHP(SelfDFCard);
                SelfBattleDFCard.InitUpdateHP();
                SelfBattleDFCard.UpdateStatus();
            }
        }

        BattleAIManager.Instance.CreateAI(LinePushCard);

	    CardPanelManager.Instance.CardEnterScene(eCARDPLAYERINDEX.IDX_USER);
        CardPanelManager.Instance.CardEnterScene(eCARDPLAYERINDEX.IDX_RIVAL);
		
		// Built here because StartPlay reads the current entry through GetNowActionOrder.
		CardPanelManager.Instance.SetActionOrderList();

		StartCoroutine(StartPlay(null));		
    }

    /// <summary>
    /// TargetCard is not read. The coroutine ends in one of three ways: an automatic shot, a switch
    /// to STATE_LINEMOVE, or the switch to STATE_FIGHT at the end.
    /// </summary>
    public override IEnumerator StartPlay(BattleCard TargetCard) 
	{
		yield return new WaitForSeconds(c_fControlStart);

        while (FindActionOrder == false)            
        {
            yield return null;
        }

		// Per-turn result flags are cleared before anything this turn can set them.
		BattlePlayManager.Instance.AttackSuccess = false;
		BattlePlayManager.Instance.DefenseSuccess = false;
		BattlePlayManager.Instance.ShootSuccess = false;
		BattlePlayManager.Instance.CounterByAttackSteal = false;
		BattlePlayManager.Instance.UseSkill = false;

		// ActionBattleCard may be null; the checks below treat that as no line push from the
		// action card.
		Card ActionCard = CardPanelManager.Instance.GetNowActionOrder();
		BattleCard ActionBattleCard = CardPanelManager.Instance.FindBattleCard(ActionCard);
        CardPanelManager.Instance.CardsInitActionStatus(Singleton<BattleInfo>.Instance.UserPlayer);
        CardPanelManager.Instance.CardsInitActionStatus(Singleton<BattleInfo>.Instance.RivalPlayer);

		// ATB and the round tick keep running only when no line-push card is found; otherwise they
		// are stopped again below.
		CardPanelManager.Instance.SetStartAllCardATB();
		BattlePlayManager.Instance.SetRoundTick(true);

        BattleCard LinePushCardInfo = null;
        // The current action card wins when its LinePush flag is set; otherwise the panel
        // manager's stored line-push card is used, if any.
        if (ActionBattleCard && ActionBattleCard.LinePush)
            LinePushCardInfo = ActionBattleCard;
        else if (CardPanelManager.Instance.m_LinePushCard)
        {
            LinePushCardInfo = CardPanelManager.Instance.m_LinePushCard;
        }

        if (LinePushCardInfo)
        {
            BattlePlayManager.Instance.UseSkill = false;

            // Pass and critical attack bonuses and used skill effects are cleared on the attacker
            // before the exchange.
            LinePushCardInfo.m_CardInfo.IncATKByPass = 0;
            LinePushCardInfo.m_CardInfo.IncATKBySkillPass = false;

            LinePushCardInfo.m_CardInfo.CriticalAtk = 0f;
            LinePushCardInfo.m_CardInfo.UsedSKEffectClearByAttackSuccess();

            // While a line-push exchange runs, ATB and the round tick are held.
            CardPanelManager.Instance.SetStopAllCardATB();
            BattlePlayManager.Instance.SetRoundTick(false);

            BattlePlayManager.Instance.SetBallOwner(LinePushCardInfo);

			CardPanelManager.Instance.InitTargetStatus(Singleton<BattleInfo>.Instance.UserPlayer);
			CardPanelManager.Instance.InitTargetStatus(Singleton<BattleInfo>.Instance.RivalPlayer);

            // Target selection depends on whether the current ball owner belongs to the same user
            // as the line-push card.
            if (BattlePlayManager.Instance.BallOwnCard.m_Owner == LinePushCardInfo.m_Owner)
                CardPanelManager.Instance.SetTargetEnemyCardsBallOwner(LinePushCardInfo);
            else
                 CardPanelManager.Instance.SetTargetEnemyCardsNotBallOwner(LinePushCardInfo);
			
			// A forward with no targets gets the enemy GK as its only target: the GK is restored
			// to respawn HP, made targetable and added to the target list.
			if (CardPanelManager.Instance.m_TargetObjectList.Count == 0 &&
                LinePushCardInfo.m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_FW)
            {
                User EnemyUser = BattlePlayManager.Instance.GetEnemyUser(LinePushCardInfo.m_Owner);
                Card GKCard = EnemyUser.GetFormationCard(eBATTLEPLAY_POSITION.POS_GK, 0);
                BattleCard EnemyGKCard = CardPanelManager.Instance.GetBattleCard(EnemyUser, GKCard);
                if (EnemyGKCard)
                {
                    EnemyGKCard.m_CardInfo.HP = BattlePlayManager.Instance.GetRespawnHP(GKCard);
                    EnemyGKCard.SetEnableTarget();
                    EnemyGKCard.InitUpdateHP();
                    EnemyGKCard.UpdateStatus();

                    CardPanelManager.Instance.m_TargetObjectList.Add(EnemyGKCard.gameObject);
                }
            }
			
            // Still no target. A forward shoots at once when it belongs to the rival, or to the
            // user in auto mode, ending the coroutine without STATE_FIGHT. A manual user's forward
            // falls through to the zoom path with an empty target list. Any other position wins
            // its line outright and moves on through STATE_LINEMOVE.
            if (CardPanelManager.Instance.m_TargetObjectList.Count == 0)
            {
                if (LinePushCardInfo.m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_FW)
                {
                    if (LinePushCardInfo.m_Owner == Singleton<BattleInfo>.Instance.RivalPlayer)
                    {
                        LinePushCardInfo.ShootBtnClick();
                        yield break;
                    }
                    if (BattleAutoAIManager.Instance.m_EnableAuto && LinePushCardInfo.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer)
                    {
                        LinePushCardInfo.ShootBtnClick();
                        yield break;
                    }
                }
                else
                {
                    BattlePlayManager.Instance.SetLineWinner(LinePushCardInfo.m_Owner, BattlePlayManager.Instance.GetEnemyUser(LinePushCardInfo.m_Owner));
                    CardPanelManager.Instance.SetLinePushCard(LinePushCardInfo);

                    BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_LINEMOVE);
                    yield break;
                }
            }

            // EndZoom runs only when the zoom tween finishes, after the rest of this block has
            // already placed the targets and command backgrounds.
            LinePushCardInfo.SetActionOrder();			
            BattleSceneManager.Instance.BallOwnCardZoomIn(LinePushCardInfo, ((UITweener tween) =>
            {
                EndZoom(LinePushCardInfo);
                return;
            }));
			
			CardPanelManager.Instance.MoveEnemyTargetCard(LinePushCardInfo);
            CardPanelManager.Instance.ShowCollaborationDefense();
			
			CardPanelManager.Instance.MoveOutNonTargetCard();
            // The enemy command background is shown only when the target list has a leader card.
            BattleCard EnemyLeaderCard = CardPanelManager.Instance.GetTargetListLeaderCard();
            BackBarPanelManager.Instance.EnableCommandBG(LinePushCardInfo.m_Owner, true, LinePushCardInfo.m_CardInfo.data.CharInfo.Ch_ID);
            if (EnemyLeaderCard)
            {
                BackBarPanelManager.Instance.EnableCommandBG(EnemyLeaderCard.m_Owner, true, EnemyLeaderCard.m_CardInfo.data.CharInfo.Ch_ID);
            }

            // The command panel opens only for the user's card in manual play; rival and auto play
            // are driven from EndZoom.
            if (!BattleAutoAIManager.Instance.m_EnableAuto &&
                LinePushCardInfo.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer)
				CommandPanelManager.Instance.SetCommand(LinePushCardInfo);		
		}

		 BattlePanelManager.Instance.ShowMiniMap(false, Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition, Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition);

		  // Reached when no line-push card exists, or after the line-push setup above when it did
		  // not end the coroutine.
		  BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_FIGHT);
    }

    /// <summary>
    /// Zoom callback. For the user's card with auto on, the AI starts only if no auto AI run is
    /// already marked as playing; otherwise the enemy targets are moved in and collaboration
    /// defense is shown again. A rival card always starts its AI.
    /// </summary>
    private void    EndZoom(BattleCard ActionBattleCard)
    {
        BattlePanelManager.Instance.EnableZoomEffect(false);
        if (ActionBattleCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer)
        {
            if (BattleAutoAIManager.Instance.m_EnableAuto && !BattleAutoAIManager.Instance.AutoAIPlaying)
            {
                BattleAutoAIManager.Instance.AutoAIPlaying = true;
                ActionBattleCard.StartBattleAI();
            }
            else
            {
                CardPanelManager.Instance.MoveEnemyTargetCard(ActionBattleCard);
                CardPanelManager.Instance.ShowCollaborationDefense();
            }
        }
        else
        {
            ActionBattleCard.StartBattleAI();
        }
    }
}
