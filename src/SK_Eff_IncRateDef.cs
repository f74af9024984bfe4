/*
 * Adds a defense-rate SKCardEffect to each target card of a card skill. The targets come from the
 * skill's SkillTarget, and the list overload hands them to ExeEffIncreaseRateDef. That method
 * computes one fraction for all targets and settles it against each card's existing effects in
 * ListSKEffect. No stat or panel is changed here.
 */
using UnityEngine;

using System.Collections.Generic;

public class SK_Eff_IncRateDef : SK_Eff_Base{
    public SK_Eff_IncRateDef()
    {

    }

    /// <summary>
    ///  몬스터 방어력상승 스킬이펙트 실행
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
        ExeEffIncreaseRateDef(_CardSkill, TargetList, index, SkillLv);
    }   
    private void ExeEffIncreaseRateDef( CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill _Skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillIndex);


        float EffectValue = NumValCalculator.CalcSkillEffectValue(_Skill, index, _CardSkill.CardInfo.data.Lv, SkillLv);
        // Converts the percentage to a fraction: a computed 20 becomes 0.2.
        EffectValue /= 100f;

        eSKEFFECT eFountPlus = eSKEFFECT.SK_Eff_IncRateDef;
        foreach (Card tCard in TargetList)
        {
            // With ValidCreateSkill false, an existing passive effect with an equal or greater
            // value is only refreshed and the card skipped. A lesser one is removed before the new
            // value is applied.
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
            // A matching add-on effect merges the value; without one, a new effect is created and
            // appended.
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
        
        Debug.Log(string.Format("SkillEffect SK_Eff_IncRateDef Value is {0}.",EffectValue));
    }    
}
