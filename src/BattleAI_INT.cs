/*
 * INT cards use the base steps unchanged: BattleBaseAI, the shot check and the empty-target step,
 * then BattleBaseAttackAI or BattleBaseStealAI by ball ownership, with CompleteAI on every path.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Nettention.Proud;

public class BattleAI_INT : BattleAI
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
			if (BattleBaseStealAI()) {
				CompleteAI();
				return;
			}
		}
		CompleteAI();
	}
}
