/*
 * Lowers each target card's HP by a share of its MaxHP and records the cut as a skill effect. Both
 * target entries end in ExeEffDecreaseRateMaxHP. It computes one fractional value for all targets
 * and keeps or replaces a matching passive effect. It then stacks onto or adds an SKCardEffect,
 * applies the HP change and refreshes the card's battle panel if one exists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class SK_Eff_DecRateMaxHP : SK_Eff_Base
{

    public SK_Eff_DecRateMaxHP()
    {
    }


    /// <summary>
    /// The list is filled by ref, so an empty selection still runs the list overload but changes no
    /// card.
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
        ExeEffDecreaseRateMaxHP(_CardSkill, TargetList, index, SkillLv);
    }


    void ExeEffDecreaseRateMaxHP(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = DBManager.Instance.GetSkill(_CardSkill.SkillIndex);
        // The value is negated, then divided by 100: a calculated 20 gives -0.2, a cut of 20
        // percent of MaxHP.
        float EffectValue = -NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardInfo.data.Lv, SkillLv);
        EffectValue /= 100.0f;
        eSKEFFECT eskEffect = eSKEFFECT.SK_Eff_DecRateMaxHP;
        foreach (Card card in TargetList)
        {
            SKCardEffect cardEffect = null;
            if (!card.ValidCreateSkill(skill))
            {
                SKCardEffect SKCardEffect = card.GetPassiveSKCardEffect(eskEffect, skill.Sk_ID);
                // Values are negative, so the smaller one is the larger cut. An existing -0.3
                // against a new -0.2 is kept and refreshed, and this card skips the HP change. An
                // existing -0.1, or an equal -0.2, is removed and replaced.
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
            if (_CardSkillEffect != null)
            {
                card.SetSuperPositionSKEffect(_CardSkill, _CardSkillEffect, EffectValue);
                cardEffect = _CardSkillEffect;
            }
            else
            {
                SKCardEffect AtkEffect = new SKCardEffect();
                AtkEffect.SetSKCardEffect(_CardSkill, eskEffect, EffectValue, card);
                card.ListSKEffect.Add(AtkEffect);
                cardEffect = AtkEffect;
            }

            // The cut is truncated toward zero and HP is floored at 0: MaxHP 1000 at -0.2 gives
            // -200, so HP 500 becomes 300 and HP 150 becomes 0.
            int iValue = (int)(card.MaxHP * EffectValue);
            int curHP = Mathf.Max(0, (int)card.HP + iValue);
            card.HP = curHP;
            User player = card.IsUserPlayerCard() ?
                Singleton<BattleInfo>.Instance.UserPlayer : Singleton<BattleInfo>.Instance.RivalPlayer;
            if (CardPanelManager.Instance != null)
            {
                var battleCard = CardPanelManager.Instance.GetBattleCard(player, card);
                if (battleCard != null)
                {
                    battleCard.InitUpdateHP();
                    var autoCon = BattleSkillManager.Instance.IsAutoPlayAfterActiveSkill(skill, null);
                    // Clearing IsEffectShow makes the animation play once per effect. An active
                    // skill shows it only when IsAutoPlayAfterActiveSkill returns non-null.
                    if (cardEffect != null && cardEffect.IsEffectShow)
                    {
                        if (skill.Sk_Type != eSkType.active
                        || (skill.Sk_Type == eSkType.active && autoCon != null))
                        {
                            battleCard.ShowRecoverHPSkillEffect(eskEffect, EffectValue);
                            cardEffect.IsEffectShow = false;
                        }
                    }
                }
            }

        }
        UnityEngine.Debug.Log(String.Format("SkillEffect SK_Eff_DecRateMaxHP Value is {0}.", EffectValue));
    }
}
