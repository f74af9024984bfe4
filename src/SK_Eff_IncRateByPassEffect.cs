/*
 * Adds an SKCardEffect of the by-pass-effect kind to each target card of a card skill, storing the
 * skill value as a fraction. The entry overload collects targets from SkillTarget, and the list
 * overload hands them to ExeEffIncreaseRateByPassEffect. For each card that method refreshes,
 * replaces, merges or adds an effect in ListSKEffect, and it changes no stat or panel.
 */
using UnityEngine;

using System.Collections.Generic;

public class SK_Eff_IncRateByPassEffect : SK_Eff_Base{
    public SK_Eff_IncRateByPassEffect()
    {

    }

    public override void ExecuteSkillEffect( CardSkill _CardSkill, int index, int SkillLv)
    {
        // GetTargetList fills this empty list through ref.
        List<Card> TargetList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref TargetList);

        ExecuteSkillEffect(_CardSkill, TargetList, index, SkillLv);
    }
    public override void ExecuteSkillEffect( CardSkill _CardSkill, User player, int index, int SkillLv)
    {

    }
    public override void ExecuteSkillEffect( CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffIncreaseRateByPassEffect(_CardSkill, TargetList, index, SkillLv);
    }   
    private void ExeEffIncreaseRateByPassEffect( CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill _Skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillIndex);


        float EffectValue = NumValCalculator.CalcSkillEffectValue(_Skill, index, _CardSkill.CardInfo.data.Lv, SkillLv);
        // Converts the percentage to a fraction: a computed 30 becomes 0.3.
        EffectValue /= 100f;

        eSKEFFECT eFountPlus = eSKEFFECT.SK_Eff_IncRateByPassEffect;
        foreach (Card tCard in TargetList)
        {
            // When ValidCreateSkill is false, an existing passive effect with an equal or greater
            // value is refreshed and the card skipped. A lesser one is removed before the new
            // value goes on.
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
            // A matching add-on effect merges the value through SetSuperPositionSKEffect;
            // otherwise a new effect is appended.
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
        
        Debug.Log(string.Format("SkillEffect SK_Eff_IncRateByPassEffect Value is {0}.",EffectValue));
    }    
}
