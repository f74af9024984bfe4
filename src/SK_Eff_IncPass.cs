/*
 * Adds an SKCardEffect of the pass kind to each target card of a card skill. The value comes from
 * the skill, the caster's level and the skill level. The targets come from the skill's
 * SkillTarget, and the list overload forwards them to ExeEffIncreasePass. That loop changes only
 * each card's ListSKEffect and touches no card stat or panel.
 */
using UnityEngine;

using System.Collections.Generic;

public class SK_Eff_IncPass : SK_Eff_Base{
    public SK_Eff_IncPass()
    {

    }

    /// <summary>
    /// 몬스터 패스 스킬이펙트 실행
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
        ExeEffIncreasePass(_CardSkill, TargetList, index, SkillLv);
    }   
    private void ExeEffIncreasePass( CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill _Skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillIndex);


        // The computed value is stored as it is, with no division by 100.
        float EffectValue = NumValCalculator.CalcSkillEffectValue(_Skill, index, _CardSkill.CardInfo.data.Lv, SkillLv);

        eSKEFFECT eFountPlus = eSKEFFECT.SK_Eff_IncPass;
        foreach (Card tCard in TargetList)
        {
            // If ValidCreateSkill is false, an existing passive effect with this kind and skill ID
            // and an equal or larger value is refreshed, and the card is skipped. A weaker one is
            // removed first so the new value takes its place.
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
            // A matching add-on effect absorbs the new value through SetSuperPositionSKEffect;
            // otherwise a fresh effect is created and added.
            SKCardEffect existEffect = tCard.IsHaveAddOnSkillEffect( _Skill, eFountPlus);
            if (existEffect != null)
            {
                tCard.SetSuperPositionSKEffect(_CardSkill, existEffect, EffectValue);
            }
            else
            {
                SKCardEffect efIncPlus = new SKCardEffect();
                efIncPlus.SetSKCardEffect(_CardSkill, eFountPlus, EffectValue, tCard, null);
                tCard.ListSKEffect.Add( efIncPlus);
            }
        }
        Debug.Log(string.Format("SkillEffect SK_Eff_IncPass Value is {0}.",EffectValue));
    }    
}
