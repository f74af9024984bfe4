/*
 * Records a spirits-rate effect on each targeted card and, when a new effect is created, raises
 * the owning side's BattleSpirits. Targets come from the skill's target selector or the caller's
 * list and reach one private worker. That worker scales the skill value, checks a passive round
 * effect, then stacks or appends.
 */
using UnityEngine;

using System.Collections.Generic;

public class SK_Eff_IncRateSpirits : SK_Eff_Base
{

    public SK_Eff_IncRateSpirits()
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
        ExeEffIncRateSpirits(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffIncRateSpirits(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill _Skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillIndex);

        float SkillEffectValue = NumValCalculator.CalcSkillEffectValue(_Skill, index, _CardSkill.CardInfo.data.Lv, SkillLv);

        // Scales the table number to a fraction, e.g. 15 becomes 0.15.
        SkillEffectValue = SkillEffectValue / 100;

        eSKEFFECT SkillEffectType = eSKEFFECT.SK_Eff_IncRateSpirits;

        foreach (Card Card in TargetList)
        {
            // Unlike the sibling effects, this check looks up the passive copy through
            // GetPassiveSKCardRoundEffect. An equal or larger stored value is refreshed and the
            // card skipped; a smaller one is removed.
            if (Card.ValidCreateSkill(_Skill) == false)
            {
                SKCardEffect CardEffect = Card.GetPassiveSKCardRoundEffect(SkillEffectType, _Skill.Sk_ID);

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

            SKCardEffect _CardEffect = Card.IsHaveAddOnSkillEffect(_Skill, SkillEffectType);

            if (_CardEffect != null)
            {
                // Stacking into an existing add-on effect does not touch BattleSpirits.
                Card.SetSuperPositionSKEffect(_CardSkill, _CardEffect, SkillEffectValue);
            }
            else
            {
                SKCardEffect NewCardEffect = new SKCardEffect();

                NewCardEffect.SetSKCardEffect(_CardSkill, SkillEffectType, SkillEffectValue, Card, null);

                User _User = null;

                if (Card.IsUserPlayerCard())
                    _User = Singleton<BattleInfo>.Instance.UserPlayer;
                else
                    _User = Singleton<BattleInfo>.Instance.RivalPlayer;

                // Multiplies back by 100 and truncates, so 0.15 adds 15 to the owner's
                // BattleSpirits. This happens only on the new-effect branch, never on refresh or
                // stacking.
                _User.BattleSpirits += (int)(SkillEffectValue * 100);

                Card.ListSKEffect.Add(NewCardEffect);
            }
        }

        Debug.Log(string.Format("SkillEffect SK_Eff_IncRateSpirits Value is {0}.", SkillEffectValue));
    }
}
