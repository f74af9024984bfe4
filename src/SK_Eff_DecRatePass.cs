/*
 * Places a negative percentage effect of type SK_Eff_DecRatePass on every card the skill targets,
 * changing no stat directly here. Calls with or without a target list end in
 * ExeEffDecreaseRatePass. It computes the value once and resolves any clash with a passive effect
 * of the same skill. It then stacks onto an add-on effect or appends a new SKCardEffect to
 * ListSKEffect.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SK_Eff_DecRatePass : SK_Eff_Base
{

    public SK_Eff_DecRatePass()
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
        ExeEffDecreaseRatePass(_CardSkill, TargetList, index, SkillLv);
    }


    void ExeEffDecreaseRatePass(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = DBManager.Instance.GetSkill(_CardSkill.SkillIndex);
        // The sign is flipped and the value divided by 100, so 30 becomes -0.3.
        float EffectValue = -NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardInfo.data.Lv, SkillLv);
        EffectValue /= 100.0f;
        eSKEFFECT eskEffect = eSKEFFECT.SK_Eff_DecRatePass;
        foreach (Card card in TargetList)
        {
            if (!card.ValidCreateSkill(skill))
            {
                SKCardEffect SKCardEffect = card.GetPassiveSKCardEffect(eskEffect, skill.Sk_ID);
                // The lower value is the stronger reduction. An existing -0.4 beats a new -0.3, is
                // refreshed, and the card is skipped; an existing -0.2 or -0.3 is removed first.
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

            SKCardEffect _CardSkillEffect = card.IsHaveAddOnSkillEffect(skill, eskEffect);

            // A non-null add-on gets the value via SetSuperPositionSKEffect, and no new entry is
            // appended.
            if (_CardSkillEffect != null)
            {
                card.SetSuperPositionSKEffect(_CardSkill, _CardSkillEffect, EffectValue);
            }
            else
            {
                SKCardEffect AtkEffect = new SKCardEffect();
                AtkEffect.SetSKCardEffect(_CardSkill, eSKEFFECT.SK_Eff_DecRatePass, EffectValue, card);
                card.ListSKEffect.Add(AtkEffect);
            }
        }
        UnityEngine.Debug.Log(String.Format("SkillEffect SK_Eff_DecRatePass Value is {0}.", EffectValue));
    }
}
