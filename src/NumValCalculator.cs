/*
 * Turns a character's table data into numbers for play: level-scaled base stats, combat values
 * derived from those stats, experience thresholds and levels, and prices for selling, enchanting
 * and spirit stones. The four stat getters feed CalcStat with a fixed top level of 50 and the
 * character's growth curve, and the combat values read the resulting CardBasicStat. Experience
 * runs through CalcReqExp, which both CalcLv and CalcSurplusExp call, so changing its curve moves
 * levels and surplus together.
 */
using UnityEngine;
using System;

public static class NumValCalculator {

    static public int MaxLimitBreakCnt { get { return 5;} }
    static public int MaxBasicStatValue { get { return 255; } } 

    static public int CalcAbsoluteMaxLv(Character charInfo) { return 50; }

    static public int	CalcPOW(int curLv, Character charInfo)			// 공격력
    {
        return CalcStat(curLv, CalcAbsoluteMaxLv(charInfo), charInfo.Ch_MinPOW, charInfo.Ch_MaxPOW, charInfo.Ch_Growtype);
    }

    static public int	CalcTEC(int curLv, Character charInfo)			// 기술
    {
        return CalcStat(curLv, CalcAbsoluteMaxLv(charInfo), charInfo.Ch_MinTEC, charInfo.Ch_MaxTEC, charInfo.Ch_Growtype);
    }

    static public int	CalcPHY(int curLv, Character charInfo)			// 체력
    {
        return CalcStat(curLv, CalcAbsoluteMaxLv(charInfo), charInfo.Ch_MinPHY, charInfo.Ch_MaxPHY, charInfo.Ch_Growtype);
    }

    static public int	CalcSPD(int curLv, Character charInfo)			// 스피드
    {
        return CalcStat(curLv, CalcAbsoluteMaxLv(charInfo), charInfo.Ch_MinSPD, charInfo.Ch_MaxSPD, charInfo.Ch_Growtype);
    }

    /// <summary>
    /// Interpolates from minStat at level 1 to maxStat at maxLv along the curve (level
    /// fraction)^growRate, truncating toward zero; maxLv must exceed 1. Example: curLv 26, maxLv
    /// 50, min 10, max 108 and growRate 1 give 10 + 98 × 25/49 = 60.
    /// </summary>
    static public int	CalcStat(int curLv, int maxLv, int minStat, int maxStat, float growRate) {
       return (int)(minStat + ((maxStat - minStat) * Mathf.Pow((float)(curLv - 1) / (maxLv - 1), growRate)));
    }

    static public int	CalcAttack(CardBasicStat stat)						// 공격 (공식 v)
    {
        return (int)(5f + stat.POW * 1f + stat.SPD * 0.2f);
    }

    static public int	CalcDefence(CardBasicStat stat)						// 방어
    {
        return (int)(stat.PHY  * 0.2f+ stat.TEC * 0.8f);
    }

    static public int	CalcHitPoint(CardBasicStat stat, ushort lv)			// 히트 포인트 (공식 v)
    {
        return (int)(20f + lv * 0.8f + stat.PHY * 1.8f);
    }

    static public float	CalcMental(CardBasicStat stat)						// 멘탈 (공식 v)
    {
        return 0.03f + stat.POW * 0.002f + stat.PHY * 0.002f;
    }

    static public int CalcOrganic(CardBasicStat stat)						// 유기도
    {
        return (int)(stat.TEC * 2.9f);
    }

    static public int	CalcActionSpeed(CardBasicStat stat)					// 행동 속도 (v)
    {
        return (int)(30f + stat.SPD * 0.1f);
    }

    static public float	CalcSwiftChance(CardBasicStat stat)					// 빈틈 찌르기 확률 (공식 v)
    {
        return 0.05f + (stat.POW * 0.3f + stat.TEC * 0.8f + stat.SPD * 0.4f) * 0.001f;
    }

    static public float CalcCounterChance(CardBasicStat stat, ushort lv)	// 방심할 때 답직 확률 (공식 v)
    {
        // Falls as level rises through the lv + 30 divisor; for example TEC 40 and SPD 24 at level
        // 10 give (5 + 40 + 2) / 4 / 40 ≈ 0.29.
        return (5f + stat.TEC + stat.SPD / 12f) / 4f / (lv + 30);
    }

    static public int CalcPass(CardBasicStat stat)						// 패스
    {
        return (int)(3 + stat.TEC * 0.8f);
    }

    static public int	CalcSteal(CardBasicStat stat)						// 스틸
    {
        return (int)(5 + stat.TEC * 1 + stat.SPD * 0.2f);
    }

