/*
 * Applies skill effects to cards: SkillEffect pairs an effect type with its targeting and effect
 * objects, and each SK_Eff_ subclass overrides the three ExecuteSkillEffect overloads of
 * SK_Eff_Base. The overload without a target list asks the skill's SkillTarget for cards and
 * forwards them to the list overload, which computes a value from the skill record, caster level
 * and skill level, negated for decreases and divided by 100 for rate effects. When
 * ValidCreateSkill refuses a new effect, a card may keep a stronger earlier one; otherwise the
 * value is merged into an existing entry or added as a new SKCardEffect in ListSKEffect. Some
 * effects also change BlackOutTick, HP or ATB and refresh the matching on-screen card; every
 * overload taking a User returns at once.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Bundles one skill effect: its kind, the objects that pick targets and apply it, and the skill,
/// owner and card it came from.
/// </summary>
public class SkillEffect
{
    public eSKEFFECT    eEffectType;    //이펙트 타입.
    public SK_Tar_Base  Target;         //스킬 타겟.
    public SK_Eff_Base  Effect;         //스킬 이펙트.   

    public int  SkillIndex;             //스킬 인덱스.
    public User Owner;                  //스킬 주인.
    public Card OwnCard;                //카드.

    public int LivedTime;               //남은시간.
}

public class SK_Eff_AddIncRateATKToGK : SK_Eff_Base
{
    /// <summary>
    /// Entry point when only the skill is known: a fresh list is filled by the skill's SkillTarget
    /// through ref and handed to the list overload, keeping target selection apart from
    /// application.
    /// </summary>
    public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
    {
        List<Card> TargetList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref TargetList);
        ExecuteSkillEffect(_CardSkill, TargetList, index, SkillLv);
    }

    /// <summary>
    /// Player-targeted calls return without doing anything; this effect acts only on cards.
    /// </summary>
    public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
    {
        return;  
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        // Thin forward so both card-based entry points share one implementation.
        ExeEffAddDamageToGK(_CardSkill, TargetList, index, SkillLv);
    }
    

    void ExeEffAddDamageToGK(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill pSkill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillIndex);

        // The calculated value is divided by 100 into a rate, e.g. 25 becomes 0.25, and stays
        // positive because this effect raises a value.
        float fValue = NumValCalculator.CalcSkillEffectValue(pSkill, index, _CardSkill.CardInfo.data.Lv, SkillLv);
        fValue /= 100;
        eSKEFFECT eSkEffect = eSKEFFECT.SK_Eff_AddIncRateATKToGK;
        //카드스킬 효과 업데이트.
        foreach (Card reciveCard in TargetList)
        {
            // When ValidCreateSkill refuses a new effect, an earlier entry of this type from the
            // same skill with an equal or larger value is refreshed and the card skipped, while a
            // weaker one is removed so the new value replaces it. Example: earlier 0.30 against
            // new 0.25 keeps 0.30; earlier 0.20 is dropped.
            if (!reciveCard.ValidCreateSkill(pSkill))
            {
                // 제한적인 배팅
                SKCardEffect pBeforeEff = reciveCard.GetPassiveSKCardEffect(eSkEffect, pSkill.Sk_ID);
                if (pBeforeEff != null && pBeforeEff.EffectValue >= fValue)
                {
                    pBeforeEff.SetEffectRefresh(pSkill, _CardSkill);
                    continue;
                }
                else if (pBeforeEff != null)
                {
                    reciveCard.ListSKEffect.Remove(pBeforeEff);
                }
            }

            // An entry returned by IsHaveAddOnSkillEffect receives the new value through
            // SetSuperPositionSKEffect; only when none is returned is a new SKCardEffect created
            // and appended.
            SKCardEffect pSKEffect = reciveCard.IsHaveAddOnSkillEffect(pSkill, eSkEffect);

            if (pSKEffect != null)
            {
                reciveCard.SetSuperPositionSKEffect(_CardSkill, pSKEffect, fValue);
            }
            else
            {
                SKCardEffect pEffect = new SKCardEffect();
                // SetSKCardEffect binds the new entry to the skill, effect type, value and
                // receiving card before it is listed.
                pEffect.SetSKCardEffect(_CardSkill, eSkEffect, fValue, reciveCard);

                reciveCard.ListSKEffect.Add(pEffect);
            }
        }

        Debug.Log(string.Format("SkillEffect SK_Eff_AddDamageToGK Value is {0}.", fValue));
    }
};

/// <summary>
/// Supplies empty virtual overloads, so a subclass leaves any call shape it does not override as a
/// no-op, and calling through a plain base instance changes nothing.
/// </summary>
public class SK_Eff_Base
{
    public virtual void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
    {
    }

    public virtual void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
    {
    }

    public virtual void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
    }
};

public class SK_Eff_BlackOut : SK_Eff_Base
{
    /// <summary>
    /// Same target lookup as the other effects; the list may contain cards flagged IsGK, which the
    /// list overload skips.
    /// </summary>
    public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
    {
        List<Card> TargetList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref TargetList);
        ExecuteSkillEffect(_CardSkill, TargetList, index, SkillLv);
    }

    /// <summary>
    /// Ignored for a player target, as in every effect in this file.
    /// </summary>
    public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
    {
        return;
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffBlackOut(_CardSkill, TargetList, index, SkillLv);
    }
    
    void ExeEffBlackOut(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill pSkill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillIndex);

        // The value is used unscaled: it is stored on the effect entry and also multiplied into
        // the card's BlackOutTick below.
        float fValue = NumValCalculator.CalcSkillEffectValue(pSkill, index, _CardSkill.CardInfo.data.Lv, SkillLv);
        eSKEFFECT eSkEffect = eSKEFFECT.SK_Eff_BlackOut;
        //카드스킬 효과 업데이트.
        foreach (Card reciveCard in TargetList)
        {
            // Cards flagged IsGK are skipped before any bookkeeping, so they get neither an effect
            // entry nor extra BlackOutTick.
            if(reciveCard.IsGK)
                continue;

            if (!reciveCard.ValidCreateSkill(pSkill))
            {
                // 제한적인 배팅
                SKCardEffect pBeforeEff = reciveCard.GetPassiveSKCardEffect(eSkEffect, pSkill.Sk_ID);
                // As with the other raising effect, an equal or larger earlier value wins and is
                // refreshed, and that card also skips the BlackOutTick increase; a smaller one is
                // removed first.
                if (pBeforeEff != null && pBeforeEff.EffectValue >= fValue)
                {
                    pBeforeEff.SetEffectRefresh(pSkill, _CardSkill);
                    continue;
                }
                else if (pBeforeEff != null)
                {
                    reciveCard.ListSKEffect.Remove(pBeforeEff);
                }
            }

            SKCardEffect pSKEffect = reciveCard.IsHaveAddOnSkillEffect(pSkill, eSkEffect);

            if (pSKEffect != null)
            {
                reciveCard.SetSuperPositionSKEffect(_CardSkill, pSKEffect, fValue);
            }
            else
            {
                SKCardEffect pEffect = new SKCardEffect();
                pEffect.SetSKCardEffect(_CardSkill, eSkEffect, fValue, reciveCard);

                reciveCard.ListSKEffect.Add(pEffect);
            }
           

            // BlackOutTick grows by the value times IncRoundTick, truncated to int, with 15 as the
            // multiplier when there is no BattlePlayManager instance. Example: value 1.5 and
            // multiplier 15 adds 22. The old count is kept, so repeated applications add up.
            if (BattlePlayManager.Instance != null)
            {
                reciveCard.BlackOutTick = reciveCard.BlackOutTick + ((int)(fValue * BattlePlayManager.Instance.IncRoundTick));
            }
            else
            {
                reciveCard.BlackOutTick = reciveCard.BlackOutTick + ((int)(fValue * 15));
            }

            User User;

            // The card's side decides which player is passed when looking up its on-screen
            // BattleCard.
            if (reciveCard.IsUserPlayerCard())
            {
                User = Singleton<BattleInfo>.Instance.UserPlayer;
            }
            else
            {
                User = Singleton<BattleInfo>.Instance.RivalPlayer;
            }
            // The UI refresh is skipped when there is no CardPanelManager or no matching
            // BattleCard; the data changes above still stand.
            if (CardPanelManager.Instance != null)
            {
                BattleCard UiCard = CardPanelManager.Instance.GetBattleCard(User, reciveCard);
                if (UiCard != null)
                {
                    UiCard.UpdateStatus();
                }
            }
           
        }
        // Logs the unscaled value, which is also the per-card multiplier used above.
        Debug.Log(string.Format("SkillEffect SK_Eff_BlackOut Value is {0}.", fValue));
    }
};

public class SK_Eff_DecAtk : SK_Eff_Base
{
    public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
    {
        List<Card> TargetList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref TargetList);
        // Targets come from the skill's SkillTarget, as in every effect here.
        ExecuteSkillEffect(_CardSkill, TargetList, index, SkillLv);
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
    {
        return;
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffDecreaseAtk(_CardSkill, TargetList, index, SkillLv);
    }


    void ExeEffDecreaseAtk(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill pSkill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillIndex);

        // Decrease effects negate the calculated value, so a result of 30 is stored, compared and
        // merged as -30.
        float fValue = -NumValCalculator.CalcSkillEffectValue(pSkill, index, _CardSkill.CardInfo.data.Lv, SkillLv);
        eSKEFFECT eSkEffect = eSKEFFECT.SK_Eff_DecAtk;
        //카드스킬 효과 업데이트.
        foreach (Card reciveCard in TargetList)
        {
            // For negatives the stronger decrease is the smaller number: an earlier -40 against a
            // new -30 is refreshed and kept, while an earlier -30 or -20 is removed and replaced;
            // unlike the raising effects, a tie replaces.
            if (!reciveCard.ValidCreateSkill(pSkill))
            {
				// 제한적인 배팅.
                SKCardEffect pBeforeEff = reciveCard.GetPassiveSKCardEffect(eSkEffect, pSkill.Sk_ID);
                if (pBeforeEff != null && pBeforeEff.EffectValue < fValue)
                {
                    pBeforeEff.SetEffectRefresh(pSkill, _CardSkill);
                    continue;
                }
                else if (pBeforeEff != null)
                {
                    reciveCard.ListSKEffect.Remove(pBeforeEff);
                }
            }

            SKCardEffect pSKEffect = reciveCard.IsHaveAddOnSkillEffect(pSkill, eSkEffect);

            if (pSKEffect != null)
            {
                // Merging passes the negative value, so an existing entry is adjusted by a
                // decrease rather than an increase.
                reciveCard.SetSuperPositionSKEffect(_CardSkill, pSKEffect, fValue);
            }
            else
            {
                SKCardEffect pEffect = new SKCardEffect();
                pEffect.SetSKCardEffect(_CardSkill, eSkEffect, fValue, reciveCard);

                reciveCard.ListSKEffect.Add(pEffect);
            }
        }

        Debug.Log(string.Format("SkillEffect SK_Eff_DecAtk Value is {0}.", fValue));
    }
};

public class SK_Eff_DecAtkSteal : SK_Eff_Base
{
    public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
    {
        List<Card> TargetList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref TargetList);
        ExecuteSkillEffect(_CardSkill, TargetList, index, SkillLv);
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
    {
        return;
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffDecreaseAtkSteal(_CardSkill, TargetList, index, SkillLv);
    }

    void ExeEffDecreaseAtkSteal(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill pSkill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillIndex);

        // Same flow as the plain attack decrease, but SK_Eff_DecAtkSteal is the effect type passed
        // to every lookup and new entry.
        float fValue = -NumValCalculator.CalcSkillEffectValue(pSkill, index, _CardSkill.CardInfo.data.Lv, SkillLv);
        eSKEFFECT eSkEffect = eSKEFFECT.SK_Eff_DecAtkSteal;
        //카드스킬 효과 업데이트.
        foreach (Card reciveCard in TargetList)
        {
            if (!reciveCard.ValidCreateSkill(pSkill))
            {
                // 제한적인 배팅
                SKCardEffect pBeforeEff = reciveCard.GetPassiveSKCardEffect(eSkEffect, pSkill.Sk_ID);
                // Keeps the more negative earlier entry of this type and skill, replacing it on a
                // tie or when the new decrease is larger.
                if (pBeforeEff != null && pBeforeEff.EffectValue < fValue)
                {
                    pBeforeEff.SetEffectRefresh(pSkill, _CardSkill);
                    continue;
                }
                else if (pBeforeEff != null)
                {
                    reciveCard.ListSKEffect.Remove(pBeforeEff);
                }
            }

            SKCardEffect pSKEffect = reciveCard.IsHaveAddOnSkillEffect(pSkill, eSkEffect);

            if (pSKEffect != null)
            {
                reciveCard.SetSuperPositionSKEffect(_CardSkill, pSKEffect, fValue);
            }
            else
            {
                SKCardEffect pEffect = new SKCardEffect();
                pEffect.SetSKCardEffect(_CardSkill, eSkEffect, fValue, reciveCard);

                reciveCard.ListSKEffect.Add(pEffect);
            }
        }

        Debug.Log(string.Format("SkillEffect SK_Eff_DecAtkSteal Value is {0}.", fValue));
    }
};

public class SK_Eff_DecDef : SK_Eff_Base
{
    public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
    {
        List<Card> TargetList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref TargetList);
        ExecuteSkillEffect(_CardSkill, TargetList, index, SkillLv);
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
    {
        return;
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffDecreaseDef(_CardSkill, TargetList, index, SkillLv);
    }
    
    void ExeEffDecreaseDef(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill pSkill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillIndex);

        // Negated like every decrease here; this method touches no stat directly, only the card's
        // effect entries.
        float fValue = -NumValCalculator.CalcSkillEffectValue(pSkill, index, _CardSkill.CardInfo.data.Lv, SkillLv);
        eSKEFFECT eSkEffect = eSKEFFECT.SK_Eff_DecDef;
        //카드스킬 효과 업데이트.
        foreach (Card reciveCard in TargetList)
        {
            if (!reciveCard.ValidCreateSkill(pSkill))
            {
                // 제한적인 배팅
                SKCardEffect pBeforeEff = reciveCard.GetPassiveSKCardEffect(eSkEffect, pSkill.Sk_ID);
                // Same keep-the-more-negative rule as the other decreases.
                if (pBeforeEff != null && pBeforeEff.EffectValue < fValue)
                {
                    pBeforeEff.SetEffectRefresh(pSkill, _CardSkill);
                    continue;
                }
                else if (pBeforeEff != null)
                {
                    reciveCard.ListSKEffect.Remove(pBeforeEff);
                }
            }

            SKCardEffect pSKEffect = reciveCard.IsHaveAddOnSkillEffect(pSkill, eSkEffect);

            if (pSKEffect != null)
            {
                reciveCard.SetSuperPositionSKEffect(_CardSkill, pSKEffect, fValue);
            }
            else
            {
                SKCardEffect pEffect = new SKCardEffect();
                pEffect.SetSKCardEffect(_CardSkill, eSkEffect, fValue, reciveCard);

                reciveCard.ListSKEffect.Add(pEffect);
            }
        }

        Debug.Log(string.Format("SkillEffect SK_Eff_DecDef Value is {0}.", fValue));
    }
};

public class SK_Eff_DecMaxHP : SK_Eff_Base
{
    public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
    {
        List<Card> TargetList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref TargetList);
        ExecuteSkillEffect(_CardSkill, TargetList, index, SkillLv);
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
    {
        return;
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffDecreaseMaxHP(_CardSkill, TargetList, index, SkillLv);
    }

    
    void ExeEffDecreaseMaxHP(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill pSkill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillIndex);

        // The negative value is reused three ways: stored on the effect entry, added to HP, and
        // passed to the on-screen display.
        float fValue = -NumValCalculator.CalcSkillEffectValue(pSkill, index, _CardSkill.CardInfo.data.Lv, SkillLv);
        eSKEFFECT eSkEffect = eSKEFFECT.SK_Eff_DecMaxHP;
        
        
        //카드스킬 효과 업데이트.
        foreach (Card reciveCard in TargetList)
        {
            // Records which entry, merged or new, this pass wrote, so the UI step can test and
            // clear its IsEffectShow flag.
            SKCardEffect pTarEffect = null;
            if (!reciveCard.ValidCreateSkill(pSkill))
            {
                // 제한적인 배팅
                SKCardEffect pBeforeEff = reciveCard.GetPassiveSKCardEffect(eSkEffect, pSkill.Sk_ID);
                // An earlier, more negative entry from the same skill is refreshed and the card
                // skipped, so its HP is not reduced again.
                if (pBeforeEff != null && pBeforeEff.EffectValue < fValue)
                {
                    pBeforeEff.SetEffectRefresh(pSkill, _CardSkill);
                    continue;
                }
                else if (pBeforeEff != null)
                {
                    reciveCard.ListSKEffect.Remove(pBeforeEff);
                }
            }

            SKCardEffect pSKEffect = reciveCard.IsHaveAddOnSkillEffect(pSkill, eSkEffect);

            if (pSKEffect != null)
            {
                reciveCard.SetSuperPositionSKEffect(_CardSkill, pSKEffect, fValue);
                pTarEffect = pSKEffect;

            }
            else
            {
                SKCardEffect pEffect = new SKCardEffect();
                pEffect.SetSKCardEffect(_CardSkill, eSkEffect, fValue, reciveCard);

                reciveCard.ListSKEffect.Add(pEffect);
                pTarEffect = pEffect;
            }

            // HP drops at once by the decrease, e.g. HP 500 with value -50 becomes 450; each
            // application that reaches this step subtracts again, merged or not.
            reciveCard.HP = reciveCard.HP + fValue;


            
            User User;

            if (reciveCard.IsUserPlayerCard())
            {
                User = Singleton<BattleInfo>.Instance.UserPlayer;
            }
            else
            {
                User = Singleton<BattleInfo>.Instance.RivalPlayer;
            }

            if (CardPanelManager.Instance != null)
            {
                BattleCard UiCard = CardPanelManager.Instance.GetBattleCard(User, reciveCard);
                if (UiCard != null)
                {
                    // InitUpdateHP runs for every found UI card, while the floating effect below
                    // is limited further.
                    UiCard.InitUpdateHP();
                    // A non-null result here is what lets an active skill show its effect below.
                    SK_Con_Base pSkCon = BattleSkillManager.Instance.IsAutoPlayAfterActiveSkill(pSkill, null);
                    if (pTarEffect != null && pTarEffect.IsEffectShow == true)
                    {
                        // Shows for any non-active skill, and for an active one only when pSkCon
                        // is non-null; clearing IsEffectShow afterwards keeps this path from
                        // showing the same entry again.
                        if (pSkill.Sk_Type != eSkType.active || (pSkill.Sk_Type == eSkType.active && pSkCon != null))
                        {
                            UiCard.ShowRecoverHPSkillEffect(eSkEffect, fValue);
                            pTarEffect.IsEffectShow = false;
                        }
                    }
                }
            }
        }

        Debug.Log(string.Format("SkillEffect SK_Eff_DecMaxHP Value is {0}.", fValue));
    }
};

public class SK_Eff_DecPass : SK_Eff_Base
{
    public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
    {
        List<Card> TargetList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref TargetList);
        ExecuteSkillEffect(_CardSkill, TargetList, index, SkillLv);
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
    {
        return;
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffDecreasePass(_CardSkill, TargetList, index, SkillLv);
    }

    void ExeEffDecreasePass(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill pSkill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillIndex);

        // Decrease of the same shape as the attack and defence ones, recorded as SK_Eff_DecPass
        // and changing no stat directly.
        float fValue = -NumValCalculator.CalcSkillEffectValue(pSkill, index, _CardSkill.CardInfo.data.Lv, SkillLv);
        eSKEFFECT eSkEffect = eSKEFFECT.SK_Eff_DecPass;
        //카드스킬 효과 업데이트.
        foreach (Card reciveCard in TargetList)
        {
            if (!reciveCard.ValidCreateSkill(pSkill))
            {
                // 제한적인 배팅
                SKCardEffect pBeforeEff = reciveCard.GetPassiveSKCardEffect(eSkEffect, pSkill.Sk_ID);
                // More negative earlier value wins; a tie or weaker earlier value is removed.
                if (pBeforeEff != null && pBeforeEff.EffectValue < fValue)
                {
                    pBeforeEff.SetEffectRefresh(pSkill, _CardSkill);
                    continue;
                }
                else if (pBeforeEff != null)
                {
                    reciveCard.ListSKEffect.Remove(pBeforeEff);
                }
            }

            SKCardEffect pSKEffect = reciveCard.IsHaveAddOnSkillEffect(pSkill, eSkEffect);

            if (pSKEffect != null)
            {
                reciveCard.SetSuperPositionSKEffect(_CardSkill, pSKEffect, fValue);
            }
            else
            {
                SKCardEffect pEffect = new SKCardEffect();
                pEffect.SetSKCardEffect(_CardSkill, eSkEffect, fValue, reciveCard);

                reciveCard.ListSKEffect.Add(pEffect);
            }
        }

        Debug.Log(string.Format("SkillEffect SK_Eff_DecPass Value is {0}.", fValue));
    }
};

public class SK_Eff_DecRateATB : SK_Eff_Base
{
    public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
    {
        List<Card> TargetList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref TargetList);
        ExecuteSkillEffect(_CardSkill, TargetList, index, SkillLv);
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
    {
        return;
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffDecreaseATB(_CardSkill, TargetList, index, SkillLv);
    }


    void ExeEffDecreaseATB(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill pSkill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillIndex);

        // Negated and then scaled into a rate, e.g. 20 becomes -0.2.
        float fValue = -NumValCalculator.CalcSkillEffectValue(pSkill, index, _CardSkill.CardInfo.data.Lv, SkillLv);

        fValue /= 100;
        eSKEFFECT eSkEffect = eSKEFFECT.SK_Eff_DecRateATB;

        //카드스킬 효과 업데이트.
        foreach (Card reciveCard in TargetList)
        {
            // When ValidCreateSkill refuses, the earlier entry is fetched with
            // GetPassiveSKCardRoundEffect, unlike the sibling decreases, and the more negative
            // rate is kept as in them.
            if (!reciveCard.ValidCreateSkill(pSkill))
            {
                // 제한적인 배팅
                SKCardEffect pBeforeEff = reciveCard.GetPassiveSKCardRoundEffect(eSkEffect, pSkill.Sk_ID);
                if (pBeforeEff != null && pBeforeEff.EffectValue < fValue)
                {
                    pBeforeEff.SetEffectRefresh(pSkill, _CardSkill);
                    continue;
                }
                else if (pBeforeEff != null)
                {
                    reciveCard.ListSKEffect.Remove(pBeforeEff);
                }
            }

            SKCardEffect pSKEffect = reciveCard.IsHaveAddOnSkillEffect(pSkill, eSkEffect);

            if (pSKEffect != null)
            {
                reciveCard.SetSuperPositionSKEffect(_CardSkill, pSKEffect, fValue);
            }
            else
            {
                SKCardEffect pEffect = new SKCardEffect();
                pEffect.SetSKCardEffect(_CardSkill, eSkEffect, fValue, reciveCard);

                reciveCard.ListSKEffect.Add(pEffect);
            }

            // The rate is applied to the maximum Card.c_nMaxATB, not the current ATB: with fValue
            // -0.2 and a maximum of 1000, ATB falls by 200 at once; the int cast truncates toward
            // zero, so -150.7 becomes -150.
            float fAddATB = Card.c_nMaxATB * fValue;

            reciveCard.ATB = reciveCard.ATB + (int)fAddATB;

            User pUserInfo;

            if (reciveCard.IsUserPlayerCard())
            {
                pUserInfo = Singleton<BattleInfo>.Instance.UserPlayer;
            }
            else
            {
                pUserInfo = Singleton<BattleInfo>.Instance.RivalPlayer;
            }

            // After the ATB change, the matching on-screen card, if one is found, calls UpdateATB.
            if (CardPanelManager.Instance != null)
            {
                BattleCard pUiCard = CardPanelManager.Instance.GetBattleCard(pUserInfo, reciveCard);
                if (pUiCard != null)
                {
                    pUiCard.UpdateATB();
                }
            }
        }

        Debug.Log(string.Format("SkillEffect SK_Eff_DecRateATB Value is {0}.", fValue));
    }
};

public class SK_Eff_DecRateActionSpeed : SK_Eff_Base
{
    public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
    {
        List<Card> TargetList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref TargetList);
        ExecuteSkillEffect(_CardSkill, TargetList, index, SkillLv);
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
    {
        return;
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffDecreaseRateActionSpeed(_CardSkill, TargetList, index, SkillLv);
    }

    void ExeEffDecreaseRateActionSpeed(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill pSkill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillIndex);

        // Scaled into a negative rate, e.g. 10 becomes -0.1; this method only records it among the
        // card's effects and changes no stat itself.
        float fValue = -NumValCalculator.CalcSkillEffectValue(pSkill, index, _CardSkill.CardInfo.data.Lv, SkillLv);

        fValue /= 100;
        eSKEFFECT eSkEffect = eSKEFFECT.SK_Eff_DecRateActionSpeed;
        //카드스킬 효과 업데이트.
        foreach (Card reciveCard in TargetList)
        {
            if (!reciveCard.ValidCreateSkill(pSkill))
            {
                // 제한적인 배팅
                SKCardEffect pBeforeEff = reciveCard.GetPassiveSKCardEffect(eSkEffect, pSkill.Sk_ID);
                // An earlier -0.15 beats a new -0.1 and is refreshed; an earlier -0.1 or -0.05 is
                // removed and replaced.
                if (pBeforeEff != null && pBeforeEff.EffectValue < fValue)
                {
                    pBeforeEff.SetEffectRefresh(pSkill, _CardSkill);
                    continue;
                }
                else if (pBeforeEff != null)
                {
                    reciveCard.ListSKEffect.Remove(pBeforeEff);
                }
            }

            SKCardEffect pSKEffect = reciveCard.IsHaveAddOnSkillEffect(pSkill, eSkEffect);

            if (pSKEffect != null)
            {
                reciveCard.SetSuperPositionSKEffect(_CardSkill, pSKEffect, fValue);
            }
            else
            {
                SKCardEffect pEffect = new SKCardEffect();
                pEffect.SetSKCardEffect(_CardSkill, eSkEffect, fValue, reciveCard);

                reciveCard.ListSKEffect.Add(pEffect);
            }
        }

        Debug.Log(string.Format("SkillEffect SK_Eff_DecRateActionSpeed Value is {0}.", fValue));
    }
};

public class SK_Eff_DecRateAtk : SK_Eff_Base
{
    public override void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
    {
        List<Card> TargetList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref TargetList);
        ExecuteSkillEffect(_CardSkill, TargetList, index, SkillLv);
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
    {
        return;
    }

    public override void ExecuteSkillEffect(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffDecreaseRateAtk(_CardSkill, TargetList, index, SkillLv);
    }

    void ExeEffDecreaseRateAtk(CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        Skill pSkill = SingletonBehaviour<DBManager>.Instance.GetSkill(_CardSkill.SkillIndex);

        // Same negative rate scaling, e.g. 25 becomes -0.25, recorded under SK_Eff_DecRateAtk.
        float fValue = -NumValCalculator.CalcSkillEffectValue(pSkill, index, _CardSkill.CardInfo.data.Lv, SkillLv);
        fValue /= 100;
        eSKEFFECT eSkEffect = eSKEFFECT.SK_Eff_DecRateAtk;
        //카드스킬 효과 업데이트.
        foreach (Card reciveCard in TargetList)
        {
            // Rate decreases follow the same keep-the-more-negative rule as the flat ones, with
            // ties replaced.
            if (!reciveCard.ValidCreateSkill(pSkill))
            {
                // 제한적인 배팅
                SKCardEffect pBeforeEff = reciveCard.GetPassiveSKCardEffect(eSkEffect, pSkill.Sk_ID);
                if (pBeforeEff != null && pBeforeEff.EffectValue < fValue)
                {
                    pBeforeEff.SetEffectRefresh(pSkill, _CardSkill);
                    continue;
                }
                else if (pBeforeEff != null)
                {
                    reciveCard.ListSKEffect.Remove(pBeforeEff);
                }
            }

            SKCardEffect pSKEffect = reciveCard.IsHaveAddOnSkillEffect(pSkill, eSkEffect);

            if (pSKEffect != null)
            {
                // The negative rate is merged into an existing entry as is, without converting
                // back to a percentage.
                reciveCard.SetSuperPositionSKEffect(_CardSkill, pSKEffect, fValue);
            }
            else
            {
                SKCardEffect pEffect = new SKCardEffect();
                pEffect.SetSKCardEffect(_CardSkill, eSkEffect, fValue, reciveCard);

                reciveCard.ListSKEffect.Add(pEffect);
            }
        }

        // The logged value is the final negative rate, not the raw calculator result.
        Debug.Log(string.Format("SkillEffect SK_Eff_DecRateAtk Value is {0}.", fValue));
    }
};
