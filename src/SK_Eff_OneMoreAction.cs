/*
 * Grants a targeted card an extra action by recording an effect, filling its ATB to c_nMaxATB and
 * setting HaveOneMoreAction. Targets come from the skill's target selector or the caller's list
 * and reach the private worker. The worker keeps the value unscaled, skips cards already flagged,
 * then refreshes the on-screen ATB when a panel exists.
 */
using UnityEngine;

using System.Collections.Generic;

public class SK_Eff_OneMoreAction : SK_Eff_Base
{

    public SK_Eff_OneMoreAction()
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
        ExeEffOneMoreAction(_CardSkill, TargetList, index, SkillLv);
    }

    private void ExeEffOneMoreAction(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill _Skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillIndex);

        float SkillEffectValue = NumValCalculator.CalcSkillEffectValue(_Skill, index, _CardSkill.CardInfo.data.Lv, SkillLv);

        eSKEFFECT SkillEffectType = eSKEFFECT.SK_Eff_OneMoreAction;

        foreach (Card Card in TargetList)
        {
            // A card that already has the flag gets no second grant, so its effect list and ATB
            // are left as they are.
            if (Card.HaveOneMoreAction)
                continue;

            // A same-type, same-skill passive copy at least as large is refreshed and the card
            // skipped, ATB fill included. A smaller one is removed.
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

            #region Update ATB And Update ATB's Value.

            // Fills ATB to its maximum constant so the card is ready to act again.
            Card.ATB = Card.c_nMaxATB;

            // This flag makes the check at the top of the loop skip the card on later grants.
            Card.HaveOneMoreAction = true;

            User _User = null;

            if (Card.IsUserPlayerCard())
                _User = Singleton<BattleInfo>.Instance.UserPlayer;
            else
                _User = Singleton<BattleInfo>.Instance.RivalPlayer;

            // Without a panel manager the ATB change still stands; only the visual update is
            // skipped.
            if (CardPanelManager.Instance != null)
            {
                BattleCard _BattleCard = CardPanelManager.Instance.GetBattleCard(_User, Card);

                if (_BattleCard != null)
                    _BattleCard.UpdateATB();
            }

            #endregion
        }

        Debug.Log(string.Format("SkillEffect SK_Eff_OneMoreAction Value is {0}.", SkillEffectValue));
    }
}
