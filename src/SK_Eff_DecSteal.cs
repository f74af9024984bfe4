/*
 * Puts a flat negative effect of type SK_Eff_DecSteal on each target card, changing no stat in
 * this file. The target-resolving entry builds the list from SkillTarget, and both entries reach
 * ExeEffDecreaseSteal. That method computes the value once and, per card, refreshes a stronger
 * matching passive effect or replaces a weaker one before stacking or appending an SKCardEffect.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class SK_Eff_DecSteal : SK_Eff_Base
{

    public SK_Eff_DecSteal()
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
        ExeEffDecreaseSteal(_CardSkill, TargetList, index, SkillLv);
    }


    void ExeEffDecreaseSteal(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = DBManager.Instance.GetSkill(_CardSkill.SkillIndex);
        // Negated without scaling, so 12 becomes -12.
        float EffectValue = -NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardInfo.data.Lv, SkillLv);
        eSKEFFECT eskEffect = eSKEFFECT.SK_Eff_DecSteal;
        foreach (Card card in TargetList)
        {
            if (!card.ValidCreateSkill(skill))
            {
                SKCardEffect SKCardEffect = card.GetPassiveSKCardEffect(eskEffect, skill.Sk_ID);
                // Lower is stronger here: an existing -20 beats a new -12 and only gets refreshed,
                // while an existing -12 or above is removed.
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

            // This is checked only after the passive clash is settled; a hit stacks the value and
            // a miss appends a new entry.
            SKCardEffect _CardSkillEffect = card.IsHaveAddOnSkillEffect(skill, eskEffect);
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
        UnityEngine.Debug.Log(String.Format("SkillEffect SK_Eff_DecSteal Value is {0}.", EffectValue));
    }
}
