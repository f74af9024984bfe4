/*
 * Runs a per-card battle AI that picks one command button for its action card (attack, pass,
 * shoot, steal, block, wait or skill) and then reports back through a completion callback.
 * BattleAIManager adds a subclass and calls SetParam. StartBattleAI then starts the StartAI
 * coroutine, which waits a frame plus c_fBaseDelay, sets up the target panels and invokes
 * StartAttack after c_fStartAttackDelay. Subclasses override StartAttack to run the protected
 * helpers in turn. Apart from IsValidSkill, a helper that returns true has already clicked a
 * button, so the first true ends the turn; all of them read the shared CardPanelManager target
 * list and the current ball owner.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Nettention.Proud;
using contentsInfo;

/// <summary>
/// 필살기 조건1 중 시간 조건 (대기 타이밍). eSKCONDITION 뒤의 값이라 현재 데이터의 조건과 겹치지 않는다.
/// </summary>
public enum eSK_CONDITION1
{
	/// <summary>
	/// Compared as an int against ActiveSkill.Sk_condition1 in ExecuteSkillAI and IsValidSkill,
	/// where it switches which skill-chance formula is used.
	/// </summary>
	SK_Con1_Timing_Standby = (int)eSKCONDITION.SK_Action_Seccond_Practice + 1,
}

/// <summary>
/// The subclasses assign m_ActionCard in their StartAI overrides, while the base StartAI and every
/// helper read the field rather than a parameter, so it must be set before either runs.
/// </summary>
public class BattleAI : MonoBehaviour 
{
    /// <summary>
    /// Seconds StartAI waits, after its first yielded frame, before preparing targets.
    /// </summary>
    protected const float c_fBaseDelay         = 0.5f;
	/// <summary>
	/// Seconds between target setup and StartAttack; ExecuteSkillAI and IsValidSkill also subtract
	/// this same 0.2 from the skill chance.
	/// </summary>
	protected const float c_fStartAttackDelay  = 0.2f;
	
	public delegate void FuncCompleteDelegate (BattleAI AI);
	
	/// <summary>
	/// Set by SetParam; CompleteAI does nothing while it is null.
	/// </summary>
	protected FuncCompleteDelegate FuncComplete = null;

	/// <summary>
	/// AIPlayer is the side this card plays for and RivalAIPlayer its opponent; comparing AIPlayer
	/// with the owner of BattlePlayManager.BallOwnCard decides between the attacking and defending
	/// branches.
	/// </summary>
	protected User AIPlayer {get;set;}
	protected User RivalAIPlayer {get;set;}
	protected BattleCard m_ActionCard {get;set;}

	protected int m_AttackPercent {get;set;}
	protected int m_AttackHPRate1 {get;set;}
	protected int m_AttackHPRate2 {get;set;}
	

    protected virtual void Awake() {
		m_AttackPercent  = 80;
		m_AttackHPRate1  = 60;
		m_AttackHPRate2  = 20;
	}

	/// <summary>
	/// Must be called before StartBattleAI; BattleAIManager passes its own CompleteAI and the enemy
	/// returned by BattlePlayManager.GetEnemyUser.
	/// </summary>
	public void SetParam(FuncCompleteDelegate Complete, User _AIPlayer, User _RivalPlayer) {
		FuncComplete  = Complete;
		AIPlayer      = _AIPlayer;
		RivalAIPlayer = _RivalPlayer;
	}

    /// <summary>
    /// Returns at once after setting CommandClick; the chosen button is clicked later from
    /// StartAttack once both delays have passed.
    /// </summary>
    public void StartBattleAI(BattleCard ActionCard) {	
		CommandPanelManager.Instance.CommandClick = true;
		StartCoroutine(StartAI(ActionCard));
	}

	public virtual void CompleteAI() {
	    if (FuncComplete != null) {
			FuncComplete(this);
		}
	}
		
	/// <summary>
	/// Ball held by AIPlayer with no targets means attack; because BattleBaseAI runs
	/// ExceptionWaitAI just before this, the two together cover every empty-target case, and later
	/// helpers reached through BattleBaseAI always see at least one target.
	/// </summary>
	private bool ExceptionNoTargetAI() {
		User player = BattlePlayManager.Instance.BallOwnCard.m_Owner;
		if ((player == AIPlayer) && (CardPanelManager.Instance.m_TargetObjectList.Count == 0)) {
			m_ActionCard.AttackBtnClick();
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Forces scripted moves during the tutorial: card 90102 steals, 90104 passes, and 90106 shoots
	/// when its owner is at position 0, each only while the tutorial step lies inside the listed
	/// inclusive enum range; every other case returns false.
	/// </summary>
	protected bool ExceptionTutorialAI() {
		if (TutorialManager.CreateInstance) {
			if (m_ActionCard.m_CardInfo.data.ID == 90102) {
				eTutorialStep m_TutorialStep = (eTutorialStep)SingletonBehaviour<TutorialManager>.Instance.m_CurrentStep;
                if (m_TutorialStep >= eTutorialStep.StealStart_1 && m_TutorialStep <= eTutorialStep.StealStart_11) {
					m_ActionCard.StealBtnClick();
					return true;
				}
			} else if (m_ActionCard.m_CardInfo.data.ID == 90104) {
				eTutorialStep m_TutorialStep = (eTutorialStep)SingletonBehaviour<TutorialManager>.Instance.m_CurrentStep;
				if (m_TutorialStep >= eTutorialStep.BlockStart_1 && m_TutorialStep <= eTutorialStep.BlockStart_4) {
					m_ActionCard.PassBtnClick();
					return true;
				}
			} else if (m_ActionCard.m_CardInfo.data.ID == 90106) {
				if ((int)m_ActionCard.m_Owner.m_CurrentPosition == 0/*GK*/) {
					eTutorialStep m_TutorialStep = (eTutorialStep)SingletonBehaviour<TutorialManager>.Instance.m_CurrentStep;
					if (m_TutorialStep >= eTutorialStep.Emergency_Shot_ready && m_TutorialStep <= eTutorialStep.Emergency_Shot_Start_8) {
						m_ActionCard.ShootBtnClick();
						return true;
					}
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Defending with no targets: the card's defence is marked invalid and it waits instead of
	/// choosing steal or block.
	/// </summary>
	protected bool ExceptionWaitAI() {
		User player = BattlePlayManager.Instance.BallOwnCard.m_Owner;
		if ((player != AIPlayer) && (CardPanelManager.Instance.m_TargetObjectList.Count == 0)) {
			m_ActionCard.SetInvalidDEF(true);
			m_ActionCard.WaitBtnClick(true, true);
			return true;
		}
		return false;
	}

	protected bool ExecuteSkillAI() {
         
		eChType m_ChType  = m_ActionCard.m_CardInfo.data.CharInfo.Ch_Type;

		// Lowest HP ratio among the targets, starting at 1.0 so an empty list gives 100 after
		// scaling; e.g. targets at 30/100 and 80/100 leave 0.3, then 30.
		float m_HPRate    = 1.0f;
		for (int i = 0; i < CardPanelManager.Instance.m_TargetObjectList.Count; i++) {
			Card m_TargetCard = CardPanelManager.Instance.m_TargetObjectList[i].GetComponent<BattleCard>().m_CardInfo;
			if (m_HPRate > (m_TargetCard.HP / m_TargetCard.MaxHP)) {
				m_HPRate = (m_TargetCard.HP / m_TargetCard.MaxHP);
			}
		}		 
		m_HPRate *= 100f;
		// BAL and PHY hold the skill when the weakest target is under 35 percent; BAL also holds
		// it against three or more targets or while its own HP is under 70 percent.
		if (m_ChType == eChType.BAL || m_ChType == eChType.PHY) {
			if (m_HPRate < 35.0f) {
				return false;
			}
		}

		if ((m_ChType == eChType.BAL) && (CardPanelManager.Instance.m_TargetObjectList.Count >= 3)) {
			return false;
		}
        float nowHpRate = m_ActionCard.m_CardInfo.HP / m_ActionCard.m_CardInfo.MaxHP * 100f;
		if (m_ChType == eChType.BAL && nowHpRate < 70f) {
            return false;
        }
		

		if (m_ActionCard.m_CardInfo.data.ActiveSkill != null) {
			// The three validity checks run in sequence and stop at the first false, so later
			// checks are skipped.
			bool m_Exec1 = m_ActionCard.IsValidSkillSpirits();
            if (m_Exec1 == true) {
                m_Exec1 = m_ActionCard.m_CardInfo.IsValidSkillATB(); 
            }
			if (m_Exec1 == true) {
				m_Exec1 = BattleSkillManager.Instance.IsValidActiveCondition(m_ActionCard.m_CardInfo.data.ActiveSkill, m_ActionCard);
			}

            int m_SpecializeLv = m_ActionCard.m_CardInfo.GetSpecializeSkillLv(0/*SC_SKILL*/);
            // Chance from 0 to 1: specialize level times 0.2 minus 0.2, so level 3 gives 0.4 and
            // level 1 gives 0; the timing-standby form is 0.3 plus level times 0.1, so level 3
            // gives 0.6.
            float m_Percent = ((float)m_SpecializeLv * 20f / 100.0f) - c_fStartAttackDelay;
            if (m_ActionCard.m_CardInfo.data.ActiveSkill.Sk_condition1 == (int)eSK_CONDITION1.SK_Con1_Timing_Standby) {
                m_Percent = 0.4f + (float)m_ActionCard.m_CardInfo.GetSpecializeSkillLv(0 /*SC_SKILL*/)*10/100.0f - 0.1f; //시간조건스킬인경우 발동확률 +(해당 특화 Lv * 10%) (최소 시간 4초 확인)
            }
			// The chance is scaled by 100 and truncated to an int for the roll, so 0.4 becomes
			// about 40 and level 0 yields a negative value.
			bool m_Exec2 = Util.IsSuccessProbabilityMinMax(1, 100, (int)((float)m_Percent*100.0f));
			
			bool m_IsTargetSkill = false;
			eSKTARGET m_SkillTarget = (eSKTARGET)m_ActionCard.m_CardInfo.data.ActiveSkill.Sk_Target_Section;
            if (m_SkillTarget == eSKTARGET.SK_Tar_EnemyTarget || m_SkillTarget == eSKTARGET.SK_Tar_OwnerTarget) {
                m_IsTargetSkill = true;
			} 
				
			// The skill is clicked only when both the validity checks and the roll pass; a false
			// return lets BattleBaseAI try ExceptionGKAI next.
			if (m_Exec1 == true && m_Exec2 == true) {								
				if (m_IsTargetSkill == true) {
					m_ActionCard.SkillBtnClick();
				} else {
					m_ActionCard.SkillBtnClick();
				}
                return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// A goalkeeper card passes while its side holds the ball and blocks otherwise; either IsGK
	/// check is enough to take this path.
	/// </summary>
	protected bool ExceptionGKAI() {
        User player = BattlePlayManager.Instance.BallOwnCard.m_Owner;
        if (m_ActionCard.IsGK() || m_ActionCard.m_CardInfo.IsGK) {
			if (player == AIPlayer) {
				m_ActionCard.PassBtnClick();
			} else {
				m_ActionCard.BlockBtnClick();
			}
			return true;
		}
		return false;
	}

    /// <summary>
    /// Attacking-side rules that run before the tutorial and empty-target checks; they are skipped
    /// in the tutorial and whenever the ball belongs to the other side, and the first branch that
    /// clicks wins.
    /// </summary>
    protected bool PrevBattleBaseAI() {
		if (TutorialManager.CreateInstance) {
			return false;
		}
        if (BattlePlayManager.Instance.BallOwnCard.m_Owner == m_ActionCard.m_Owner) {
			Card m_RivalGoalCard = BattlePlayManager.Instance.GetEnemyUser(m_ActionCard.m_Owner).GetFormationCard(eBATTLEPLAY_POSITION.POS_GK, 0);
			// Rival goalkeeper HP as a percentage, used as the shot threshold below; e.g. 8 of 100
			// HP gives 8, inside the 10 cutoff.
			float m_TargetHpRate = m_RivalGoalCard.HP / m_RivalGoalCard.MaxHP * 100f;
			float m_ActionCardHpRate = m_ActionCard.m_CardInfo.HP / m_ActionCard.m_CardInfo.MaxHP * 100f;
			eChType m_ActionCardChType = m_ActionCard.m_CardInfo.data.CharInfo.Ch_Type;
			 
			// Line-push goalkeeper cards hand off to ExceptionGKAI before any shooting rule is
			// tried.
			if (m_ActionCard.LinePush == true && ExceptionGKAI()) {
				return true;
			} 
			
			// At position 0 facing at most two defenders, a dead, blacked-out or nearly empty
			// rival keeper triggers PrevBattleBaseAIShoot, which a subclass may override to
			// decline.
			if ((int)m_ActionCard.m_Owner.m_CurrentPosition == 0/*GK*/ && CardPanelManager.Instance.m_TargetObjectList.Count <= 2) {
				if (m_RivalGoalCard.IsDie() || m_RivalGoalCard.IsBlackOut() || m_TargetHpRate <= 10) {									
					if(PrevBattleBaseAIShoot()) {
						CompleteAI();
						return true;
					}
				}
			}

			// An SPD card facing exactly one defender at position 0 goes through GKTargetShootAI,
			// which always clicks either skill or shoot.
			if (((int)m_ActionCard.m_Owner.m_CurrentPosition == 0/*GK*/) && (CardPanelManager.Instance.m_TargetObjectList.Count == 1)) {
			    if (m_ActionCardChType == eChType.SPD) {
					GKTargetShootAI();
					CompleteAI();
					return true;
				} 
			}

			// A positive IncATKByPass is split on IncATKBySkillPass: true runs the skill-receive
			// routine, false runs the plain receive routine.
			if (m_ActionCard.m_CardInfo.IncATKByPass > 0 && m_ActionCard.m_CardInfo.IncATKBySkillPass) {
				if (PrevSkillReceiveBallBattleBaseAI()) {
					CompleteAI();
					return true;
				}				
			}

			if (m_ActionCard.m_CardInfo.IncATKByPass > 0 && (m_ActionCard.m_CardInfo.IncATKBySkillPass == false)) {
				if (PrevReceiveBallBattleBaseAI()) {
					CompleteAI();
					return true;
				}
			}

			// Line-push cards shoot as SPD or BAL at position 0 against a keeper under 40 percent,
			// or attack as a BAL at 80 percent own HP facing at most two; each needs
			// IsSuccessProbability(100, 80) to pass.
			if (m_ActionCard.LinePush == true) {
				if (((int)m_ActionCard.m_Owner.m_CurrentPosition == 0/*GK*/) && (m_TargetHpRate < 40.0f)) {
					if ((m_ActionCardChType == eChType.SPD) || (m_ActionCardChType == eChType.BAL)) {					
						if (Util.IsSuccessProbability(100, 80)) {
							m_ActionCard.ShootBtnClick();
							CompleteAI();
						    return true;						
						}						
					}
				}
				if (m_ActionCardChType == eChType.BAL && m_ActionCardHpRate >= 80f) {
					if ((CardPanelManager.Instance.m_TargetObjectList.Count <= 2)) {
						if (Util.IsSuccessProbability(100, 80)) {
							m_ActionCard.AttackBtnClick();
							CompleteAI();
						    return true;						
						}						
					}
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// First stage of every subclass's StartAttack, in fixed order: attacking rules, tutorial,
	/// empty-target wait or attack, skill, then goalkeeper. Moving ExecuteSkillAI before
	/// ExceptionWaitAI, for example, would let a defender with no targets try a skill.
	/// </summary>
	protected bool BattleBaseAI() {
		if (this.PrevBattleBaseAI()) {
            Debug.Log("PrevBattleBaseAI");
			return true;
		}
		
		if (ExceptionTutorialAI()) {
            Debug.Log("ExceptionTutorialAI");
			return true;
		}

		if (ExceptionWaitAI()) {
            Debug.Log("ExceptionWaitAI");
			return true;
		}
		
		if (ExceptionNoTargetAI()) {
            Debug.Log("ExceptionNoTargetAI");
			return true;
		}

		if (ExecuteSkillAI()) {
            Debug.Log("ExecuteSkillAI");
			return true;
		}
		 
		if (ExceptionGKAI()) {
            Debug.Log("ExceptionGKAI");
			return true;
		}
		return false;
	}
	
	// 골대 접근 슛 체크
	protected bool BattleBaseShootAI1() {
		// Applies only when AIPlayer holds the ball and stands at position 0.
		User player      = BattlePlayManager.Instance.BallOwnCard.m_Owner;
        if ((player == AIPlayer) && ((int)AIPlayer.m_CurrentPosition == 0))
        {
			Card m_TargetCard = RivalAIPlayer.GetFormationCard(eBATTLEPLAY_POSITION.POS_GK, 0);
			if (CardPanelManager.Instance.m_TargetObjectList.Count == 0) {
				m_ActionCard.ShootBtnClick();
				return true;
			}
			
			if (m_TargetCard.HP <= 0) {
				if (m_TargetCard.IsDie() || m_TargetCard.IsBlackOut()) {
					m_ActionCard.ShootBtnClick();
					return true;
				}
			}
				
			// Rough shot test: keeper HP doubled and truncated, times the defender count; e.g.
			// keeper HP 50 against two defenders gives 200, so ATK 250 passes on to the 90 roll.
			int m_DamgeValue = (int)(m_TargetCard.HP * 2);
			m_DamgeValue *= CardPanelManager.Instance.m_TargetObjectList.Count;
				
			if (m_ActionCard.m_CardInfo.ATK > m_DamgeValue) {
				if (Util.IsSuccessProbability(100, 90)) {
					m_ActionCard.ShootBtnClick();
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// With no targets, attacks when holding the ball and steals otherwise.
	/// </summary>
	protected bool ExceptionAttackSteal() {
		User player = BattlePlayManager.Instance.BallOwnCard.m_Owner;
		if ((player == AIPlayer) && (CardPanelManager.Instance.m_TargetObjectList.Count == 0)) {
			m_ActionCard.AttackBtnClick();
			return true;
		}
		if ((player != AIPlayer) &&(CardPanelManager.Instance.m_TargetObjectList.Count == 0)) {
			m_ActionCard.StealBtnClick();
			return true;
		}
		return false;
	}
	
    protected bool BattleBaseAttackAI() {
		User player            = BattlePlayManager.Instance.BallOwnCard.m_Owner;
		// A null result from GetHighestATBCard goes straight to attack without reading any HP.
		BattleCard m_TargetLeaderCard = CardPanelManager.Instance.GetHighestATBCard(player, m_ActionCard);
		if (m_TargetLeaderCard == null) {
			m_ActionCard.AttackBtnClick();
			return true;
		}
		
		// Own HP percent, truncated to an int.
		int m_AtkRate  = (int)(m_ActionCard.m_CardInfo.HP / m_ActionCard.m_CardInfo.MaxHP * 100);
		
		// If there are no targets, the rate stays at 1.0 and becomes 100 after scaling.
		float m_TargetHPRate = 1.0f;
		float m_TargetHP     = 10000f;
		for (int i = 0; i < CardPanelManager.Instance.m_TargetObjectList.Count; i++) {
			Card m_TargetCard = CardPanelManager.Instance.m_TargetObjectList[i].GetComponent<BattleCard>().m_CardInfo;
			if (m_TargetHPRate > (m_TargetCard.HP / m_TargetCard.MaxHP)) {
				m_TargetHPRate = (m_TargetCard.HP / m_TargetCard.MaxHP);
			}
			if (m_TargetHP > m_TargetCard.HP) {
				m_TargetHP = m_TargetCard.HP;
			}
		}
        m_TargetHPRate *= 100f;

		// Single-defender cases attack when own HP percent exceeds the weakest target's (e.g. 60
		// over 45), when the target is at 20 or below, or at 80 own HP after the roll; every other
		// case, including two or more targets, passes. It always returns true, so it ends the
		// chain.
		if (CardPanelManager.Instance.m_TargetObjectList.Count == 1 && m_AtkRate > m_TargetHPRate) {
			m_ActionCard.AttackBtnClick();
		}
		else if (CardPanelManager.Instance.m_TargetObjectList.Count == 1 && m_TargetHPRate <= 20.0f) {
			m_ActionCard.AttackBtnClick();
		}
		else if (m_AtkRate >= 80f && CardPanelManager.Instance.m_TargetObjectList.Count == 1 && Util.IsSuccessProbability(100, 80)) {
			m_ActionCard.AttackBtnClick();
		}
		else {
			m_ActionCard.PassBtnClick();			
		}
		return true;
	}
	
    /// <summary>
    /// The base version always shoots; overrides may return false to let the later rules in
    /// PrevBattleBaseAI run.
    /// </summary>
    protected virtual bool PrevBattleBaseAIShoot() {
        m_ActionCard.ShootBtnClick();
        return true;
	}

	
	protected virtual bool PrevSkillReceiveBallBattleBaseAI() {
		User player = BattlePlayManager.Instance.BallOwnCard.m_Owner;
		// Weakest goalkeeper among the targets as a percentage; with no goalkeeper target it stays
		// 100, so the shot branch is skipped.
		float m_HPRate    = 1.0f;
		for (int i = 0; i < CardPanelManager.Instance.m_TargetObjectList.Count; i++) {
			Card m_TargetCard = CardPanelManager.Instance.m_TargetObjectList[i].GetComponent<BattleCard>().m_CardInfo;
			if (m_TargetCard.IsGK && (m_HPRate > (m_TargetCard.HP / m_TargetCard.MaxHP))) {
				m_HPRate = (m_TargetCard.HP / m_TargetCard.MaxHP);
			}
		}		 
		m_HPRate *= 100f;
		
		if (player == AIPlayer  && (int)m_ActionCard.m_Owner.m_CurrentPosition == 0/*GK*/ && m_HPRate <= 10f) {
			m_ActionCard.ShootBtnClick();
			return true;
		}
		
		float m_ActionCardHpRate = m_ActionCard.m_CardInfo.HP / m_ActionCard.m_CardInfo.MaxHP * 100;
		
		// Otherwise attacks when facing at most two defenders with own HP at 80 percent or more.
		if ((CardPanelManager.Instance.m_TargetObjectList.Count <= 2) && (m_ActionCardHpRate >= 80.0f)) {
			m_ActionCard.AttackBtnClick();
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Receive-ball rules for a card whose attack bonus did not come from a skill pass.
	/// </summary>
	protected virtual bool PrevReceiveBallBattleBaseAI() {		
		float m_ActionCardHpRate = m_ActionCard.m_CardInfo.HP / m_ActionCard.m_CardInfo.MaxHP * 100;
		
		float m_HPRate    = 1.0f;
		float m_MinHP     = 10000f;
		for (int i = 0; i < CardPanelManager.Instance.m_TargetObjectList.Count; i++) {
			Card m_TargetCard = CardPanelManager.Instance.m_TargetObjectList[i].GetComponent<BattleCard>().m_CardInfo;
			if (m_TargetCard.IsGK && m_HPRate > (m_TargetCard.HP / m_TargetCard.MaxHP)) {
				m_HPRate = (m_TargetCard.HP / m_TargetCard.MaxHP);
			}
			if (m_MinHP > m_TargetCard.HP) {
				m_MinHP = m_TargetCard.HP;
			}
		}
		m_HPRate *= 100f;
		
		// An SPD card at position 0 always acts here: skill if IsValidSkill passes, including its
		// roll, otherwise shoot.
		if (m_ActionCard.m_CardInfo.data.CharInfo.Ch_Type == eChType.SPD && ((int)m_ActionCard.m_Owner.m_CurrentPosition == 0/*GK*/)) {
			if (IsValidSkill()) {
                m_ActionCard.SkillBtnClick();
			} else {
			    m_ActionCard.ShootBtnClick();
			}		
			return true;
		}
		
		// At position 0, a goalkeeper target under 15 percent draws a shot; with no goalkeeper
		// target the rate stays 100.
		if (((int)m_ActionCard.m_Owner.m_CurrentPosition == 0/*GK*/) && (m_HPRate < 15f)) {
			m_ActionCard.ShootBtnClick();
			return true;
		}

		if (m_ActionCard.m_CardInfo.data.CharInfo.Ch_Type == eChType.BAL && m_ActionCardHpRate >= 70f) {
			if ((CardPanelManager.Instance.m_TargetObjectList.Count <= 2)) {
				if (Util.IsSuccessProbability(100, 80)) {
					m_ActionCard.AttackBtnClick();
					return true;						
				}						
			}
		}
		return false;
	}

    /// <summary>
    /// Defending choice; it always clicks and returns true.
    /// </summary>
    protected bool BattleBaseStealAI() {
		float m_ActionCardHpRate = m_ActionCard.m_CardInfo.HP / m_ActionCard.m_CardInfo.MaxHP * 100f;		
		float m_TargetHPRate     = 1.0f;
		float m_TargetHP         = 10000f;
		for (int i = 0; i < CardPanelManager.Instance.m_TargetObjectList.Count; i++) {
			Card m_TargetCard = CardPanelManager.Instance.m_TargetObjectList[i].GetComponent<BattleCard>().m_CardInfo;
			if (m_TargetHPRate > (m_TargetCard.HP / m_TargetCard.MaxHP)) {
				m_TargetHPRate = (m_TargetCard.HP / m_TargetCard.MaxHP);
			}
			if (m_TargetHP > m_TargetCard.HP) {
				m_TargetHP = m_TargetCard.HP;
			}
		}
		m_TargetHPRate *= 100;
		
		// Steals when own HP is at least 70 percent, or against a lone target that has less HP or
		// is at 20 percent or below, and blocks otherwise; e.g. 50 of 100 own HP against a lone 40
		// HP target steals.
		if (m_ActionCardHpRate >= 70) {
			m_ActionCard.StealBtnClick();
		}
		else if (CardPanelManager.Instance.m_TargetObjectList.Count == 1 && m_ActionCard.m_CardInfo.HP > m_TargetHP) {
			m_ActionCard.StealBtnClick();
		} 
		else if (CardPanelManager.Instance.m_TargetObjectList.Count == 1 && m_TargetHPRate <= 20.0f) {
			m_ActionCard.StealBtnClick();
		}
		else {
			m_ActionCard.BlockBtnClick();			
		}
		return true;
	}
	
	/// <summary>
	/// Yields one frame, then waits c_fBaseDelay before preparing targets; StartAttack is scheduled
	/// through Invoke by its string name, so the method must keep that exact name.
	/// </summary>
	protected virtual IEnumerator StartAI(BattleCard ActionCard) {
		yield return null;
	    yield return new WaitForSeconds(c_fBaseDelay);	
		// Reads the m_ActionCard field, not the ActionCard parameter; subclasses set the field
		// before calling this.
		BattleCard m_TargetLeader      = CardPanelManager.Instance.GetTargetListLeaderCard();
		BattlePanelManager.Instance.SetAttackAndTargetLeader(m_ActionCard, m_TargetLeader);
		CardPanelManager.Instance.MoveEnemyTargetCard(m_ActionCard, null);		
		CardPanelManager.Instance.ShowCollaborationDefense();
		Invoke("StartAttack", c_fStartAttackDelay);
	}
	
	// 캐릭터 별로 재정의시 
	protected virtual void StartAttack() {
	}
	
	/// <summary>
	/// Runs the same validity checks and roll as ExecuteSkillAI but without the target HP limits
	/// and without clicking; BAL still fails under 70 percent own HP, and every call rolls again.
	/// </summary>
	private bool IsValidSkill() {
		if (m_ActionCard.m_CardInfo.data.ActiveSkill != null) {
            float m_ActionCardHpRate = m_ActionCard.m_CardInfo.HP / m_ActionCard.m_CardInfo.MaxHP * 100f;
            if (m_ActionCard.m_CardInfo.data.CharInfo.Ch_Type == eChType.BAL && m_ActionCardHpRate < 70f) {
                return false;
            }

			bool m_Exec1 = m_ActionCard.IsValidSkillSpirits();
            if (m_Exec1 == true) {
                m_Exec1 = m_ActionCard.m_CardInfo.IsValidSkillATB();
            }
			if (m_Exec1 == true) {
				m_Exec1 = BattleSkillManager.Instance.IsValidActiveCondition(m_ActionCard.m_CardInfo.data.ActiveSkill, m_ActionCard);
			}

            int m_SpecializeLv = m_ActionCard.m_CardInfo.GetSpecializeSkillLv(0/*SC_SKILL*/);
            float m_Percent = ((float)m_SpecializeLv * 20f / 100.0f) - c_fStartAttackDelay;
            if (m_ActionCard.m_CardInfo.data.ActiveSkill.Sk_condition1 == (int)eSK_CONDITION1.SK_Con1_Timing_Standby) {
                m_Percent = 0.4f + (float)m_ActionCard.m_CardInfo.GetSpecializeSkillLv(0 /*SC_SKILL*/)*10/100.0f - 0.1f; //시간조건스킬인경우 발동확률 +(해당 특화 Lv * 10%) (최소 시간 4초 확인)
            }
			bool m_Exec2 = Util.IsSuccessProbabilityMinMax(1, 100, (int)((float)m_Percent*100.0f));
			
			bool m_IsTargetSkill = false;
			eSKTARGET m_SkillTarget = (eSKTARGET)m_ActionCard.m_CardInfo.data.ActiveSkill.Sk_Target_Section;
            if (m_SkillTarget == eSKTARGET.SK_Tar_EnemyTarget || m_SkillTarget == eSKTARGET.SK_Tar_OwnerTarget) {
                m_IsTargetSkill = true;
			} 
				  
			if (m_Exec1 == true && m_Exec2 == true) {			
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Uses the skill whenever the three validity checks pass, with no probability roll, and shoots
	/// otherwise; a card without an active skill always shoots.
	/// </summary>
	private void GKTargetShootAI() {
		if (m_ActionCard.m_CardInfo.data.ActiveSkill != null) {
			bool m_Exec1 = m_ActionCard.IsValidSkillSpirits();
			if (m_Exec1 == true) {
				m_Exec1 = m_ActionCard.m_CardInfo.IsValidSkillATB();
			}
			if (m_Exec1 == true) {
				m_Exec1 = BattleSkillManager.Instance.IsValidActiveCondition(m_ActionCard.m_CardInfo.data.ActiveSkill, m_ActionCard);
			}
			
			if (m_Exec1) {
				m_ActionCard.SkillBtnClick();
			} else {
				m_ActionCard.ShootBtnClick();
			}
		} else {
			m_ActionCard.ShootBtnClick();
		}
	}
}
