/*
 * Gives each target card a flat positive effect of type SK_Eff_IncDef; no defence stat is written
 * here. Both entry points reach ExeEffIncreaseDef, which computes the value once and keeps a
 * matching passive effect that is at least as large. Otherwise it stacks onto an add-on effect or
 * appends a new SKCardEffect to ListSKEffect.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class SK_Eff_IncDef : SK_Eff_Base
{

    public SK_Eff_IncDef()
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
        ExeEffIncreaseDef(_CardSkill, TargetList, index, SkillLv);
    }

    void ExeEffIncreaseDef(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = DBManager.Instance.GetSkill(_CardSkill.SkillIndex);
        // This is the raw calculated value, not a fraction: 12 is stored as 12.
        float EffectValue = NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardInfo.data.Lv, SkillLv);
        eSKEFFECT eskEffect = eSKEFFECT.SK_Eff_IncDef;
        foreach (Card card in TargetList)
        {
            if (!card.ValidCreateSkill(skill))
            {
                SKCardEffect SKCardEffect = card.GetPassiveSKCardEffect(eskEffect, skill.Sk_ID);
                // Ties favour the old effect. An existing 12 or 15 against a new 12 is refreshed
                // and this card skipped; an existing 9 is removed and replaced.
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

            // This is checked after the passive clash is settled; a found add-on absorbs the
            // value, otherwise a fresh entry is created.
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

        UnityEngine.Debug.Log(String.Format("SkillEffect SK_Eff_IncDef Value is {0}.", EffectValue));
    }
}
