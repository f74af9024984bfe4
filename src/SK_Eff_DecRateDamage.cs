/*
 * Applies a negative, percent-scaled SK_Eff_DecRateDamage effect to the cards a skill targets,
 * through each card's ListSKEffect. The index/level overload fills a new list from SkillTarget and
 * passes it to the list overload, which calls the private worker. The User overload is empty. The
 * worker computes one value for all targets and settles a same-skill passive entry on cards
 * failing ValidCreateSkill. It then appends a new SKCardEffect directly, with no add-on stacking
 * step.
 */
using WhiteCat;

public class SK_Eff_DecRateDamage : SK_Eff_Base
{
	public SK_Eff_DecRateDamage()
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
		ExeEffDecreaseRateDamageToMe(_CardSkill, TargetList, index, SkillLv);
	}

	void ExeEffDecreaseRateDamageToMe(CardSkill _CardSkill, System.Collections.Generic.List<Card> TargetList, int index, int SkillLv)
	{
		Skill mySkill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillIndex);

		#region 얻은 스킬수치대입
		// A calculated 8 becomes -0.08 once negated and divided by 100.
		float nEffectValue = -NumValCalculator.CalcSkillEffectValue(mySkill, index, _CardSkill.CardInfo.data.Lv, SkillLv);
		nEffectValue = nEffectValue / 100.0f;
		#endregion

		eSKEFFECT type = eSKEFFECT.SK_Eff_DecRateDamage;

        foreach (Card A in TargetList)
		{
            #region 기술 씹혆어 있을때의 처리
            //기술을 카드가 가질 수 없는 것일때
            if (A.ValidCreateSkill(mySkill) == false)
            {
                //이미 효과가 이펙트되어있다면
                var isEffect = A.GetPassiveSKCardEffect(type, mySkill.Sk_ID);
                // Against a new -0.08, an existing passive -0.15 is refreshed and the card
                // skipped. An existing -0.05 or -0.08 is removed first.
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
            // No check for an existing entry of this type or for an add-on is made, so each card
            // that reaches this point gets a new entry added.
            var rateDiveSkill = new SKCardEffect();
			rateDiveSkill.SetSKCardEffect(_CardSkill, type, nEffectValue, A);
			A.ListSKEffect.Add(rateDiveSkill);
		}
		UnityEngine.Debug.Log(string.Format("SkillEffect SK_Eff_DecRateDamage Value is {0}.", nEffectValue));
	}
}
