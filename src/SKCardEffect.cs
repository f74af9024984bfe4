/*
 * Records one effect that a CardSkill applies to a card: its type, value and lifetime copied from
 * the skill, plus conditions built from the skill's two condition slots. IsValidConditionList
 * passes only when every condition accepts. IsLive keeps the effect while LivedATB is zero or
 * more. SetEffectRefresh re-syncs lifetime and visibility from a skill. SKCardRoundTickEffect adds
 * a per-tick action, created by reflection, that runs only when the conditions pass.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using System.Linq;
using UnityEngine;

public class SKCardEffect {

	public eSKEFFECT eSkillEffect;
	public float EffectValue;
	public int LivedATB;
	public eSKEFF_TIME eTime;
	public List<SK_Con_Base> ConditionList = new List<SK_Con_Base>();
	public bool IsEffectShow;
	public int SkillIndex;
	public eSkType SkillType;

	// 지속 횟수 3턴이라 해도 3번 이상 오를수 있다.
	public int AddOnCount;


	public virtual void SetSKCardEffect(CardSkill _CardSkill, eSKEFFECT eEffect, float fValue, Card TargetCard = null, User TargetUser = null)
	{
		SkillIndex = _CardSkill.SkillIndex;
		eSkillEffect = eEffect;
		EffectValue = fValue;
		LivedATB = _CardSkill.LivedATB;
		AddOnCount = 1;
		// CreateCondition looks the skill up by SkillIndex, so it must run after SkillIndex is
		// assigned above.
		CreateCondition(_CardSkill, TargetCard, TargetUser);
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	//
	//	조건리스트를 만든다.
	//	SkillData를 가져와 Condition 1,2에 해당한는 Attack 조건 리스트를 만든다.
	//
	public virtual void CreateCondition(CardSkill _CardSkill, Card TargetCard, User TargetUser)
	{
		Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(SkillIndex);
		// When the skill is missing, ConditionList stays empty and SkillType and IsEffectShow keep
		// their defaults, so IsValidConditionList then passes.
		if(SkillData == null)
			return;

		SkillType = SkillData.Sk_Type;
		IsEffectShow = (BattleSkillManager.Instance == null) ? false : BattleSkillManager.Instance.IsSkillCardEffectShow(SkillData);

		SK_Con_Base condition = null;
		// 컨디션 조건에 대한 리스트 생성
		if(SkillData.Sk_condition1 != 0)
		{
			// The condition class is found from the enum name, as with skill effects. Each slot
			// with value 0 is skipped, so zero to two conditions are built.
			condition = (SK_Con_Base)Activator.CreateInstance(Type.GetType(((eSKCONDITION)SkillData.Sk_condition1).ToString()));
			ConditionList.Add(condition);
			condition.SetCondition(_CardSkill, SkillData.Sk_condition_value1, TargetCard, TargetUser);
		}
		if(SkillData.Sk_condition2 != 0)
		{
			condition = (SK_Con_Base)Activator.CreateInstance(Type.GetType(((eSKCONDITION)SkillData.Sk_condition2).ToString()));
			ConditionList.Add(condition);
			condition.SetCondition(_CardSkill, SkillData.Sk_condition_value2, TargetCard, TargetUser);
		}
	}


	////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	//
	//	현재 공격 조건으로 Targetting 된 카드의 User가 해당 조건(pass, shoot, attack, longpass) 중 어떠한 값을 가져 유효한지 판단한다.
	//
	public virtual bool IsValidConditionList()
	{
		// 카드 효과조건 체크
		foreach (var prop in ConditionList.Where(prop => prop.IsValidSkillEffect() == false))
		{
			// The loop returns on the first failing condition; an empty list falls through to
			// true.
			return false;
		}
		return true;
	}

	public virtual void SetEffectRefresh(Skill SkillData, CardSkill CardSkillInfo)
	{
		LivedATB = CardSkillInfo.LivedATB;
		IsEffectShow = (BattleSkillManager.Instance == null) ? false : BattleSkillManager.Instance.IsSkillCardEffectShow(SkillData);
	}

	public virtual bool IsLive()
	{
		// Zero still counts as alive. For example, LivedATB 0 is live and -1 is expired.
		return (LivedATB >= 0) ? true : false;
	}
}

public class SKCardRoundTickEffect : SKCardEffect
{
	public Card OwnCard;
	public SK_RT_Eff_Base Skill_RT_Effect;

	public void CreateRTEffect(Card EffectCard, eRTSKEFFECT eSkEffect)
	{
		OwnCard = EffectCard;

		// The eRTSKEFFECT value's name must match a class that Type.GetType can resolve.
		Skill_RT_Effect = (SK_RT_Eff_Base)Activator.CreateInstance(Type.GetType(eSkEffect.ToString()));
	}

	public bool ExecuteRTEffect()
	{
		// 조건이 맞지 않으면 예외처리.
		if(IsValidConditionList() == false)
		{
			// When any condition fails, the per-tick action is not run and false is returned.
			return false;
		}

		Skill_RT_Effect.ExecuteEffect(OwnCard, EffectValue);
		return true;
	}
}
