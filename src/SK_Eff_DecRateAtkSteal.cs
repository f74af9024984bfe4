/*
 * Applies a negative, percent-scaled SK_Eff_DecRateAtkSteal effect to the cards a skill targets,
 * through each card's ListSKEffect. The index/level overload fills a new list from SkillTarget and
 * passes it to the list overload, which calls the private worker. The User overload has an empty
 * body. The worker computes one value shared by all targets. For each card it then settles a
 * matching passive entry and any entry of the same type, and finally either stacks onto an add-on
 * effect or appends a new SKCardEffect.
 */
using WhiteCat;

public class SK_Eff_DecRateAtkSteal : SK_Eff_Base
{
	public SK_Eff_DecRateAtkSteal()
	{ }

	override public void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
	{
        var Targets = new System.Collections.Generic.List<Card>();
		_CardSkill.SkillTarget.GetTargetList(_CardSkill, ref Targets);

		ExecuteSkillEffect(_CardSkill, Targets, index, SkillLv);
	}

	override public void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
	{}

	public override void ExecuteSkillEffect(CardSkill _CardSkill, System.Collections.Generic.List<Card> TargetList, int index, int SkillLv)
    {
		ExeEffDecreaseRateAtkSteal(_CardSkill, TargetList, index, SkillLv);
	}

	void ExeEffDecreaseRateAtkSteal(CardSkill _CardSkill, System.Collections.Generic.List<Card> TargetList, int index, int SkillLv)
	{
		Skill mySkill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillIndex);

        #region 얻은 스킬수치대입
		// Negating and then dividing by 100 turns a calculated 15 into -0.15, and every comparison
		// below works on this negative form.
		float nEffectValue = -NumValCalculator.CalcSkillEffectValue(mySkill, index, _CardSkill.CardInfo.data.Lv, SkillLv);
		nEffectValue = nEffectValue / 100.0f;
		#endregion

        eSKEFFECT type = eSKEFFECT.SK_Eff_DecRateAtkSteal;

        foreach (Card A in TargetList)
		{
            #region 기술 씹혆어 있을때의 처리
            //기술을 카드가 가질 수 없는 것일때
            if (A.ValidCreateSkill(mySkill) == false)
            {
                //이미 효과가 이펙트되어있다면
                var isEffect = A.GetPassiveSKCardEffect(type, mySkill.Sk_ID);
                // A passive entry holding -0.20 against a new -0.15 passes the check, is
                // refreshed, and the card is skipped. An entry of -0.10, or an equal -0.15, is
                // removed and the card goes on to the steps below.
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

            //기존에 같은 리스트에 존재하는 효과인지 확인
            var sk = A.GetSKCardEffect(type);
            // Only this effect type also checks for any entry of the type, not just passive ones.
            // Against a new -0.15, an existing -0.10 is removed and replaced, while -0.15 or -0.20
            // makes the loop skip the card.
            if(sk != null)
            {
                //현재 밸류가 기존 밸류보다 큰지확인
                if (sk.EffectValue > nEffectValue)
                {
                    //큰것이다
                    //스킬 삭제후 재대입
                    A.ListSKEffect.Remove(sk);
                }
                else
                {
                    //적은거면 넘어간다
                    continue;
                }
            }

			//추가스킬인지 확인후 추가스킬이면 갯수더하기
			var isAddOn = A.IsHaveAddOnSkillEffect(mySkill, type);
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
		// Runs once after the loop, even when the target list is empty.
		UnityEngine.Debug.Log(string.Format("SkillEffect SK_Eff_DecRateATKSTEAL Value is {0}.", nEffectValue));
	}
}
