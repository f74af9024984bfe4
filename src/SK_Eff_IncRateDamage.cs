/*
 * Adds a damage-rate SKCardEffect to each target card of a card skill. The entry overload resolves
 * targets through SkillTarget, and the list overload forwards them to ExeEffIncreaseRateDamage.
 * That method computes one fraction and, for each card, refreshes, replaces, merges or adds an
 * effect in ListSKEffect. It changes no stat or panel directly.
 */
using UnityEngine;

using System.Collections.Generic;

public class SK_Eff_IncRateDamage : SK_Eff_Base{
    public SK_Eff_IncRateDamage()
    {

    }

    /// <summary>
    /// 몬스터 데미지량 스킬이펙트 실행
    /// </summary>
    public override void ExecuteSkillEffect( CardSkill _CardSkill, int index, int SkillLv)
    {
        // Starts empty and is filled by GetTargetList through ref.
        List<Card> TargetList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref TargetList);

        ExecuteSkillEffect(_CardSkill, TargetList, index, SkillLv);
    }
    public override void ExecuteSkillEffect( CardSkill _CardSkill, User player, int index, int SkillLv)
    {

    }
    public override void ExecuteSkillEffect( CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffIncreaseRateDamage(_CardSkill, TargetList, index, SkillLv);
    }   
    private void ExeEffIncreaseRateDamage( CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill _Skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillIndex);


        float EffectValue = NumValCalculator.CalcSkillEffectValue(_Skill, index, _CardSkill.CardInfo.data.Lv, SkillLv);
        // Converts the percentage to a fraction: a computed 8 becomes 0.08.
        EffectValue /= 100f;

        eSKEFFECT eFountPlus = eSKEFFECT.SK_Eff_IncRateDamage;
        foreach (Card tCard in TargetList)
        {
            // When ValidCreateSkill is false, a passive effect of this kind and skill ID that is
            // at least as large is refreshed and the card skipped. A smaller one is removed first.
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
            // If a matching add-on effect exists it absorbs the value; otherwise a new
            // SKCardEffect is added to the card.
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
        
        Debug.Log(string.Format("SkillEffect SK_Eff_IncRateDamage Value is {0}.",EffectValue));
    }    
}
