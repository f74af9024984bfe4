/*
 * Applies a negative, percent-scaled SK_Eff_DecRateDamageYellowElement effect to the cards a skill
 * targets, storing it in each card's ListSKEffect. The index/level overload fills a new list from
 * SkillTarget and forwards it to the list overload, which calls the private worker. The User
 * overload has an empty body. The worker computes one value shared by all targets. It settles a
 * same-skill passive entry per card, then either stacks onto an add-on effect or appends a new
 * SKCardEffect.
 */
using WhiteCat;

public class SK_Eff_DecRateDamageYellowElement : SK_Eff_Base
{
	public SK_Eff_DecRateDamageYellowElement()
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
		ExeEffDecRateDamageYellowElement(_CardSkill, TargetList, index, SkillLv);
	}

	void ExeEffDecRateDamageYellowElement(CardSkill _CardSkill, System.Collections.Generic.List<Card> TargetList, int index, int SkillLv)
	{
		Skill mySkill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillIndex);

		#region 얻은 스킬수치대입
		// A calculated 18 becomes -0.18 once negated and divided by 100.
		float nEffectValue = -NumValCalculator.CalcSkillEffectValue(mySkill, index, _CardSkill.CardInfo.data.Lv, SkillLv);
		nEffectValue = nEffectValue / 100.0f;
		#endregion

		eSKEFFECT type = eSKEFFECT.SK_Eff_DecRateDamageYellowElement;

        foreach (Card A in TargetList)
		{
            #region 기술 씹혆어 있을때의 처리
            //기술을 카드가 가질 수 없는 것일때
            if (A.ValidCreateSkill(mySkill) == false)
            {
                //이미 효과가 이펙트되어있다면
                var isEffect = A.GetPassiveSKCardEffect(type, mySkill.Sk_ID);
                // With a new -0.18, an existing passive -0.25 is refreshed and the card skipped.
                // An existing -0.1 or -0.18 is removed, and the card goes on to the add steps.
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
			// SetSuperPositionSKEffect merges the value into an existing add-on entry, so no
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
		UnityEngine.Debug.Log(string.Format("SkillEffect SK_Eff_DecRateDamageYellowElement Value is {0}.", nEffectValue));
	}
}
