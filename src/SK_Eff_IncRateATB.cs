/*
 * Gives each target card of a card skill an action-gauge boost. The skill's value is treated as a
 * percentage, stored as an SKCardEffect and applied at once to the card's ATB. The entry overload
 * gathers targets from SkillTarget, and the list overload passes them to ExeEffIncreaseATB. After
 * changing ATB, it asks the panel's BattleCard to redraw the gauge when a CardPanelManager exists.
 */
using UnityEngine;

using System.Collections.Generic;

public class SK_Eff_IncRateATB : SK_Eff_Base{
    public SK_Eff_IncRateATB()
    {

    }

    /// <summary>
    /// 몬스터 액션게이지 스킬이펙트 실행
    /// </summary>
    public override void ExecuteSkillEffect( CardSkill _CardSkill, int index, int SkillLv)
    {
        List<Card> TargetList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref TargetList);

        ExecuteSkillEffect(_CardSkill, TargetList, index, SkillLv);
    }
    public override void ExecuteSkillEffect( CardSkill _CardSkill, User player, int index, int SkillLv)
    {

    }
    public override void ExecuteSkillEffect( CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffIncreaseATB(_CardSkill, TargetList, index, SkillLv);
    }   
    private void ExeEffIncreaseATB( CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill _Skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillIndex);


        float EffectValue = NumValCalculator.CalcSkillEffectValue(_Skill, index, _CardSkill.CardInfo.data.Lv, SkillLv);
        // Converts the percentage to a fraction: a computed 15 becomes 0.15, and that fraction is
        // stored and compared below.
        EffectValue /= 100f;

        eSKEFFECT eFountPlus = eSKEFFECT.SK_Eff_IncRateATB;
        foreach (Card tCard in TargetList)
        {
            if (!tCard.ValidCreateSkill(_Skill))
            {
                // This effect looks for round-based passive effects through
                // GetPassiveSKCardRoundEffect rather than GetPassiveSKCardEffect. An equal or
                // stronger one is refreshed and the card skipped; a weaker one is removed.
                SKCardEffect existCard = tCard.GetPassiveSKCardRoundEffect(eFountPlus, _Skill.Sk_ID);
                if (existCard != null && existCard.EffectValue >= EffectValue)
                {
                    existCard.SetEffectRefresh(_Skill, _CardSkill);
                    continue;
                }
                else if (existCard != null)
                {
                    tCard.ListSKEffect.Remove(existCard);
                }
            }
            // An existing add-on effect merges the new value; otherwise a new effect is added to
            // ListSKEffect.
            SKCardEffect existEffect = tCard.IsHaveAddOnSkillEffect( _Skill, eFountPlus);
            if (existEffect != null)
            {
                tCard.SetSuperPositionSKEffect(_CardSkill, existEffect, EffectValue);
            }
            else
            {
                SKCardEffect efIncHP = new SKCardEffect();
                efIncHP.SetSKCardEffect(_CardSkill, eFountPlus, EffectValue, tCard, null);
                tCard.ListSKEffect.Add( efIncHP);
            }
            // The fraction is scaled by 3000 and truncated to int: 0.15 adds 450 to ATB, while
            // 0.0003 gives 0.9 and adds nothing.
            float ProcValue = 3000 * EffectValue;
            tCard.ATB += (int)ProcValue;
            User _tPlayer;
            // The target's side selects which User is used to look up its BattleCard.
            if(tCard.IsUserPlayerCard())
                _tPlayer = Singleton<BattleInfo>.Instance.UserPlayer;
            else
                _tPlayer = Singleton<BattleInfo>.Instance.RivalPlayer;

            User _currPlayer = _tPlayer;

            if(CardPanelManager.Instance != null)
            {
                BattleCard _Card = CardPanelManager.Instance.GetBattleCard(_currPlayer, tCard);            
                if(_Card != null)
                {
                    _Card.UpdateATB();                    
                }
            }



        }
        Debug.Log(string.Format("SkillEffect SK_Eff_IncRateATB Value is {0}.",EffectValue));
    }    
}
