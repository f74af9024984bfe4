/*
 * Applies a negative percentage spirits effect to each target card and, when a new effect entry is
 * created, lowers the owning player's BattleSpirits. Both target entries reach
 * ExeEffDecRateSpirits, which computes one value and settles any clash with a round-based passive
 * effect of the same skill. It then stacks onto an add-on effect or creates a new SKCardEffect.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class SK_Eff_DecRateSpirits : SK_Eff_Base
{

    public SK_Eff_DecRateSpirits()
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
        ExeEffDecRateSpirits(_CardSkill, TargetList, index, SkillLv);
    }

    void ExeEffDecRateSpirits(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = DBManager.Instance.GetSkill(_CardSkill.SkillIndex);
        // A calculated 15 becomes -0.15 after negation and division by 100.
        float EffectValue = -NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardInfo.data.Lv, SkillLv);
        EffectValue /= 100.0f;
        eSKEFFECT eskEffect = eSKEFFECT.SK_Eff_DecRateSpirits;
        foreach (Card card in TargetList)
        {
            if (!card.ValidCreateSkill(skill))
            {
                // This uses GetPassiveSKCardRoundEffect for the lookup. A more negative existing
                // value is kept and refreshed; an equal or weaker one is removed.
                SKCardEffect SKCardEffect
                    = card.GetPassiveSKCardRoundEffect(eskEffect, skill.Sk_ID);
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

            SKCardEffect _CardSkillEffect
                = card.IsHaveAddOnSkillEffect(skill, eSKEFFECT.SK_Eff_DecRateSpirits);
            if (_CardSkillEffect != null)
            {
                // On the stacking path BattleSpirits is not changed; only the branch that creates
                // a new entry changes it.
                card.SetSuperPositionSKEffect(_CardSkill, _CardSkillEffect, EffectValue);
            }
            else
            {
                SKCardEffect SpiritEffect = new SKCardEffect();
                SpiritEffect.SetSKCardEffect(_CardSkill, eskEffect, EffectValue, card);
                User player = card.IsUserPlayerCard() ?
                    Singleton<BattleInfo>.Instance.UserPlayer : Singleton<BattleInfo>.Instance.RivalPlayer;
                // Scales back to whole points and truncates, so -0.15 adds -15. This happens once
                // per newly created effect, so several targets on one side lower that side's
                // spirits several times.
                player.BattleSpirits += (int)(EffectValue * 100);
                card.ListSKEffect.Add(SpiritEffect);
            }
        }
        UnityEngine.Debug.Log(String.Format("SkillEffect SK_Eff_DecRateSpirits Value is {0}.", EffectValue));
    }
}
