/*
 * Records a speed-increase effect from a card skill on each targeted card, keeping the computed
 * value unscaled. Targets come from the skill's target selector or the caller's list and reach the
 * private worker. Per card, the worker refreshes a stronger passive copy, stacks onto an existing
 * add-on effect, or appends a new one.
 */
using UnityEngine;

using System.Collections.Generic;

public class SK_Eff_IncSpd : SK_Eff_Base
{

    public SK_Eff_IncSpd()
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
        ExeEffIncreaseSpd(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffIncreaseSpd(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill _Skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillIndex);

        // There is no division by 100 here, so a computed 10 is stored and compared as 10.
        float SkillEffectValue = NumValCalculator.CalcSkillEffectValue(_Skill, index, _CardSkill.CardInfo.data.Lv, SkillLv);

        eSKEFFECT SkillEffectType = eSKEFFECT.SK_Eff_IncSpd;

        foreach (Card Card in TargetList)
        {
            // If the card cannot create the skill, a same-type, same-skill passive copy at least
            // as large is refreshed and the card skipped. A smaller one is removed, e.g. stored 5
            // against new 10.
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

        Debug.Log(string.Format("SkillEffect SK_Eff_IncSpd Value is {0}.", SkillEffectValue));
    }
}
