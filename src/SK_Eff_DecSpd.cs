/*
 * Adds a flat negative effect of type SK_Eff_DecSpd to each target card; the value is not a
 * percentage and no stat is changed here. Both entry points reach ExeEffDecreaseSpd, which
 * computes one value and keeps a stronger matching passive effect. Otherwise it stacks onto an
 * add-on effect or appends a new SKCardEffect.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class SK_Eff_DecSpd : SK_Eff_Base
{

    public SK_Eff_DecSpd()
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
        ExeEffDecreaseSpd(_CardSkill, TargetList, index, SkillLv);
    }


    void ExeEffDecreaseSpd(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = DBManager.Instance.GetSkill(_CardSkill.SkillIndex);
        // The value is only negated, not divided by 100: a calculated 5 is stored as -5.
        float EffectValue = -NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardInfo.data.Lv, SkillLv);
        eSKEFFECT eskEffect = eSKEFFECT.SK_Eff_DecSpd;
        foreach (Card card in TargetList)
        {
            if (!card.ValidCreateSkill(skill))
            {
                SKCardEffect SKCardEffect = card.GetPassiveSKCardEffect(eskEffect, skill.Sk_ID);
                // An existing -8 against a new -5 is kept and refreshed, and the card is skipped.
                // An existing -3 or -5 is removed so the new value applies.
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

            // A found add-on effect receives the value by stacking; otherwise a fresh entry is
            // added.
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
        UnityEngine.Debug.Log(String.Format("SkillEffect SK_Eff_DecSpd Value is {0}.", EffectValue));
    }
}
