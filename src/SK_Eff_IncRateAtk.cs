/*
 * Adds an attack-rate SKCardEffect to each target card of a card skill. The entry overload
 * resolves targets through SkillTarget, the list overload forwards them to ExeEffIncreaseRateAtk,
 * and that method turns the skill value into a fraction. For each card it either refreshes,
 * replaces, merges or adds an effect in ListSKEffect. No stat or panel is changed here.
 */
using UnityEngine;

using System.Collections.Generic;

public class SK_Eff_IncRateAtk : SK_Eff_Base{
    public SK_Eff_IncRateAtk()
    {

    }

    /// <summary>
    /// 몬스터 공격력 스킬이펙트 실행
    /// </summary>
    public override void ExecuteSkillEffect( CardSkill _CardSkill, int index, int SkillLv)
    {
        // Filled by GetTargetList through ref before being forwarded.
        List<Card> TargetList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref TargetList);

        ExecuteSkillEffect(_CardSkill, TargetList, index, SkillLv);
    }
    public override void ExecuteSkillEffect( CardSkill _CardSkill, User player, int index, int SkillLv)
    {

    }
    public override void ExecuteSkillEffect( CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffIncreaseRateAtk(_CardSkill, TargetList, index, SkillLv);
    }   
    private void ExeEffIncreaseRateAtk( CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill _Skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillIndex);


        float EffectValue = NumValCalculator.CalcSkillEffectValue(_Skill, index, _CardSkill.CardInfo.data.Lv, SkillLv);
        // Converts the percentage to a fraction: a computed 10 becomes 0.1.
        EffectValue /= 100f;

        eSKEFFECT eFountPlus = eSKEFFECT.SK_Eff_IncRateAtk;
        foreach (Card tCard in TargetList)
        {
            // With ValidCreateSkill false, an existing passive effect of equal or larger value is
            // only refreshed and the card skipped. A smaller one is removed before the new value
            // is applied.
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
            // A matching add-on effect takes the value through SetSuperPositionSKEffect; without
            // one, a new SKCardEffect is created for the card.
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
        Debug.Log(string.Format("SkillEffect SK_Eff_IncRateAtk Value is {0}.",EffectValue));
    }    
}
