/*
 * Heals each target card of a card skill by a fraction of its MaxHP and keeps that fraction as an
 * SKCardEffect. The entry overload gathers targets from SkillTarget and the list overload forwards
 * them to ExeEffIncreaseRateHP. That method converts the skill value to a fraction and may shrink
 * it by the caster side's active-skill decrease rate. For each card it settles the fraction
 * against existing effects, adds the healing to HP and, when a CardPanelManager exists, refreshes
 * the panel card and may show a recover popup.
 */
using UnityEngine;

using System.Collections.Generic;

public class SK_Eff_IncRateHP : SK_Eff_Base{
    public SK_Eff_IncRateHP()
    {

    }

    /// <summary>
    /// 몬스터 HP 스킬이펙트 실행
    /// </summary>
    public override void ExecuteSkillEffect( CardSkill _CardSkill, int index, int SkillLv)
    {
        // Filled by GetTargetList through ref.
        List<Card> TargetList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref TargetList);

        ExecuteSkillEffect(_CardSkill, TargetList, index, SkillLv);
    }
    public override void ExecuteSkillEffect( CardSkill _CardSkill, User player, int index, int SkillLv)
    {

    }
    public override void ExecuteSkillEffect( CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffIncreaseRateHP(_CardSkill, TargetList, index, SkillLv);
    }   
    private void ExeEffIncreaseRateHP( CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill _Skill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillIndex);


        float EffectValue = NumValCalculator.CalcSkillEffectValue(_Skill, index, _CardSkill.CardInfo.data.Lv, SkillLv);
        // Converts the percentage to a fraction: a computed 15 becomes 0.15.
        EffectValue /= 100f;

        User _tPlayer;
        // The caster's side, not the target's, supplies the decrease rate used below.
        if(_CardSkill.CardInfo.IsUserPlayerCard())
            _tPlayer = Singleton<BattleInfo>.Instance.UserPlayer;
        else
            _tPlayer = Singleton<BattleInfo>.Instance.RivalPlayer;

        User _currPlayer = _tPlayer;

        // When BattleSkillManager reports this as an active HP skill, the fraction is cut by the
        // player's rate and rounded to three places: 0.15 with a rate of 0.2 gives 0.15 - 0.03 =
        // 0.12.
        if(BattleSkillManager.Instance != null && BattleSkillManager.Instance.IsActiveIncHPSkill(_Skill))
        {
            EffectValue = (float)System.Math.Round(EffectValue - ((float)EffectValue * _currPlayer.GetActiveSkillCountDecRate()), 3);
        }


        eSKEFFECT eFountPlus = eSKEFFECT.SK_Eff_IncRateHP;
        foreach (Card tCard in TargetList)
        {
            SKCardEffect tSKCardEffect = null;
            // If ValidCreateSkill is false, a passive effect of this kind and skill ID that is at
            // least as strong is refreshed and the card skipped with no healing. A weaker one is
            // removed.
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
            // The effect that was merged into or created here is kept in tSKCardEffect for the
            // popup check below.
            SKCardEffect existEffect = tCard.IsHaveAddOnSkillEffect( _Skill, eFountPlus);
            if (existEffect != null)
            {
                tCard.SetSuperPositionSKEffect(_CardSkill, existEffect, EffectValue);
                tSKCardEffect = existEffect;
            }
            else
            {
                SKCardEffect efIncHP = new SKCardEffect();
                efIncHP.SetSKCardEffect(_CardSkill, eFountPlus, EffectValue, tCard, null);
                tCard.ListSKEffect.Add( efIncHP);
                tSKCardEffect = efIncHP;
            }
            // Healing is MaxHP times the fraction, truncated to int: MaxHP 1000 at 0.12 adds 120
            // HP, while a small MaxHP or fraction can truncate to 0.
            int ProcValue = (int)(tCard.MaxHP * EffectValue);
            tCard.HP += ProcValue;

            User _Player;
            // Here the target's own side picks the User for the panel lookup.
            if(tCard.IsUserPlayerCard())
                _Player = Singleton<BattleInfo>.Instance.UserPlayer;
            else
                _Player = Singleton<BattleInfo>.Instance.RivalPlayer;

            User _player = _Player;

            if(CardPanelManager.Instance != null)
            {
                BattleCard _Card = CardPanelManager.Instance.GetBattleCard(_player, tCard);            
                if(_Card != null)
                {
                    _Card.InitUpdateHP();            

                    SK_Con_Base _autoPlayCon = BattleSkillManager.Instance.IsAutoPlayAfterActiveSkill(_Skill, null);
                    // Non-active skills always show the popup; active skills show it only when
                    // IsAutoPlayAfterActiveSkill returns a condition. Clearing IsEffectShow
                    // prevents repeats from the same effect.
                    if(tSKCardEffect != null && tSKCardEffect.IsEffectShow)
                    {
                        bool isOK = false;
                        if(_Skill.Sk_Type != eSkType.active)
                            isOK = true;
                        else if(_Skill.Sk_Type == eSkType.active && _autoPlayCon != null)
                            isOK = true;

                        
                        if(isOK)
                        {
                            // The popup is given the fraction, not the healed amount.
                            _Card.ShowRecoverHPSkillEffect(eFountPlus, EffectValue);
                            tSKCardEffect.IsEffectShow = false;
                        }
                    }
                }
            }
        }
        // Logs the final fraction once after the loop, even when the target list was empty.
        Debug.Log(string.Format("SkillEffect SK_Eff_IncRateHP Value is {0}.",EffectValue));
    }    
}
