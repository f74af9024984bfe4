/*
 * Gives each target card a negative percentage effect of type SK_Eff_DecRateSteal, with no stat
 * changed in this file. Either entry point ends in ExeEffDecreaseRateSteal, which computes the
 * value once per call and lets a stronger existing passive effect of the same skill stand.
 * Otherwise it stacks onto an add-on effect or appends a new SKCardEffect.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class SK_Eff_DecRateSteal : SK_Eff_Base
{

    public SK_Eff_DecRateSteal()
    {
    }


    public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
    {
        List<Card> targetList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref targetList);
        ExecuteSkillEffect(_CardSkill, targetList, index, SkillLv);
    }
    public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
    {
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffDecreaseRateSteal(_CardSkill, TargetList, index, SkillLv);
    }


    void ExeEffDecreaseRateSteal(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = DBManager.Instance.GetSkill(_CardSkill.SkillIndex);
        // Negated and divided by 100: 10 gives -0.1.
        float EffectValue = -NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardInfo.data.Lv, SkillLv);
        EffectValue /= 100.0f;
        eSKEFFECT eskEffect = eSKEFFECT.SK_Eff_DecRateSteal;
        foreach (Card card in TargetList)
        {
            if (!card.ValidCreateSkill(skill))
            {
                SKCardEffect SKCardEffect = card.GetPassiveSKCardEffect(eskEffect, skill.Sk_ID);
                // The comparison is on negative numbers. An existing -0.2 against a new -0.1 keeps
                // and refreshes the old entry and skips this card; an existing -0.05 or -0.1 is
                // removed and replaced.
                if (SKCardEffect != null
                    && SKCardEffect.EffectValue < EffectValue)
                {
                    SKCardEffect.SetEffectRefresh(skill, _CardSkill);
                    continue;
                }
                else if (SKCardEffect != null)
                {
                    card.ListSKEffect.Remove(SKCardEffect);
                }
            }

            // This lookup runs after any removal; only the branch with no add-on effect grows
            // ListSKEffect.
            SKCardEffect _CardSkillEffect = card.IsHaveAddOnSkillEffect(skill, eSKEFFECT.SK_Eff_DecRateSteal);
            if (_CardSkillEffect != null)
            {
                card.SetSuperPositionSKEffect(_CardSkill, _CardSkillEffect, EffectValue);
            }
            else
            {
                SKCardEffect AtkEffect = new SKCardEffect();
                AtkEffect.SetSKCardEffect(_CardSkill, eskEffect, EffectValue, card);
                card.ListSKEffect.Add(AtkEffect);
            }
        }
        UnityEngine.Debug.Log(String.Format("SkillEffect SK_Eff_DecRateSteal Value is {0}.", EffectValue));
    }
}
