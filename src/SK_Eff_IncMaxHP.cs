/*
 * Applies a flat HP gain to each target card of a card skill and records the gain as an
 * SKCardEffect in the card's ListSKEffect. The entry overload asks the skill's SkillTarget for the
 * targets and then uses the list overload. That overload hands the targets to ExeEffIncreaseMaxHP,
 * which computes one value for every target. For each card it settles that value against effects
 * the card already holds, adds it to HP and refreshes the on-screen card. The display steps run
 * only while a CardPanelManager instance exists, so card data still changes without a panel.
 */
using UnityEngine;

using System.Collections.Generic;

public class SK_Eff_IncMaxHP : SK_Eff_Base{
    public SK_Eff_IncMaxHP()
    {

    }

    /// <summary>
    /// 몬스터 최대 HP 스킬이펙트 실행
    /// </summary>
    public override void ExecuteSkillEffect( CardSkill _CardSkill, int index, int SkillLv)
    {
        // Starts empty; GetTargetList fills it through the ref parameter.
        List<Card> TargetList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref TargetList);

        ExecuteSkillEffect(_CardSkill, TargetList, index, SkillLv);
    }

    public override void ExecuteSkillEffect( CardSkill _CardSkill, User player, int index, int SkillLv)
    {

    }

    public override void ExecuteSkillEffect( CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffIncreaseMaxHP(_CardSkill, TargetList, index, SkillLv);
    }   
    private void ExeEffIncreaseMaxHP( CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill _Skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillIndex);

        // Unlike the rate effects, this value is not divided by 100, so it is added to HP as a
        // flat amount: a computed 120 raises HP by 120.
        float EffectValue = NumValCalculator.CalcSkillEffectValue(_Skill, index, _CardSkill.CardInfo.data.Lv, SkillLv);

        eSKEFFECT eFountPlus = eSKEFFECT.SK_Eff_IncMaxHP;
        foreach (Card tCard in TargetList)
        {
            SKCardEffect tSKCardEffect = null;
            // When ValidCreateSkill is false, an existing passive effect of the same kind and
            // skill ID decides the outcome. One with an equal or larger value is only refreshed
            // and the card is skipped. A smaller one is removed so the new value replaces it.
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
            SKCardEffect existEffect = tCard.IsHaveAddOnSkillEffect( _Skill, eFountPlus);
            if (existEffect != null)
            {
                tCard.SetSuperPositionSKEffect(_CardSkill, existEffect, EffectValue);
                tSKCardEffect = existEffect;
            }
            else
            {
                SKCardEffect efIncPlus = new SKCardEffect();
                efIncPlus.SetSKCardEffect(_CardSkill, eFountPlus, EffectValue, tCard, null);
                tCard.ListSKEffect.Add( efIncPlus);
                tSKCardEffect = efIncPlus;
            }
            // HP rises whether the value was merged into an existing effect or added as a new one.
            tCard.HP += EffectValue;
            User _tPlayer;
            // The target's own side, not the caster's, is needed to find its BattleCard on the
            // panel.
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
                    _Card.InitUpdateHP();     

                    SK_Con_Base _autoPlayCon = BattleSkillManager.Instance.IsAutoPlayAfterActiveSkill(_Skill, null);
                    // Non-active skills always show the popup; active skills show it only when
                    // IsAutoPlayAfterActiveSkill returns a condition. Clearing IsEffectShow stops
                    // the same effect object from showing it again.
                    if(tSKCardEffect != null && tSKCardEffect.IsEffectShow)
                    {
                        bool isOK = false;
                        if(_Skill.Sk_Type != eSkType.active)
                            isOK = true;
                        else if(_Skill.Sk_Type == eSkType.active && _autoPlayCon != null)
                            isOK = true;

                        
                        if(isOK)
                        {
                            _Card.ShowRecoverHPSkillEffect(eFountPlus, EffectValue);
                            tSKCardEffect.IsEffectShow = false;
                        }
                    }
                }
            }


        }
        Debug.Log(string.Format("SkillEffect SK_Eff_IncMaxHP Value is {0}.",EffectValue));
    }    
}
