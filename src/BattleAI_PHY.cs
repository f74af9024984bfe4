/*
 * PHY cards follow the INT order but add StealAI before BattleBaseStealAI when defending, so they
 * try a rolled steal before the HP-based choice between steal and block.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Nettention.Proud;

public class BattleAI_PHY : BattleAI
{
	protected override void Awake() {
		base.Awake();
	}
	
	/// <summary>
	/// Sets the action card on CardPanelManager and the field before the base coroutine reads it.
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
		
		if (BattleBaseShootAI1()) {		// 슛
			// 필살각 몸통 슛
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
			if (StealAI()) {
				CompleteAI();
				return;
			}

			if (BattleBaseStealAI()) {
				CompleteAI();
				return;
			}
		}
		CompleteAI();
	}
	  
	/// <summary>
	/// Steals when IsSuccessProbability(100, 80) passes; on false, the caller falls back to
	/// BattleBaseStealAI.
	/// </summary>
	private bool StealAI() {		
		if (Util.IsSuccessProbability(100, 80)) {
		    m_ActionCard.StealBtnClick();
		    return true;						
		}				
		return false;
	}
}
