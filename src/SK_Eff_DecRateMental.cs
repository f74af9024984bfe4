/*
 * Records a negative percentage effect of type SK_Eff_DecRateMental on each target card; no stat
 * is changed in this file. Both target entries reach ExeEffDecreaseRateMental, which looks up the
 * skill and computes one value shared by all cards. Per card it then keeps, replaces, stacks onto
 * or adds the matching SKCardEffect.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class SK_Eff_DecRateMental : SK_Eff_Base
{

    public SK_Eff_DecRateMental()
    {
    }


    /// <summary>
    /// Targets come from the skill's SkillTarget, which fills a new list by ref.
    /// </summary>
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
        ExeEffDecreaseRateMental(_CardSkill, TargetList, index, SkillLv);
    }


    void ExeEffDecreaseRateMental(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = DBManager.Instance.GetSkill(_CardSkill.SkillIndex);
        // Negated and scaled: a calculated 15 becomes -0.15 for every target.
        float EffectValue = -NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardInfo.data.Lv, SkillLv);
        EffectValue /= 100.0f;
        eSKEFFECT eskEffect = eSKEFFECT.SK_Eff_DecRateMental;
        foreach (Card card in TargetList)
        {
            if (!card.ValidCreateSkill(skill))
            {
                SKCardEffect SKCardEffect = card.GetPassiveSKCardEffect(eskEffect, skill.Sk_ID);
                // A more negative existing effect wins and is only refreshed, e.g. -0.25 against
                // -0.15. An existing -0.10 or an equal value is removed so the new one takes its
                // place.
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

            // This runs after any removal above. A found add-on effect takes the value through
            // SetSuperPositionSKEffect instead of a second list entry.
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
        UnityEngine.Debug.Log(String.Format("SkillEffect SK_Eff_DecRateMental Value is {0}.", EffectValue));
    }
}
