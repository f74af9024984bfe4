/*
 * Holds one instantiated skill on a card: its owner, target selector, effect objects and lifetime
 * in ATB ticks. All four Create methods record the card, skill id and owner, build the target and
 * each non-zero effect by reflection from enum names, set LivedATB and mark the card with
 * IsSkillCreate. They differ only in how the lifetime is picked; the ace path also gives the
 * maximal count to any skill whose type is ace. IsSkillOwnerUserPlayer compares the owner with the
 * battle's user player.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

public class CardSkill {

	/// <summary>
	/// Both constants are int.MaxValue and serve as an effectively unending lifetime when the
	/// sustainment time is -1.
	/// </summary>
	private const int c_nATBCountAce = int.MaxValue;
	private const int c_nATBCountPassive = int.MaxValue;
	public User Owner { get; set; }
	public Card CardInfo { get; set; }
	public int SkillIndex { get; set; }
	public eSELECT_BATTLECARD eSelectState { get; set; }		// 현재 스킬의 상태

	public SK_Tar_Base SkillTarget;
	public List<SK_Eff_Base> SkillEffectList = new List<SK_Eff_Base>();
	public List<eSKEFFECT> eEffectTypeList = new List<eSKEFFECT>();
	public int LivedATB;				// 본인 기준으로 카운팅

	public void CreateActiveSkill(Card CardData, Skill SkillData, User OwnUser)
	{
		CardInfo = CardData;
		SkillIndex = SkillData.Sk_ID;
		Owner = OwnUser;

		// The enum value's name must match a class name that Type.GetType can resolve without a
		// namespace; otherwise GetType yields null and CreateInstance throws.
		SkillTarget = (SK_Tar_Base)Activator.CreateInstance(Type.GetType(((eSKTARGET)SkillData.Sk_Target_Section).ToString()));
		SK_Eff_Base SkillEffect = null;

		// Slots whose Sk_Effect is 0 are skipped in both lists, so SkillEffectList and
		// eEffectTypeList stay the same length and share indexes.
		for(int i = 0; i<SkillData.SkEffectInfoList.Length; ++i)
		{
			if(SkillData.SkEffectInfoList[i].Sk_Effect != 0)
			{
				SkillEffect = (SK_Eff_Base)Activator.CreateInstance(Type.GetType(((eSKEFFECT)SkillData.SkEffectInfoList[i].Sk_Effect).ToString()));
				SkillEffectList.Add(SkillEffect);
				eEffectTypeList.Add((eSKEFFECT)SkillData.SkEffectInfoList[i].Sk_Effect);
			}
		}
		if(SkillData.Sk_sustainment_time == -1)
		{
			LivedATB = c_nATBCountAce;
		}
		else if(BattlePlayManager.Instance != null)
		{
			// Sustainment time is given in rounds and converted to ticks. For example, 3 rounds
			// with IncRoundTick 15 give LivedATB 45.
			LivedATB = SkillData.Sk_sustainment_time * BattlePlayManager.Instance.IncRoundTick;
		}
		else	// 에디터 테스트를 위함
		{
			// Without a BattlePlayManager, 15 ticks per round are assumed.
			LivedATB = SkillData.Sk_sustainment_time * 15;
		}
		CardInfo.IsSkillCreate = true;
	}

	public void CreateAceSkill(Card CardData, Skill SkillData, User OwnUser)
	{
		CardInfo = CardData;
		SkillIndex = SkillData.Sk_ID;
		Owner = OwnUser;
		
		SkillTarget = (SK_Tar_Base)Activator.CreateInstance(Type.GetType(((eSKTARGET)SkillData.Sk_Target_Section).ToString()));
		SK_Eff_Base SkillEffect = null;
		
		for(int i = 0; i<SkillData.SkEffectInfoList.Length; ++i)
		{
			if(SkillData.SkEffectInfoList[i].Sk_Effect != 0)
			{
				SkillEffect = (SK_Eff_Base)Activator.CreateInstance(Type.GetType(((eSKEFFECT)SkillData.SkEffectInfoList[i].Sk_Effect).ToString()));
				SkillEffectList.Add(SkillEffect);
				eEffectTypeList.Add((eSKEFFECT)SkillData.SkEffectInfoList[i].Sk_Effect);
			}
		}
		if(SkillData.Sk_sustainment_time == -1)
		{
			LivedATB = c_nATBCountAce;
		}
		else if(SkillData.Sk_Type == eSkType.ace)
		{
			// 무조건 Life 가 -1 일경우 
			LivedATB = c_nATBCountAce;
		}
		else if(BattlePlayManager.Instance != null)
		{
			// Only non-ace skills with a finite sustainment time reach this round-to-tick
			// conversion.
			LivedATB = SkillData.Sk_sustainment_time * BattlePlayManager.Instance.IncRoundTick;
		}
		else	// 에디터 테스트를 위함
		{
			LivedATB = SkillData.Sk_sustainment_time * 15;
		}


		CardInfo.IsSkillCreate = true;
	}

	public void CreatePassiveSkill(Card _CardInfo, Skill SkillData, User OwnUser)
	{
		CardInfo = _CardInfo;
		SkillIndex = SkillData.Sk_ID;
		Owner = OwnUser;

		SkillTarget = (SK_Tar_Base)Activator.CreateInstance(Type.GetType(((eSKTARGET)SkillData.Sk_Target_Section).ToString()));
		SK_Eff_Base SkillEffect = null;

		for(int i = 0; i<SkillData.SkEffectInfoList.Length; ++i)
		{
			if(SkillData.SkEffectInfoList[i].Sk_Effect != 0)
			{
				SkillEffect = (SK_Eff_Base)Activator.CreateInstance(Type.GetType(((eSKEFFECT)SkillData.SkEffectInfoList[i].Sk_Effect).ToString()));
				SkillEffectList.Add(SkillEffect);
				eEffectTypeList.Add((eSKEFFECT)SkillData.SkEffectInfoList[i].Sk_Effect);
			}
		}

		if(SkillData.Sk_sustainment_time == -1)
		{
			LivedATB = c_nATBCountPassive;
		}
		else if(BattlePlayManager.Instance != null)
		{
			LivedATB = SkillData.Sk_sustainment_time * BattlePlayManager.Instance.IncRoundTick;
		}
		else	// 에디터 테스트를 위함
		{
			LivedATB = SkillData.Sk_sustainment_time * 15;
		}
		CardInfo.IsSkillCreate = true;
	}

	/// <summary>
	/// Builds the same way as CreatePassiveSkill, including the passive constant for a sustainment
	/// time of -1.
	/// </summary>
	public void CreateJobSkill(Card _CardInfo, Skill SkillData, User OwnUser)
	{
		CardInfo = _CardInfo;
		SkillIndex = SkillData.Sk_ID;
		Owner = OwnUser;

		SkillTarget = (SK_Tar_Base)Activator.CreateInstance(Type.GetType(((eSKTARGET)SkillData.Sk_Target_Section).ToString()));
		SK_Eff_Base SkillEffect = null;

		for(int i = 0; i<SkillData.SkEffectInfoList.Length; ++i)
		{
			if(SkillData.SkEffectInfoList[i].Sk_Effect != 0)
			{
				SkillEffect = (SK_Eff_Base)Activator.CreateInstance(Type.GetType(((eSKEFFECT)SkillData.SkEffectInfoList[i].Sk_Effect).ToString()));
				SkillEffectList.Add(SkillEffect);
				eEffectTypeList.Add((eSKEFFECT)SkillData.SkEffectInfoList[i].Sk_Effect);
			}
		}

		if(SkillData.Sk_sustainment_time == -1)
		{
			LivedATB = c_nATBCountPassive;
		}
		else if(BattlePlayManager.Instance != null)
		{
			LivedATB = SkillData.Sk_sustainment_time * BattlePlayManager.Instance.IncRoundTick;
		}
		else	// 에디터 테스트를 위함
		{
			LivedATB = SkillData.Sk_sustainment_time * 15;
		}
		CardInfo.IsSkillCreate = true;
	}

	public bool IsSkillOwnerUserPlayer()
	{
		// This is a reference comparison with the battle's user player, so only that exact User
		// object counts.
		return Owner == Singleton<BattleInfo>.Instance.UserPlayer;
	}
}
