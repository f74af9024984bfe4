/*
 * Attaches a positive percentage effect of type SK_Eff_IncATKByRateTEC to every target card, with
 * no stat altered here. Calls with or without a target list run ExeEffIncATKByRateTEC, which
 * derives one value per call and leaves a matching passive effect in place when it is not smaller.
 * Otherwise it stacks onto an add-on effect or appends a new SKCardEffect.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class SK_Eff_IncATKByRateTEC : SK_Eff_Base
{

    public SK_Eff_IncATKByRateTEC()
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
        ExeEffIncATKByRateTEC(_CardSkill, TargetList, index, SkillLv);
    }

    void ExeEffIncATKByRateTEC(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = DBManager.Instance.GetSkill(_CardSkill.SkillIndex);
        // A calculated 40 becomes 0.4 after division by 100.
        float EffectValue = NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardInfo.data.Lv, SkillLv);
        EffectValue /= 100.0f;
        eSKEFFECT eskEffect = eSKEFFECT.SK_Eff_IncATKByRateTEC;
        foreach (Card card in TargetList)
        {
            if (!card.ValidCreateSkill(skill))
            {
                SKCardEffect SKCardEffect = card.GetPassiveSKCardEffect(eskEffect, skill.Sk_ID);
                // An existing 0.4 or higher against a new 0.4 is only refreshed and this card
                // skipped. An existing 0.35 is removed so the larger value can apply.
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

            // This runs after any removal. When an add-on effect exists, the value is stacked onto
            // it instead of adding a second entry.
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
        UnityEngine.Debug.Log(String.Format("SkillEffect SK_Eff_IncATKByRateTEC Value is {0}.", EffectValue));
    }
}
