/*
 * Records a max-HP-rate effect on each targeted card and adds a share of the card's MaxHP to its
 * current HP. The no-list entry asks the skill's target selector for cards and forwards them to
 * the list overload, which calls one private worker. The worker reads the skill from the DBManager
 * singleton and scales its value. For each card it then refreshes a stronger passive copy, stacks
 * onto an existing add-on effect, or appends a new effect. After that it refreshes the on-screen
 * card when a panel manager exists.
 */
using UnityEngine;

using System.Collections.Generic;

public class SK_Eff_IncRateMaxHP : SK_Eff_Base
{

    public SK_Eff_IncRateMaxHP()
    {
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
    {
        // Filled through ref by the skill's target selector; if it stays empty, the worker loop
        // does nothing and only the log line runs.
        List<Card> TargetList = new List<Card>();

        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref TargetList);

        ExecuteSkillEffect(_CardSkill, TargetList, index, SkillLv);
    }

    /// <summary>
    /// Player-targeted calls have no effect here; this effect acts only through the card-list
    /// overloads.
    /// </summary>
    public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
    {
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffIncreaseRateMaxHP(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffIncreaseRateMaxHP(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill _Skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillIndex);

        float SkillEffectValue = NumValCalculator.CalcSkillEffectValue(_Skill, index, _CardSkill.CardInfo.data.Lv, SkillLv);

        // Converts the table number to a fraction, so 50 becomes 0.5 and the HP gain below is half
        // of MaxHP.
        SkillEffectValue = SkillEffectValue / 100;

        eSKEFFECT SkillEffectType = eSKEFFECT.SK_Eff_IncRateMaxHP;

        foreach (Card Card in TargetList)
        {
            SKCardEffect mEffect = null;

            // When the card cannot create this skill, a passive copy with the same type and skill
            // ID decides the outcome. A stored value equal or larger is only refreshed and the
            // card is skipped, HP gain included. A smaller one is removed so the new value
            // replaces it: stored 0.5 against new 0.3 refreshes, while stored 0.2 against new 0.3
            // is removed.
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

            // An existing add-on effect of this type from the skill receives the value through
            // SetSuperPositionSKEffect; otherwise a new effect is built and appended. Both
            // branches set mEffect for the display step.
            SKCardEffect _CardEffect = Card.IsHaveAddOnSkillEffect(_Skill, SkillEffectType);

            if (_CardEffect != null)
            {
                Card.SetSuperPositionSKEffect(_CardSkill, _CardEffect, SkillEffectValue);
                mEffect = _CardEffect;
            }
            else
            {
                SKCardEffect NewCardEffect = new SKCardEffect();

                NewCardEffect.SetSKCardEffect(_CardSkill, SkillEffectType, SkillEffectValue, Card, null);

                Card.ListSKEffect.Add(NewCardEffect);

                mEffect = NewCardEffect;
            }

            #region Increase MaxHP And Update BattleCard.

            // The int cast truncates: MaxHP 999 at 0.5 gives 499.5, so 499 HP is added.
            int SetPlusHpValue = (int)(Card.MaxHP * SkillEffectValue);

            Card.HP += SetPlusHpValue;

            User _User = null;

            // Picks the side that owns the card so the panel lookup searches that player's cards.
            if (Card.IsUserPlayerCard())
                _User = Singleton<BattleInfo>.Instance.UserPlayer;
            else
                _User = Singleton<BattleInfo>.Instance.RivalPlayer;

            // Without a panel manager the HP change still stands; only the visual refresh is
            // skipped.
            if (CardPanelManager.Instance != null)
            {
                BattleCard _BattleCard = CardPanelManager.Instance.GetBattleCard(_User, Card);

                if (_BattleCard != null)
                {
                    _BattleCard.InitUpdateHP();

                    SK_Con_Base _ActiveSKCon = BattleSkillManager.Instance.IsAutoPlayAfterActiveSkill(_Skill, null);

                    if (mEffect != null && mEffect.IsEffectShow)
                    {
                        // Non-active skills show the effect; active skills show it only when
                        // IsAutoPlayAfterActiveSkill returned a condition. The flag is cleared
                        // after showing, so a later pass sees it false unless something resets it.
                        if (_Skill.Sk_Type != eSkType.active || (_Skill.Sk_Type == eSkType.active && _ActiveSKCon != null))
                        {
                            _BattleCard.ShowRecoverHPSkillEffect(SkillEffectType, SkillEffectValue);
                            mEffect.IsEffectShow = false;
                        }
                    }
                }
            }

            #endregion
        }

        Debug.Log(string.Format("SkillEffect SK_Eff_IncRateMaxHP Value is {0}.", SkillEffectValue));
    }
}
