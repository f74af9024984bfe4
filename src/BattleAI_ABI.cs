/*
 * Decides moves for ABI cards. After BattleBaseAI, a ball-holding card tries PassAI1, then the
 * goal-shot check, then PassAI2, before the shared empty-target step and the attack-or-steal step.
 * Every path through StartAttack ends in exactly one CompleteAI call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Nettention.Proud;

public class BattleAI_ABI : BattleAI
{	
	protected override void Awake() {
		base.Awake();
	}
	
	/// <summary>
	/// Publishes the action card to CardPanelManager and to the field before the base coroutine
	/// reads them.
	/// </summary>
	protected override IEnumerator StartAI(BattleCard ActionCard) {
		CardPanelManager.Instance.m_BattleActionCard = ActionCard;
		m_ActionCard = ActionCard;
		yield return StartCoroutine(base.StartAI(m_ActionCard));
	}
	
	protected override void StartAttack() {
		if (BattleBaseAI()) {		
			CompleteAI();
			return;
		}
		
		if (PassAI1()) {
			CompleteAI();
			return;
		}
		
		if (BattleBaseShootAI1()) {		// 슛
			// 필살각 몸통 슛
		    Debug.Log("BattleBaseShootAI1");
			CompleteAI();
			return;
		}
		
		if (PassAI2()) {
			CompleteAI();
			return;
		}
		
		if (ExceptionAttackSteal()) {
			CompleteAI();
			return;
		}
		
        Debug.Log("AttackORStealAI");
		User player = BattlePlayManager.Instance.BallOwnCard.m_Owner;
		if (player == AIPlayer) {
			if (BattleBaseAttackAI()) {
				CompleteAI();
				return;
			}
		} else {
			if (BattleBaseStealAI()) {
				CompleteAI();
				return;
			}
		}
		CompleteAI();
	}

	private bool PassAI1() {
		User player = BattlePlayManager.Instance.BallOwnCard.m_Owner;
		if ((player == AIPlayer) && Util.IsSuccessProbability(100, 80)) {
			m_ActionCard.PassBtnClick();
			return true;
		}
        return false;
	}
    	
	/// <summary>
	/// A second pass attempt, reached only after the shot check has declined.
	/// </summary>
	private bool PassAI2() {
		User player = BattlePlayManager.Instance.BallOwnCard.m_Owner;
		if ((player == AIPlayer) && Util.IsSuccessProbability(100, 100)) {
			m_ActionCard.PassBtnClick();
			return true;
		}
        return false;
	}
}