    // 누적 경험치
	static public int	CalcReqExp(int curLv, Character charInfo) {
		if(curLv >= 100) { return 0; }

		// Grows with level to the power 2.5, scaled so that level 99 needs about Ch_ExpTable: 99 ×
		// 100 / 99 = 100, 100^2.5 = 100000, and dividing by 100000 cancels it. Levels of 100 or
		// more return 0.
		return (int)(charInfo.Ch_ExpTable * Mathf.Pow((curLv * 100f) / 99f, 2.5f) / 100000.0f);
	}
	
	static public int	CalcSurplusExp(int curExp, Character charInfo) 		// 잉여 경험치
	{
		int maxLvExp = CalcReqExp(charInfo.Ch_MaxLv - 1, charInfo);

		return Math.Max(curExp - maxLvExp, 0);
	}
	
	static public int CalcLv(int exp, Character charInfo, int maxLv, int? baseLv = null) {
		int lv = 1;
		if(baseLv != null) { lv = (int) baseLv; }
		
		// Advances from the starting level while that level's threshold is already met, so the
		// result is the first level whose CalcReqExp exceeds exp, capped at maxLv; a start at or
		// above maxLv comes back unchanged.
		for(; CalcReqExp(lv, charInfo) <= exp && maxLv > lv; ++lv) {}
		
		return lv;
	}

	static public int CalcGoldPrice(int curLv, Character charInfo, bool bIncludeManagerSkill = true) 			// 골드
	{
		int defaultValue = (int)((charInfo.Ch_Value * charInfo.Ch_ExpTable) / 10000);

		if( bIncludeManagerSkill ){
			int incValueByMgrEff = Singleton<ManagementManager>.Instance.GetValueByManager(eChPosition.SP, eSKEFFECT.SK_Eff_IncSellGoldPrice);
			// The manager value is a percentage: a base of 500 with 20 gives 500 × 1.2 = 600.
			return (int)(defaultValue * (1f+incValueByMgrEff/100f) );
		} 
		else{
			return defaultValue;
		}

	}
	
    static public int	CalcGpPrice(Character charInfo) { return charInfo.Ch_Base_Gp; }			// GP
	
	static public int CalcEnchantPrice(int baseCurLv, Character matCharInfo) 	// 인챈트 가격
	{
		int price = baseCurLv * 100;
		
		if(matCharInfo.IsBonusMedium) { price += 5000; }
		
		return price;
	}

	static public int CalcEnchantExp(InvenCard matCard, bool bSameElement) {
		// Example: base exp 50, level 3 and exp 30 give (50 + 30) × 3 + 10 = 250, or 300 with a
		// matching element.
		return (int)(((matCard.CharInfo.Ch_Base_Exp + matCard.Lv * 10) * matCard.Lv + matCard.Exp / 3.0f)
					 * (bSameElement == true ? 1.2f : 1.0f));
	}

	// 스킬 효과 수치 (레벨에 따라 값 상승)

    static public float CalcSkillEffectValue(Skill skillInfo, int idx, int cardLv, int skLv) {
        // Returns before indexing, so an unlearned skill never reads SkEffectInfoList.
        if (skLv < 1) {
            return 0;
        }

        SkEffectInfo effInfo = skillInfo.SkEffectInfoList[idx];
        float fAddVal = effInfo.Sk_Card_Growth * (cardLv - 1) + effInfo.Sk_Level_Growth * (skLv - 1);
        return effInfo.Sk_Effect_Value + fAddVal;
	}

    static public int CalcSkillCoolTime(Skill skillInfo, int skLv) {
        // Each skill level past 1 cuts the cooldown by Sk_Cool_Growth as a fraction: 10 with
        // growth 0.05 at level 3 gives 10 × 0.9 = 9.
        return (int)(skillInfo.Sk_Cool * (1.0f - (skillInfo.Sk_Cool_Growth * (skLv - 1))));
	}

	static public int CalcSpiritStoneEnchantPrice(int baseCurLv, Item baseInfo) {
		return baseInfo.It_Value * baseCurLv * 100;
	}
	
	static public int CalcSpiritStoneEvolutionPrice(Item baseInfo) {
		// Doubles from 1000 for It_Value 1 up to 16000 for 5; any other value costs 0.
		switch(baseInfo.It_Value) {
			case 1: return 1000;
			case 2: return 2000;
			case 3: return 4000;
			case 4: return 8000;
			case 5: return 16000;
		}
		
		return 0;
	}
}
