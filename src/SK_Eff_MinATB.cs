/*
 * Records a MinATB effect from a card skill on each targeted card; no card stat is changed here.
 * Targets come from the skill's target selector or the caller's list and reach the private worker.
 * That worker scales the value and, per card, refreshes a stronger passive copy, stacks onto an
 * existing add-on effect, or appends a new one.
 */
using UnityEngine;

using System.Collections.Generic;

public class SK_Eff_MinATB : SK_Eff_Base
{

    public SK_Eff_MinATB()
    {
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
    {
        // Filled through ref by the target selector; empty means only the log line runs.
        List<Card> TargetList = new List<Card>();

        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref TargetList);

        ExecuteSkillEffect(_CardSkill, TargetList, index, SkillLv);
    }

    /// <summary>
    /// Player-targeted calls do nothing for this effect.
    /// </summary>
    public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
    {
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffMinATB(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffMinATB(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill _Skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillIndex);

        float SkillEffectValue = NumValCalculator.CalcSkillEffectValue(_Skill, index, _CardSkill.CardInfo.data.Lv, SkillLv);

        // Turns the table number into a fraction: 40 becomes 0.4, and the comparison below uses
        // this scaled value.
        SkillEffectValue = SkillEffectValue / 100;

        eSKEFFECT SkillEffectType = eSKEFFECT.SK_Eff_MinATB;

        foreach (Card Card in TargetList)
        {
            // If the card cannot create the skill, a same-type, same-skill passive copy at least
            // as large is refreshed and the card skipped. A smaller one is removed so the new
            // value applies.
            if (Card.ValidCreateSkill(_Skill) == false)
            {
                SKCardEffect CardEffect = Card.GetPassiveSKCardEffect(SkillEffectType, _Skill.Sk_ID);

                if (CardEffect != null)
                {
                    if (CardEffect.EffectValue >= SkillEffectValue)
                    {
                        CardEffect.SetEffectRefresh(_Skill, _CardSkill);
                        continue;
                    }
                    else
                    {
                        Card.ListSKEffect.Remove(CardEffect);
                    }
                }
            }

            // Stacks into an existing add-on effect of this type from the skill, or else appends a
            // fresh one.
            SKCardEffect _CardEffect = Card.IsHaveAddOnSkillEffect(_Skill, SkillEffectType);

            if (_CardEffect != null)
            {
                Card.SetSuperPositionSKEffect(_CardSkill, _CardEffect, SkillEffectValue);
            }
            else
            {
                SKCardEffect NewCardEffect = new SKCardEffect();

                NewCardEffect.SetSKCardEffect(_CardSkill, SkillEffectType, SkillEffectValue, Card, null);

                Card.ListSKEffect.Add(NewCardEffect);
            }
        }

        Debug.Log(string.Format("SkillEffect SK_Eff_MinATB Value is {0}.", SkillEffectValue));
    }
}
