/*
 * Records an attack-steal rate as an SKCardEffect on each target card of a card skill. The targets
 * come from the skill's SkillTarget, and the list overload passes them to
 * ExeEffIncreaseRateAtkSteal. That method computes one fraction for all targets and updates each
 * card's ListSKEffect only, leaving stats and the panel untouched.
 */
using UnityEngine;

using System.Collections.Generic;

public class SK_Eff_IncRateAtkSteal : SK_Eff_Base{
    public SK_Eff_IncRateAtkSteal()
    {

    }

    public override void ExecuteSkillEffect( CardSkill _CardSkill, int index, int SkillLv)
    {
        // GetTargetList fills this list through the ref parameter.
        List<Card> TargetList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref TargetList);

        ExecuteSkillEffect(_CardSkill, TargetList, index, SkillLv);
    }
    public override void ExecuteSkillEffect( CardSkill _CardSkill, User player, int index, int SkillLv)
    {

    }
    public override void ExecuteSkillEffect( CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffIncreaseRateAtkSteal(_CardSkill, TargetList, index, SkillLv);
    }   
    private void ExeEffIncreaseRateAtkSteal( CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill _Skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillIndex);


        float EffectValue = NumValCalculator.CalcSkillEffectValue(_Skill, index, _CardSkill.CardInfo.data.Lv, SkillLv);
        // Converts the percentage to a fraction: a computed 5 becomes 0.05.
        EffectValue /= 100f;

        eSKEFFECT eFountPlus = eSKEFFECT.SK_Eff_IncRateAtkSteal;
        foreach (Card tCard in TargetList)
        {
            // If ValidCreateSkill is false, a passive effect with this kind and skill ID that is
            // at least as strong is refreshed, and the card is skipped. A weaker one is removed so
            // the new value wins.
            if (!tCard.ValidCreateSkill(_Skill))
            {
                SKCardEffect existCard = tCard.GetPassiveSKCardEffect(eFountPlus, _Skill.Sk_ID);
                if (existCard != null && existCard.EffectValue >= EffectValue)
                {
                    existCard.SetEffectRefresh(_Skill, _CardSkill);
                    continue;
                }
                else if (existCard != null)
                {
                    tCard.ListSKEffect.Remove(existCard);
                }
            }
            // An existing add-on effect absorbs the value; otherwise a new effect is created and
            // added.
            SKCardEffect existEffect = tCard.IsHaveAddOnSkillEffect( _Skill, eFountPlus);
            if (existEffect != null)
            {
                tCard.SetSuperPositionSKEffect(_CardSkill, existEffect, EffectValue);
            }
            else
            {
                SKCardEffect efIncHP = new SKCardEffect();
                efIncHP.SetSKCardEffect(_CardSkill, eFountPlus, EffectValue, tCard, null);
                tCard.ListSKEffect.Add( efIncHP);
            }
        }

        // Logs the final fraction once after the loop, even when there were no targets.
        Debug.Log(string.Format("SkillEffect SK_Eff_IncRateATKSTEAL Value is {0}.",EffectValue));
    }    
}
