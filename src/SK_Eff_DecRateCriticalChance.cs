/*
 * Applies a negative, percent-scaled SK_Eff_DecRateCriticalChance effect to the cards a skill
 * targets, through each card's ListSKEffect. The index/level overload fills a new list from
 * SkillTarget and passes it to the list overload, which calls the private worker. The User
 * overload has an empty body. The worker computes one value from the Skill, the card level and
 * SkillLv. It settles a same-skill passive entry per card, then either stacks onto an add-on
 * effect or appends a new SKCardEffect.
 */
using WhiteCat;

public class SK_Eff_DecRateCriticalChance : SK_Eff_Base
{
	public SK_Eff_DecRateCriticalChance()
	{ }

	override public void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
	{
        var Targets = new System.Collections.Generic.List<Card>();
		_CardSkill.SkillTarget.GetTargetList(_CardSkill, ref Targets);

		ExecuteSkillEffect(_CardSkill, Targets, index, SkillLv);
	}

	override public void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
	{ }

	public override void ExecuteSkillEffect(CardSkill _CardSkill, System.Collections.Generic.List<Card> TargetList, int index, int SkillLv)
    {
		ExeEffDecreaseRateCriticalChance(_CardSkill, TargetList, index, SkillLv);
	}

	void ExeEffDecreaseRateCriticalChance(CardSkill _CardSkill, System.Collections.Generic.List<Card> TargetList, int index, int SkillLv)
	{
		Skill mySkill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillIndex);

		#region 얻은 스킬수치대입
		// A calculated 12 ends up as -0.12 after the negation and the division by 100.
		float nEffectValue = -NumValCalculator.CalcSkillEffectValue(mySkill, index, _CardSkill.CardInfo.data.Lv, SkillLv);
		nEffectValue = nEffectValue / 100.0f;
		#endregion

		eSKEFFECT type = eSKEFFECT.SK_Eff_DecRateCriticalChance;

        foreach (Card A in TargetList)
		{
            #region 기술 씹혆어 있을때의 처리
            //기술을 카드가 가질 수 없는 것일때
            if (A.ValidCreateSkill(mySkill) == false)
            {
                //이미 효과가 이펙트되어있다면
                var isEffect = A.GetPassiveSKCardEffect(type, mySkill.Sk_ID);
                // The comparison runs on negative values: an existing -0.2 against a new -0.12 is
                // refreshed and the card skipped, while -0.05 or an equal -0.12 is removed.
                if (isEffect != null)
                {
                    //기존 이팩트가 작다면
                    if (isEffect.EffectValue < nEffectValue)
                    {
                        //갱신해준다
                        isEffect.SetEffectRefresh(mySkill, _CardSkill);
                        continue;
                    }
                    else
                    {
                        //효과를 지워준다
                        A.ListSKEffect.Remove(isEffect);
                    }
                }
            }
            #endregion
            //추가스킬인지 확인후 추가스킬이면 갯수더하기
            var isAddOn = A.IsHaveAddOnSkillEffect(mySkill, type);
			// A non-null add-on entry takes the value through SetSuperPositionSKEffect, so no
			// second entry is created for that card.
			if (isAddOn != null)
			{
				A.SetSuperPositionSKEffect(_CardSkill, isAddOn, nEffectValue);
			}
			else
			{
				var rateDiveSkill = new SKCardEffect();
				rateDiveSkill.SetSKCardEffect(_CardSkill, type, nEffectValue, A);
				A.ListSKEffect.Add(rateDiveSkill);
			}
		}
		UnityEngine.Debug.Log(string.Format("SkillEffect SK_Eff_DecRateCriticalChance Value is {0}.", nEffectValue));
	}
}
