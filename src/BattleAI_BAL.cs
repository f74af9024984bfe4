/*
 * Decides moves for BAL cards: the shared chain, then the shot check and empty-target step, then
 * AttackAI before BattleBaseAttackAI when holding the ball, or BattleBaseStealAI when defending.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Nettention.Proud;

public class BattleAI_BAL : BattleAI
{

	protected override void Awake() {
		base.Awake();
	}
		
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
			if (AttackAI()) {
				CompleteAI();
				return;
			}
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
	
	/// <summary>
	/// Two attack chances: a roll with a single defender, then another roll with at most two
	/// defenders and own HP at 70 percent or more; e.g. 75 of 100 HP facing two can still attack on
	/// the second roll.
	/// </summary>
	private bool AttackAI() {
		int m_AtkRate  = (int)(m_ActionCard.m_CardInfo.HP / m_ActionCard.m_CardInfo.MaxHP * 100);
		
		// The roll is evaluated before the target count, so it is made even when the count test
		// fails.
		if (Util.IsSuccessProbability(100, 80) && CardPanelManager.Instance.m_TargetObjectList.Count == 1) {
			m_ActionCard.AttackBtnClick();
			return true;
		}
		
		if ((CardPanelManager.Instance.m_TargetObjectList.Count <= 2) && (m_AtkRate >= 70.0f)) {
			if (Util.IsSuccessProbability(100, 80)) {
				m_ActionCard.AttackBtnClick();
			    return true;						
			}						
		}
		return false;
	}

}
