/*
 * Places a flat positive effect of type SK_Eff_IncAtkSteal on each target card, with no stat set
 * in this file. Either entry reaches ExeEffIncreaseAtkSteal, which computes one raw value for
 * every target and lets an equal or larger passive effect of the same skill stand. Otherwise it
 * stacks onto an add-on effect or appends a new SKCardEffect.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class SK_Eff_IncAtkSteal : SK_Eff_Base
{

    public SK_Eff_IncAtkSteal()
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
        ExeEffIncreaseAtkSteal(_CardSkill, TargetList, index, SkillLv);
    }

    void ExeEffIncreaseAtkSteal(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = DBManager.Instance.GetSkill(_CardSkill.SkillIndex);
        // The value is used as calculated, with no negation or division: 8 stays 8.
        float EffectValue = NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardInfo.data.Lv, SkillLv);
        eSKEFFECT eskEffect = eSKEFFECT.SK_Eff_IncAtkSteal;
        foreach (Card card in TargetList)
        {
            if (!card.ValidCreateSkill(skill))
            {
                SKCardEffect SKCardEffect = card.GetPassiveSKCardEffect(eskEffect, skill.Sk_ID);
                // An existing 8 or 10 against a new 8 is refreshed and the card is skipped; an
                // existing 6 is removed first.
                if (SKCardEffect != null
                    && SKCardEffect.EffectValue >= EffectValue)
                {
                    SKCardEffect.SetEffectRefresh(skill, _CardSkill);
                    continue;
                }
                else if (SKCardEffect != null)
                {
                    card.ListSKEffect.Remove(SKCardEffect);
                }
            }

            // This lookup runs after any removal; a hit stacks the value and a miss creates the
            // card's new entry.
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

        UnityEngine.Debug.Log(String.Format("SkillEffect SK_Eff_IncAtkSteal Value is {0}.", EffectValue));
    }
}
