/*
 * Adds an action-speed SKCardEffect to each target card of a card skill, storing the skill value
 * as a fraction of 100. The entry overload fetches targets from SkillTarget, and the list overload
 * hands them to ExeEffIncreaseRateActionSpeed. That method only updates each card's ListSKEffect,
 * changes no stat directly and refreshes no panel.
 */
using UnityEngine;

using System.Collections.Generic;

public class SK_Eff_IncRateActionSpeed : SK_Eff_Base{
    public SK_Eff_IncRateActionSpeed()
    {

    }

    /// <summary>
    /// 몬스터 행동속도 스킬이펙트 실행
    /// </summary>
    public override void ExecuteSkillEffect( CardSkill _CardSkill, int index, int SkillLv)
    {
        // GetTargetList fills this empty list through the ref parameter.
        List<Card> TargetList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref TargetList);

        ExecuteSkillEffect(_CardSkill, TargetList, index, SkillLv);
    }
    public override void ExecuteSkillEffect( CardSkill _CardSkill, User player, int index, int SkillLv)
    {

    }
    public override void ExecuteSkillEffect( CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffIncreaseRateActionSpeed(_CardSkill, TargetList, index, SkillLv);
    }   
    private void ExeEffIncreaseRateActionSpeed( CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill _Skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillIndex);


        float EffectValue = NumValCalculator.CalcSkillEffectValue(_Skill, index, _CardSkill.CardInfo.data.Lv, SkillLv);
        // Converts the percentage to a fraction: a computed 20 becomes 0.2, the value both stored
        // and compared.
        EffectValue /= 100f;

        eSKEFFECT eFountPlus = eSKEFFECT.SK_Eff_IncRateActionSpeed;
        foreach (Card tCard in TargetList)
        {
            // When ValidCreateSkill is false, a passive effect of this kind and skill ID with an
            // equal or higher value is refreshed and the card skipped. A lower one is removed so
            // the new value replaces it.
            if (!tCard.ValidCreateSkill(_Skill))
            {
                SKCardEffect existCard = tCard.GetPassiveSKCardEffect(eFountPlus, _Skill.Sk_ID);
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
            // If the card already holds a matching add-on effect, SetSuperPositionSKEffect folds
            // the value into it; otherwise a new effect is added.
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
        }
        Debug.Log(string.Format("SkillEffect SK_Eff_IncRateActionSpeed Value is {0}.",EffectValue));
    }    
}
