/*
 * Adds a critical-chance SKCardEffect to each target card of a card skill. Targets come from the
 * skill's SkillTarget, and the list overload passes them to ExeEffIncreaseRateCriticalChance. That
 * method computes one fraction from the skill, the caster's level and the skill level, then
 * records it in each card's ListSKEffect without touching stats or the panel.
 */
using UnityEngine;

using System.Collections.Generic;

public class SK_Eff_IncRateCriticalChance : SK_Eff_Base{
    public SK_Eff_IncRateCriticalChance()
    {

    }

    /// <summary>
    /// 몬스터 치명타확률 스킬이펙트 실행
    /// </summary>
    public override void ExecuteSkillEffect( CardSkill _CardSkill, int index, int SkillLv)
    {
        // GetTargetList fills this list through ref.
        List<Card> TargetList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref TargetList);

        ExecuteSkillEffect(_CardSkill, TargetList, index, SkillLv);
    }
    public override void ExecuteSkillEffect( CardSkill _CardSkill, User player, int index, int SkillLv)
    {

    }
    public override void ExecuteSkillEffect( CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffIncreaseRateCriticalChance(_CardSkill, TargetList, index, SkillLv);
    }   
    private void ExeEffIncreaseRateCriticalChance( CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill _Skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillIndex);


        float EffectValue = NumValCalculator.CalcSkillEffectValue(_Skill, index, _CardSkill.CardInfo.data.Lv, SkillLv);
        // Converts the percentage to a fraction: a computed 12 becomes 0.12.
        EffectValue /= 100f;

        eSKEFFECT eFountPlus = eSKEFFECT.SK_Eff_IncRateCriticalChance;
        foreach (Card tCard in TargetList)
        {
            // If ValidCreateSkill is false, an existing passive effect of equal or larger value is
            // refreshed and the card skipped. A smaller one is removed so the new value applies.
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
            // An existing add-on effect takes the value through SetSuperPositionSKEffect;
            // otherwise a new effect is created and added.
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
        
        // Logs the fraction once after every target has been handled.
        Debug.Log(string.Format("SkillEffect SK_Eff_IncRateCriticalChance Value is {0}.",EffectValue));
    }    
}
