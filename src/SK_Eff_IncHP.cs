/*
 * Raises each target card's HP by a flat amount and records it as a skill effect on the card. Both
 * target entries reach the list form of ExeEffIncreaseHP, which computes one value and keeps an
 * equal or larger round-based passive effect of the same skill. Otherwise it stacks onto an add-on
 * effect or appends a new SKCardEffect. It then adds the value to HP and refreshes the card's
 * battle panel when one exists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class SK_Eff_IncHP : SK_Eff_Base
{
    public SK_Eff_IncHP()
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
        ExeEffIncreaseHP(_CardSkill, TargetList, index, SkillLv);
    }

    void ExeEffIncreaseHP(CardSkill _CardSkill, User player, int index, int SkillLv)
    {
    }

    void ExeEffIncreaseHP(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill skill = DBManager.Instance.GetSkill(_CardSkill.SkillIndex);
        // The value is unscaled: a calculated 50 adds 50 HP to each target that is not skipped.
        float EffectValue = NumValCalculator.CalcSkillEffectValue(skill, index, _CardSkill.CardInfo.data.Lv, SkillLv);
        eSKEFFECT eskEffect = eSKEFFECT.SK_Eff_IncHP;
        eRTSKEFFECT eskRTEffect = eRTSKEFFECT.SK_RT_Eff_IncHP;
        foreach (Card card in TargetList)
        {
            SKCardEffect cardEffect = null;
            if (!card.ValidCreateSkill(skill))
            {
                // This uses the round-effect lookup. An existing 50 or 80 against a new 50 is
                // refreshed and the card skipped, so HP is not raised again; an existing 30 is
                // removed.
                SKCardEffect SKCardEffect = card.GetPassiveSKCardRoundEffect(eskEffect, skill.Sk_ID);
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

            // HP is raised on both the stacking path and the new-entry path, by the full value
            // each time.
            card.HP += EffectValue;
            // The owning side decides which player's panel holds this card.
            User player = card.IsUserPlayerCard() ?
                Singleton<BattleInfo>.Instance.UserPlayer : Singleton<BattleInfo>.Instance.RivalPlayer;
            if (CardPanelManager.Instance != null)
            {
                var battleCard = CardPanelManager.Instance.GetBattleCard(player, card);
                if (battleCard != null)
                {
                    battleCard.InitUpdateHP();
                    var autoCon = BattleSkillManager.Instance.IsAutoPlayAfterActiveSkill(skill, null);
                    // The animation plays once per effect because IsEffectShow is cleared. For an
                    // active skill it also needs a non-null IsAutoPlayAfterActiveSkill result.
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

        UnityEngine.Debug.Log(String.Format("SkillEffect SK_Eff_IncHP Value is {0}.", EffectValue));

    }
}
