/*
 * Builds and fires card skills for a battle and answers lookups that classify skills and effects.
 * Ace, active, passive, spirit-stone and job skills are each wrapped in a new CardSkill, and every
 * effect in its SkillEffectList is then executed with a skill level. The bulk passes
 * (CreateBattlePassiveSkill, CreateBattleSpiritStonesSkill, CreateBattleJobSkill) skip any skill
 * whose condition is timing-based. Those skills are fired instead through CreateTimingPassiveSkill
 * when a caller passes a condition equal to the skill's first condition. Skill rows come from
 * DBManager, condition checks instantiate an SK_Con_Base subclass named after the eSKCONDITION
 * value, and passive chances go through Util.IsSuccessProbability. The component stores itself in
 * the static Instance in Awake and clears it in OnDestroy, and several methods call back through
 * that field.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


public class BattleSkillManager : MonoBehaviour
{
    public const int c_nStrikerJobSkill = 901;
    public const int c_nAttackerJobSkill1 = 911;
    public const int c_nAttackerJobSkill2 = 912;
    public const int c_nAssistorJobSkill = 921;
    public const int c_nDefenderJobSkill1 = 931;
    public const int c_nDefenderJobSkill2 = 932;
    public const int c_nLeaderJobSkill1 = 941;
    public const int c_nLeaderJobSkill2 = 942;

    /// <summary>
    /// Skill id that CreatePVPAceSkill looks up in DBManager and fires as an ace skill on the given
    /// card.
    /// </summary>
    private const int c_nPVPSkill = 799001;

    /// <summary>
    /// Read by IsExecuteSkillShow and IsSkillExecuting. Awake creates it empty, so both of those
    /// return false until entries are added to it.
    /// </summary>
    public List<CardSkill> CardActiveSkillList = null;
    
    #region...Creator
    
    /// <summary>
    /// Static handle to the live component. Each Awake overwrites it, so the most recently awakened
    /// component wins, and OnDestroy sets it back to null.
    /// </summary>
    public static BattleSkillManager Instance = null;
    void Awake()
    {
        Instance = this;
        // The list is created here and not at declaration, so it is null until Awake runs.
        CardActiveSkillList = new List<CardSkill>();
    }

    void OnDestroy()
    {
        // Clears the handle on destruction, so a later access through Instance gets null rather
        // than a destroyed component.
        Instance = null;
    }
    
    /// <summary>
    /// Rolls whether a passive-style skill fires at a given level. The chance grows linearly with
    /// level, so level 1 uses the base rate alone.
    /// </summary>
    public bool IsValidCreatePassiveProbability( int nSkillIndex, int nSkillLevel )
    {
        Skill skillInfo = SingletonBehaviour<DBManager>.Instance.GetSkill( nSkillIndex );
        // Example: Sk_Success_Per 0.3, Sk_Success_Per_Growth 0.05 and level 3 give 0.3 + 2 * 0.05
        // = 0.4.
        float fProbability = skillInfo.Sk_Success_Per + ( nSkillLevel - 1 ) * skillInfo.Sk_Success_Per_Growth;
        // Converts the fraction to a whole number for the roll, so 0.4 becomes 40. The cast
        // truncates toward zero, so a product of 35.9 becomes 35.
        int nProbability = (int)(fProbability * 100f);
        return Util.IsSuccessProbability( 100, nProbability );
    }
    
    /// <summary>
    /// Fires the ace skill of the player's ace card. It does nothing when there is no ace card,
    /// when the card has no ace skill, or when that skill's type is not ace.
    /// </summary>
    public void CreateBattleAceSkill( User player )
    {
        Card pCardInfo = player.GetAceCard();
        if( pCardInfo == null
            || pCardInfo.data.AceSkill == null
            || pCardInfo.data.AceSkill.Sk_Type != eSkType.ace )
            return;
        
        CreateAceSkill( pCardInfo, pCardInfo.data.AceSkill, player );
    }
    
    /// <summary>
    /// Same as CreateBattleAceSkill, except the skill comes from DBManager by id instead of from
    /// the card. It is fired on the player's ace card only if the row exists and is of ace type.
    /// </summary>
    public void CreateBattleAceSkillByMatch( User player, int MatchAceSkillId )
    {
        Skill skillData = SingletonBehaviour<DBManager>.Instance.GetSkill( MatchAceSkillId );
        if( skillData == null
            || skillData.Sk_Type != eSkType.ace ) return;
        
        Card AceCard =  player.GetAceCard();
        if( AceCard == null ) return;
        CreateAceSkill( AceCard, skillData, player );
    }
    
    /// <summary>
    /// Shared by every ace path. It builds the CardSkill in ace mode, then executes each of its
    /// effects in list order, passing the effect's position and a fixed level.
    /// </summary>
    public void CreateAceSkill( Card CardInfo, Skill SkillData, User OwnUser )
    {
        CardSkill pSkillInfo = new CardSkill();
        pSkillInfo.CreateAceSkill( CardInfo, SkillData, OwnUser );
        
        // Ace skills have no level progression here, so every effect runs at level 1.
        int nSkillLevel = 1;
        for(int i=0; i<pSkillInfo.SkillEffectList.Count; ++i)
        {
            pSkillInfo.SkillEffectList[i].ExecuteSkillEffect( pSkillInfo, i, nSkillLevel );
        }
    }

    /// <summary>
    /// Fires the ace skill of the friend card, with the same card and skill-type checks as
    /// CreateBattleAceSkill.
    /// </summary>
    public void CreateBattleFriendAceSkill( User player )
    {
        // Skips when the battle has no friend, or when the friend's state is ADVENTURER.
        if( Singleton<BattleInfo>.Instance.Friend == null || Singleton<BattleInfo>.Instance.Friend.State == FriendInfo.FriendState.ADVENTURER )
            return;
        
        Card pCardInfo = player.GetFriendCard();
        if( pCardInfo == null
           || pCardInfo.data.AceSkill == null
           || pCardInfo.data.AceSkill.Sk_Type != eSkType.ace )
            return;
        
        // 친구 ace 스킬
        CreateAceSkill( pCardInfo, pCardInfo.data.AceSkill, player );
    }


    
    /// <summary>
    /// Fires an active skill on the given battle card without an explicit target list. Skills whose
    /// type is not active are ignored.
    /// </summary>
    public void CreateBattleActiveSkill( BattleCard CardData, Skill SkillData, User OwnUser )
    {
        if( SkillData.Sk_Type != eSkType.active ) return;
        
        CardSkill pSkillInfo = new CardSkill();
        pSkillInfo.CreateActiveSkill( CardData.m_CardInfo, SkillData, OwnUser );
        
        // Active skills take their level from specialised skill slot 0, which is also the slot the
        // passive loops leave out.
        int nSkillLevel = CardData.m_CardInfo.GetSpecializeSkillLv(0);
        for(int i=0; i<pSkillInfo.SkillEffectList.Count; ++i)
        {
            pSkillInfo.SkillEffectList[i].ExecuteSkillEffect( pSkillInfo, i, nSkillLevel );
        }
    }
    
    /// <summary>
    /// Targeted variant of CreateBattleActiveSkill. It does no skill-type check and hands
    /// TargetList to every effect, so the effects act on those cards.
    /// </summary>
    public void CreateBattleActiveSkillTarget( BattleCard CardInfo, Skill SkillData, User OwnUser, List<Card> TargetList )
    {
        CardSkill pSkillInfo = new CardSkill();
        pSkillInfo.CreateActiveSkill( CardInfo.m_CardInfo, SkillData, OwnUser );
        
        int nSkillLevel = CardInfo.m_CardInfo.GetSpecializeSkillLv(0);
        for(int i=0; i<pSkillInfo.SkillEffectList.Count; ++i)
        {
            pSkillInfo.SkillEffectList[i].ExecuteSkillEffect( pSkillInfo, TargetList, i, nSkillLevel );
        }
    }
    
    /// <summary>
    /// True only when the skill's Sk_Target_Section maps to SK_Tar_EnemyTarget or
    /// SK_Tar_OwnerTarget.
    /// </summary>
    public bool IsTargetActiveSkill( Skill SkillData )
    {
        eSKTARGET eTargetType = (eSKTARGET)SkillData.Sk_Target_Section;
        if( eTargetType == eSKTARGET.SK_Tar_EnemyTarget || eTargetType == eSKTARGET.SK_Tar_OwnerTarget )
            return true;
        
        return false;
    }

    /// <summary>
    /// Fires every non-timing passive skill on each of the user's cards. A skill is kept only if it
    /// is a passive row found in DBManager, has a non-zero id and level, has no timing condition,
    /// and wins its probability roll.
    /// </summary>
    public void CreateBattlePassiveSkill( User OwnUser, int nMatchDBSkillLevel = 0 )
    {
        for( int i=0; i<OwnUser.m_CardList.Count; ++i )
        {
            Card pCardInfo = OwnUser.GetCard( i );
            // Starts at 1 because slot 0 is the one read as the active-skill level in the active
            // paths.
            for( int j=1; j<pCardInfo.data.CharInfo.Skill_IDs.Length; ++j )
            {
                if( pCardInfo.data.CharInfo.Skill_IDs[j] == 0 ) continue;
                
                Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill( pCardInfo.data.CharInfo.Skill_IDs[j]);
                
                if( SkillData == null ) continue;
                if( SkillData.Sk_Type != eSkType.passive ) continue;
                
                int nSkillLevel = pCardInfo.GetSpecializeSkillLv(j);
                if( nSkillLevel == 0 ) continue;
                
                eSKCONDITION condition1 = (eSKCONDITION)SkillData.Sk_condition1;
                eSKCONDITION condition2 = (eSKCONDITION)SkillData.Sk_condition2;
                // A skill is excluded if either of its two conditions is timing-based. Such skills
                // are fired later by CreateTimingPassiveSkill instead.
                if( IsTimingCheckAceAndPassive( condition1 ) ||
                   IsTimingCheckAceAndPassive( condition2 ) )
                    continue;
                
                // Each qualifying skill gets its own roll, so two passives on one card succeed or
                // fail independently.
                if( !Instance.IsValidCreatePassiveProbability( SkillData.Sk_ID, nSkillLevel ) ) continue;
                
                CardSkill pSkillInfo = new CardSkill();
                pSkillInfo.CreatePassiveSkill( pCardInfo, SkillData, OwnUser );
                
                for(int n=0; n<pSkillInfo.SkillEffectList.Count; ++n)
                {
                    pSkillInfo.SkillEffectList[n].ExecuteSkillEffect( pSkillInfo, n, nSkillLevel );
                }
            }
        }
    }
    
    /// <summary>
    /// Fires the item-type skills granted by socketed spirit stones. The stone's Lv serves as the
    /// skill level, and the same timing and probability filters as card passives apply.
    /// </summary>
    public void CreateBattleSpiritStonesSkill( User OwnUser )
    {
        for( int i=0; i<OwnUser.m_CardList.Count; ++i )
        {
            Card pCardInfo = OwnUser.GetCard( i );
            // Walks every slot the character defines. Empty slots return null and are skipped by
            // the check below.
            for( int j=0; j<pCardInfo.data.CharInfo.SpiritStoneSlotCnt; ++j )
            {
                SpiritStone SpiritStone = pCardInfo.data.GetSpiritStone( j );
                
                if( SpiritStone != null ) {
                    int nSkillLevel = SpiritStone.Lv;
                    // One stone can carry several skill ids. Each one is looked up, filtered and
                    // rolled on its own at the stone's level.
                    foreach( int nSkillIndex in SpiritStone.ItemInfo.It_Skill_ids ) {
                        Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill( nSkillIndex);
                        
                        if( SkillData == null ) continue;
                        if( SkillData.Sk_Type != eSkType.item ) continue;
                        
                        // A level-0 stone never fires any of its skills.
                        if( nSkillLevel == 0 ) continue;

                        eSKCONDITION condition1 = (eSKCONDITION)SkillData.Sk_condition1;
                        eSKCONDITION condition2 = (eSKCONDITION)SkillData.Sk_condition2;
                        if( IsTimingCheckAceAndPassive( condition1 ) ||
                           IsTimingCheckAceAndPassive( condition2 ) )
                            continue;

                        if( !Instance.IsValidCreatePassiveProbability( SkillData.Sk_ID, nSkillLevel ) ) continue;

                        CardSkill pSkillInfo = new CardSkill();
                        pSkillInfo.CreatePassiveSkill( pCardInfo, SkillData, OwnUser);

                        for(int n=0; n<pSkillInfo.SkillEffectList.Count; ++n)
                        {
                            pSkillInfo.SkillEffectList[n].ExecuteSkillEffect( pSkillInfo, n, nSkillLevel );
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Fires the non-timing job skills of each card. Job skills get no type check and no
    /// probability roll, and always run at level 1.
    /// </summary>
    public void CreateBattleJobSkill( User player )
    {
        // Job skills are turned off entirely while a tutorial is active.
        if( TutorialManager.CreateInstance ) return;
        
        for( int i=0; i<player.m_CardList.Count; ++i )
        {
            Card pCardInfo = player.GetCard( i );
            
            for( int j=0; j<pCardInfo.ListJobSkillList.Count; ++j )
            {
                int skill_id = pCardInfo.ListJobSkillList[j];
                
                Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(skill_id);
                
                if( SkillData == null ) continue;
                
                eSKCONDITION condition1 = (eSKCONDITION)SkillData.Sk_condition1;
                eSKCONDITION condition2 = (eSKCONDITION)SkillData.Sk_condition2;
                if( IsTimingCheckAceAndPassive( condition1 ) ||
                   IsTimingCheckAceAndPassive( condition2 ) )
                    continue;
                
                CardSkill pSkillInfo = new CardSkill();
                pSkillInfo.CreateJobSkill( pCardInfo, SkillData, player);
                
                for(int n=0; n<pSkillInfo.SkillEffectList.Count; ++n)
                {
                    pSkillInfo.SkillEffectList[n].ExecuteSkillEffect( pSkillInfo, n, 1 );
                }
            }
        }
    }
    #endregion
    
    #region...Action

    /// <summary>
    /// True when at least one entry in CardActiveSkillList belongs to the user player. The loop
    /// only records whether any such entry exists.
    /// </summary>
    public bool IsExecuteSkillShow( eSTATE_BATTLESCENE SceneState )
    {
        bool bResult = false;
        foreach( CardSkill skill in CardActiveSkillList.Where(prop => prop.IsSkillOwnerUserPlayer() == true)) 
        {
            bResult = true;
        }
        
        return bResult;
    }

    /// <summary>
    /// True if any skill in CardActiveSkillList has this card as its CardInfo, compared with ==.
    /// </summary>
    public bool IsSkillExecuting( Card CardInfo )
    {
        for (int i = 0; i < CardActiveSkillList.Count; i++) {
            CardSkill skill = CardActiveSkillList [i];
            if (skill.CardInfo == CardInfo) {
                return true;
            }
        }
        return false;
    }
    
    /// <summary>
    /// Rolls the activation chance from GetSkillProbability, with the same fraction-to-percent
    /// conversion and truncation as IsValidCreatePassiveProbability.
    /// </summary>
    public bool CalcProbabilitySkillCreate( Card CardInfo, Skill SkillData )
    {
        // 성공확률
        float fProbability = GetSkillProbability(CardInfo,SkillData);
        return Util.IsSuccessProbability( 100, (int)(fProbability * 100f) );

    }
    /// <summary>
    /// Base chance plus growth per main skill level above 1. Example: base 0.2, growth 0.1 and
    /// MainSkLv 4 give 0.2 + 0.1 * 3 = 0.5.
    /// </summary>
    public float GetSkillProbability(Card CardInfo, Skill SkillData)
    {        
        return SkillData.Sk_Success_Per + SkillData.Sk_Success_Per_Growth * ( CardInfo.data.MainSkLv - 1 );
    }
    /// <summary>
    /// Checks up to two active conditions in order, and both must pass. A condition equal to
    /// NOTHING counts as passed, and a null skill fails.
    /// </summary>
    public bool IsValidActiveCondition( Skill SkillData, BattleCard BattleSkillCard )
    {
        if( SkillData == null ) return false;
        
        SK_Con_Base ConCheckInfo = null;
        if( SkillData.Sk_condition1 != (int)eSKCONDITION.NOTHING )
        {
            // Resolves a class named after the enum member through reflection and creates a fresh
            // instance on each call. Type.GetType with an unqualified name finds only types in the
            // calling assembly or mscorlib, and a null type makes Activator.CreateInstance throw.
            ConCheckInfo = (SK_Con_Base)System.Activator.CreateInstance(System.Type.GetType(((eSKCONDITION)SkillData.Sk_condition1).ToString()));
            if( ConCheckInfo.IsValidActiveCondition( BattleSkillCard ) == false )
            {
                ConCheckInfo = null;
                return false;
            }
            
            ConCheckInfo = null;
        }
        
        // Reached only if condition 1 passed or was NOTHING, so a failing first condition means
        // the second is never instantiated.
        if( SkillData.Sk_condition2 != (int)eSKCONDITION.NOTHING )
        {
            ConCheckInfo = (SK_Con_Base)System.Activator.CreateInstance(System.Type.GetType(((eSKCONDITION)SkillData.Sk_condition2).ToString()));
            if( ConCheckInfo.IsValidActiveCondition( BattleSkillCard ) == false )
            {
                ConCheckInfo = null;
                return false;
            }
            
            ConCheckInfo = null;
        }
        
        return true;
    }
    
    /// <summary>
    /// Passive counterpart of IsValidActiveCondition. Each condition class also receives its
    /// matching Sk_condition_value, so the same condition type can use different thresholds per
    /// skill.
    /// </summary>
    public bool IsValidPassiveCondition( Skill SkillData, Card SkillCard )
    {
        if( SkillData == null ) return false;
        
        SK_Con_Base ConCheckInfo = null;
        if( SkillData.Sk_condition1 != (int)eSKCONDITION.NOTHING )
        {
            ConCheckInfo = (SK_Con_Base)System.Activator.CreateInstance(System.Type.GetType(((eSKCONDITION)SkillData.Sk_condition1).ToString()));
            if( ConCheckInfo.IsValidPassiveCondition( SkillCard, SkillData.Sk_condition_value1 ) == false )
            {
                ConCheckInfo = null;
                return false;
            }
            
            ConCheckInfo = null;
        }
        
        if( SkillData.Sk_condition2 != (int)eSKCONDITION.NOTHING )
        {
            ConCheckInfo = (SK_Con_Base)System.Activator.CreateInstance(System.Type.GetType(((eSKCONDITION)SkillData.Sk_condition2).ToString()));
            if( ConCheckInfo.IsValidPassiveCondition( SkillCard, SkillData.Sk_condition_value2 ) == false )
            {
                ConCheckInfo = null;
                return false;
            }
            
            ConCheckInfo = null;
        }
        
        return true;
    }
    
    /// <summary>
    /// Looks only at condition 1. It returns that condition object when it reports
    /// IsAutoPlayAfterActiveSkill, and null otherwise, including when the skill is null or the
    /// condition is NOTHING.
    /// </summary>
    public SK_Con_Base IsAutoPlayAfterActiveSkill( Skill SkillData, BattleCard BattleSkillCard )
    {
        if( SkillData == null ) return null;
        
        SK_Con_Base ConCheckInfo = null;
        if( SkillData.Sk_condition1 != (int)eSKCONDITION.NOTHING ) {
            ConCheckInfo = (SK_Con_Base)System.Activator.CreateInstance(System.Type.GetType( ((eSKCONDITION)SkillData.Sk_condition1).ToString() ) );
            if( ConCheckInfo.IsAutoPlayAfterActiveSkill() ) return ConCheckInfo;
        }

        return null;
    }
    
    /// <summary>
    /// Decides whether the card effect is shown for a skill. Passives show only when condition 1 is
    /// timing-based, ace skills never show, and every other type returns true.
    /// </summary>
    public bool IsSkillCardEffectShow( Skill SkillData )
    {
        if( SkillData == null ) return false;
        
        if( SkillData.Sk_Type == eSkType.passive )
        {
            eSKCONDITION eTiming = (eSKCONDITION)SkillData.Sk_condition1;
            if( IsTimingCheckAceAndPassive( eTiming ) ) return true;
            
            return false;
        }
        
        if( SkillData.Sk_Type == eSkType.ace ) return false;
        
        // For active skills the auto-play lookup runs, but the result is true whether it finds a
        // condition or not.
        if( SkillData.Sk_Type == eSkType.active )
        {
            SK_Con_Base pConCheckInfo = Instance.IsAutoPlayAfterActiveSkill( SkillData, null );
            if( pConCheckInfo != null ) return true;
        }
        
        return true;
    }
    
    
    /// <summary>
    /// Classifies an effect as a buff (true) or not (false). Some decrease effects count as buffs
    /// because they lower damage taken or an enemy stat, for example DecRateDamage and
    /// DecRateDEFEnemy. Any effect not listed returns false.
    /// </summary>
    public bool IsSkillEffectBuff( eSKEFFECT Type )
    {
        switch( Type )
        {
            case eSKEFFECT.SK_Eff_IncHP:
            case eSKEFFECT.SK_Eff_IncRateHP:
            case eSKEFFECT.SK_Eff_IncAtk:
            case eSKEFFECT.SK_Eff_IncRateAtk:
            case eSKEFFECT.SK_Eff_IncDef:
            case eSKEFFECT.SK_Eff_IncRateDef:
            case eSKEFFECT.SK_Eff_DecRateDamage:
            case eSKEFFECT.SK_Eff_IncRateDamage:
            case eSKEFFECT.SK_Eff_RecoveryHPByDamage:
            case eSKEFFECT.SK_Eff_PlusCritical:
            case eSKEFFECT.SK_Eff_IncRateMental:
            case eSKEFFECT.SK_Eff_IncRateBallOwn:
            case eSKEFFECT.SK_Eff_IncRateActionSpeed:
            case eSKEFFECT.SK_Eff_IncRateCriticalChance:
            case eSKEFFECT.SK_Eff_IncRateCounterChance:
            case eSKEFFECT.SK_Eff_IncRateATB:
            case eSKEFFECT.SK_Eff_IncRateSpirits:
            case eSKEFFECT.SK_Eff_DecRateSpirits:
            case eSKEFFECT.SK_Eff_IncRateMaxHP:
            case eSKEFFECT.SK_Eff_DecRateDEFEnemy:
            case eSKEFFECT.SK_Eff_DecRateCounterEnemy:
            case eSKEFFECT.SK_Eff_DecRateCriticalEnemy:
            case eSKEFFECT.SK_Eff_AddIncRateATKToGK:
            case eSKEFFECT.SK_Eff_OneMoreAction:
            case eSKEFFECT.SK_Eff_Over2IncRateATK:
            case eSKEFFECT.SK_Eff_Over2IncRateATB:
            case eSKEFFECT.SK_Eff_IncATKByRatePASS:
            case eSKEFFECT.SK_Eff_IncATKByRateTEC:
            case eSKEFFECT.SK_Eff_DecRateDamageRedElement:
            case eSKEFFECT.SK_Eff_DecRateDamageBlueElement:
            case eSKEFFECT.SK_Eff_DecRateDamageGreenElement:
            case eSKEFFECT.SK_Eff_DecRateDamageYellowElement:
            case eSKEFFECT.SK_Eff_DecRateDamagePurpleElement:
            case eSKEFFECT.SK_Eff_IncRatePass:
            case eSKEFFECT.SK_Eff_IncRateSteal:
            case eSKEFFECT.SK_Eff_IncRateByPassEffect:
            case eSKEFFECT.SK_Eff_IncRateAtkSteal:
                return true;
            case eSKEFFECT.SK_Eff_DecAtk:
            case eSKEFFECT.SK_Eff_DecRateAtk:
            case eSKEFFECT.SK_Eff_DecDef:
            case eSKEFFECT.SK_Eff_DecRateDef:
            case eSKEFFECT.SK_Eff_DecRateMental:
            case eSKEFFECT.SK_Eff_DecRateBallOwn:
            case eSKEFFECT.SK_Eff_DecRateActionSpeed:
            case eSKEFFECT.SK_Eff_DecRateCriticalChance:
            case eSKEFFECT.SK_Eff_DecRateCounterChance:
            case eSKEFFECT.SK_Eff_DecRateATB:
            case eSKEFFECT.SK_Eff_DecRateMaxHP:
            case eSKEFFECT.SK_Eff_BlackOut:
            case eSKEFFECT.SK_Eff_DecRatePass:
            case eSKEFFECT.SK_Eff_DecRateSteal:
            case eSKEFFECT.SK_Eff_DecRateAtkSteal:
                return false;
        }
        
        return false;
    }
    
    /// <summary>
    /// Builds the signed label for an effect value. Flat effects print the truncated integer, rate
    /// effects print the value times 100 with a percent sign, and positive values gain a leading
    /// plus.
    /// </summary>
    public string GetEffectValue( eSKEFFECT Type, float fValue )
    {
        string strEffValue = string.Empty;
        
        switch( Type )
        {
            case eSKEFFECT.SK_Eff_IncHP:
            case eSKEFFECT.SK_Eff_IncAtk:
            case eSKEFFECT.SK_Eff_IncDef:
            case eSKEFFECT.SK_Eff_RecoveryHPByDamage:
            case eSKEFFECT.SK_Eff_IncRateATB:
                // Flat amounts: 120.7 prints as "120" and becomes "+120" further down.
                strEffValue = ( (int)fValue ).ToString();
                break;
                
            case eSKEFFECT.SK_Eff_IncRateHP:
            case eSKEFFECT.SK_Eff_IncRateAtk:
            case eSKEFFECT.SK_Eff_IncRateDef:
            case eSKEFFECT.SK_Eff_IncRateDamage:
            case eSKEFFECT.SK_Eff_IncRateMental:
            case eSKEFFECT.SK_Eff_IncRateBallOwn:
            case eSKEFFECT.SK_Eff_IncRateActionSpeed:
            case eSKEFFECT.SK_Eff_IncRateCriticalChance:
            case eSKEFFECT.SK_Eff_IncRateCounterChance:
            case eSKEFFECT.SK_Eff_IncRateMaxHP:
            case eSKEFFECT.SK_Eff_IncRatePass:
            case eSKEFFECT.SK_Eff_IncRateSteal:
            case eSKEFFECT.SK_Eff_IncRateByPassEffect:
            case eSKEFFECT.SK_Eff_IncRateAtkSteal:
                // Rate values are stored as fractions: 0.25 prints as "25%" and becomes "+25%".
                strEffValue = ( fValue * 100f ).ToString() + "%"; 
                break;
                
            case eSKEFFECT.SK_Eff_DecAtk:
            case eSKEFFECT.SK_Eff_DecDef:
            case eSKEFFECT.SK_Eff_DecRateATB:
                // Note that DecRateATB is printed as a flat integer here, even though it is
                // grouped with rate effects in IsSkillEffectBuff.
                strEffValue = ( (int)fValue ).ToString();
                break;
                
            case eSKEFFECT.SK_Eff_DecRateAtk:
            case eSKEFFECT.SK_Eff_DecRateDef:
            case eSKEFFECT.SK_Eff_DecRateDamage:
            case eSKEFFECT.SK_Eff_DecRateMental:
            case eSKEFFECT.SK_Eff_DecRateBallOwn:
            case eSKEFFECT.SK_Eff_DecRateActionSpeed:
            case eSKEFFECT.SK_Eff_DecRateCriticalChance:
            case eSKEFFECT.SK_Eff_DecRateCounterChance:
            case eSKEFFECT.SK_Eff_DecRateMaxHP:
            case eSKEFFECT.SK_Eff_DecRatePass:
            case eSKEFFECT.SK_Eff_DecRateSteal:
            case eSKEFFECT.SK_Eff_DecRateAtkSteal:
                strEffValue = ( fValue * 100f ).ToString() + "%"; 
                break;
                
            case eSKEFFECT.SK_Eff_IncRateSpirits:
            case eSKEFFECT.SK_Eff_DecRateSpirits:
            case eSKEFFECT.SK_Eff_IncAllPow:
            case eSKEFFECT.SK_Eff_IncAllTec:
            case eSKEFFECT.SK_Eff_IncAllPhy:
            case eSKEFFECT.SK_Eff_IncAllSpd:
                // pow, tec, phy, spd 스탯은 아이콘만 보여준다.
                break;
        }
        
        // Only strictly positive values get a plus. Zero stays unsigned, and negative numbers keep
        // the minus sign from ToString, so -0.1 on a rate effect prints "-10%". Types that produce
        // an empty label above still receive the plus when positive.
        if( fValue > 0 )
        {
            strEffValue = "+" + strEffValue;
        }
        
        return strEffValue;
    }

    /// <summary>
    /// Returns the sprite name for the HP group or the max-HP group. Any other effect gets an empty
    /// string.
    /// </summary>
    public string GetEffectTypeSpriteName( eSKEFFECT Type )
    {
        string strSprName = string.Empty;
        switch( Type )
        {
            case eSKEFFECT.SK_Eff_IncHP:
            case eSKEFFECT.SK_Eff_IncRateHP:
            // hp는 배율이 적용되지 않음.
            case eSKEFFECT.SK_Eff_RecoveryHPByDamage:
                strSprName = "txt_numSkill_hp";
                break;
                
            case eSKEFFECT.SK_Eff_IncRateMaxHP:
            case eSKEFFECT.SK_Eff_DecRateMaxHP:
            case eSKEFFECT.SK_Eff_IncMaxHP:
            case eSKEFFECT.SK_Eff_DecMaxHP:
                strSprName = "txt_numSkill_MaxHP";
                break;
        }
        
        return strSprName;
    }
    
    /// <summary>
    /// True for the five active command conditions: steal, attack, shoot, pass and long pass. Every
    /// other condition is false.
    /// </summary>
    public bool IsCommandSkill( eSKCONDITION condition )
    {
        switch( condition )
        {
            case eSKCONDITION.SK_Con_ActiveSteal:
            case eSKCONDITION.SK_Con_ActiveAttack:
            case eSKCONDITION.SK_Con_ActiveShoot:
            case eSKCONDITION.SK_Con_ActivePass:
            case eSKCONDITION.SK_Con_ActiveLongPass:
                return true;
                
            default:
                return false;
        }
    }
    
    /// <summary>
    /// Lists the conditions that are treated as timing-based. The bulk creation passes skip these,
    /// and CreateTimingPassiveSkill fires them when a matching condition is passed in.
    /// </summary>
    public bool IsTimingCheckAceAndPassive( eSKCONDITION condition )
    {
        switch( condition )
        {
            case eSKCONDITION.SK_Con_CriticalAttack:
            case eSKCONDITION.SK_Con_CounterAttack:
            case eSKCONDITION.SK_Con_Steal:
            case eSKCONDITION.SK_Con_Attack:
            case eSKCONDITION.SK_Con_Shoot:
            case eSKCONDITION.SK_Con_Pass:
            case eSKCONDITION.SK_Con_StartBonusATB:
            case eSKCONDITION.SK_Con_EnableActiveSkill:
            case eSKCONDITION.SK_Con_AtAttackToMe:
            case eSKCONDITION.SK_Con_AtAttackToYou:
            case eSKCONDITION.SK_Con_AtAttackedToMe:
            case eSKCONDITION.SK_Con_AtAttackedToYou:
            case eSKCONDITION.SK_Con_AtYouDie:
            case eSKCONDITION.SK_Con_SuccessAttack:
                return true;
        }
        
        return false;
    }
    
    /// <summary>
    /// True only for the two conditions that point at the owner: being about to attack and being
    /// attacked.
    /// </summary>
    public bool IsTargetMePassiveSkill( eSKCONDITION condition )
    {
        switch( condition )
        {
            case eSKCONDITION.SK_Con_AtAttackToMe:
            case eSKCONDITION.SK_Con_AtAttackedToMe:
                return true;
        }
        
        return false;
    }
    
    /// <summary>
    /// Reports whether a card has any skill whose first condition is AtAttackToMe or AtAttackToYou.
    /// It scans specialised slots from index 1, then spirit-stone skills, then job skills, and
    /// returns on the first match.
    /// </summary>
    public bool IsValidAtAttackPassiveSkill( Card CardInfo )
    {
        // Empty ids and level-0 slots are skipped, so an unlearned skill does not count.
        for( int j=1; j<CardInfo.data.CharInfo.Skill_IDs.Length; ++j )
        {
            if( CardInfo.data.CharInfo.Skill_IDs[j] == 0 ) continue;
            
            Skill SkillData = CardInfo.data.GetSpecializedSkill(j);
            int nSkillLevel = CardInfo.GetSpecializeSkillLv(j);
            
            if( nSkillLevel == 0 ) continue;
            
            eSKCONDITION condition1 = (eSKCONDITION)SkillData.Sk_condition1;
            if( condition1 == eSKCONDITION.SK_Con_AtAttackToMe ||
               condition1 == eSKCONDITION.SK_Con_AtAttackToYou )
                return true;
        }

        // Stones that are empty or at level 0 are skipped before their skill ids are examined.
        for( int j = 0; j < CardInfo.data.CharInfo.SpiritStoneSlotCnt; ++j )
        {
            SpiritStone SpiritStone = CardInfo.data.GetSpiritStone( j );
            
            if( SpiritStone == null ) continue;
            
            int nSkillLevel = SpiritStone.Lv;
            if( nSkillLevel == 0 ) continue;

            foreach( int nSkillIndex in SpiritStone.ItemInfo.It_Skill_ids )
            {
                Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill( nSkillIndex);
                
                if( SkillData == null )
                    continue;
                
                eSKCONDITION condition1 = (eSKCONDITION)SkillData.Sk_condition1;
                if( condition1 == eSKCONDITION.SK_Con_AtAttackToMe ||
                   condition1 == eSKCONDITION.SK_Con_AtAttackToYou )
                    return true;
            }
        }
        
        // Job skills are matched by their first condition only.
        for( int n=0; n<CardInfo.ListJobSkillList.Count; ++n )
        {
            int skill_id = CardInfo.ListJobSkillList[n];
            
            Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(skill_id);
            
            eSKCONDITION condition1 = (eSKCONDITION)SkillData.Sk_condition1;
            if( condition1 == eSKCONDITION.SK_Con_AtAttackToMe ||
               condition1 == eSKCONDITION.SK_Con_AtAttackToYou )
                return true;
        }
        
        return false;
    }
    
    /// <summary>
    /// Attacked-side counterpart of IsValidAtAttackPassiveSkill. It matches AtAttackedToMe or
    /// AtAttackedToYou across the same three sources, in the same order.
    /// </summary>
    public bool IsValidAtAttackedPassiveSkill( Card CardInfo )
    {
        for( int j=1; j<CardInfo.data.CharInfo.Skill_IDs.Length; ++j )
        {
            if( CardInfo.data.CharInfo.Skill_IDs[j] == 0 ) continue;
            
            Skill SkillData = CardInfo.data.GetSpecializedSkill(j);
            
            eSKCONDITION condition1 = (eSKCONDITION)SkillData.Sk_condition1;
            if( condition1 == eSKCONDITION.SK_Con_AtAttackedToMe ||
                condition1 == eSKCONDITION.SK_Con_AtAttackedToYou )
                return true;
        }
        
        for( int j = 0; j < CardInfo.data.CharInfo.SpiritStoneSlotCnt; ++j )
        {
            SpiritStone SpiritStone = CardInfo.data.GetSpiritStone( j );
            
            if( SpiritStone == null )
                continue;

            foreach( int nSkillIndex in SpiritStone.ItemInfo.It_Skill_ids )
            {
                int nSkillLevel = SpiritStone.Lv;
                if( nSkillLevel == 0 ) continue;

                Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill( nSkillIndex);
                
                eSKCONDITION condition1 = (eSKCONDITION)SkillData.Sk_condition1;
                if( condition1 == eSKCONDITION.SK_Con_AtAttackedToMe ||
                   condition1 == eSKCONDITION.SK_Con_AtAttackedToYou )
                    return true;
            }
        }
        
        for( int n=0; n<CardInfo.ListJobSkillList.Count; ++n )
        {
            int skill_id = CardInfo.ListJobSkillList[n];
            
            Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(skill_id);
            
            eSKCONDITION condition1 = (eSKCONDITION)SkillData.Sk_condition1;
            if( condition1 == eSKCONDITION.SK_Con_AtAttackedToMe ||
               condition1 == eSKCONDITION.SK_Con_AtAttackedToYou )
                return true;
        }
        
        return false;
    }

    /// <summary>
    /// Generic form of the two scans above. It returns true if any learned specialised skill, any
    /// levelled spirit-stone skill or any job skill has exactly this first condition.
    /// </summary>
    public bool IsHavePassiveSkill( Card CardInfo, eSKCONDITION condition )
    {
        for( int j=1; j<CardInfo.data.CharInfo.Skill_IDs.Length; ++j )
        {
            if( CardInfo.data.CharInfo.Skill_IDs[j] == 0 ) continue;
            
            int nSkillLevel = CardInfo.GetSpecializeSkillLv(j);
            if( nSkillLevel == 0 ) continue;

            Skill SkillData = CardInfo.data.GetSpecializedSkill(j);
            eSKCONDITION condition1 = (eSKCONDITION)SkillData.Sk_condition1;
            if( condition1 == condition ) return true;
        }
        
        for( int j = 0; j < CardInfo.data.CharInfo.SpiritStoneSlotCnt; ++j )
        {
            SpiritStone SpiritStone = CardInfo.data.GetSpiritStone( j );
            
            if( SpiritStone == null )
                continue;

            foreach( int nSkillIndex in SpiritStone.ItemInfo.It_Skill_ids )
            {
                int nSkillLevel = SpiritStone.Lv;
                if( nSkillLevel == 0 ) continue;

                Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill( nSkillIndex);
                
                eSKCONDITION condition1 = (eSKCONDITION)SkillData.Sk_condition1;
                if( condition1 == condition ) return true;
            }
        }
        
        for( int n=0; n<CardInfo.ListJobSkillList.Count; ++n )
        {
            int skill_id = CardInfo.ListJobSkillList[n];
            
            Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(skill_id);
            eSKCONDITION condition1 = (eSKCONDITION)SkillData.Sk_condition1;
            if( condition1 == condition ) return true;
        }
        
        return false;
    }

    /// <summary>
    /// Fires every skill on the card whose first condition equals the given condition, with no
    /// explicit targets. Card passives run first, then spirit-stone skills, then job skills.
    /// </summary>
    public void CreateTimingPassiveSkill( Card CardInfo, eSKCONDITION condition )
    {
        CreateTimingCardPassiveSkill( CardInfo, condition );
        CreateTimingSpiritStoneSkill( CardInfo, condition );
        CreateTimingCardJobSkill( CardInfo, condition );
    }
    
    /// <summary>
    /// For each matching slot from index 1, the skill must have a non-zero level, pass
    /// IsValidPassiveCondition and win its roll. It then fires, plays the receive effect on the
    /// card's panel and writes a passive log entry.
    /// </summary>
    private void CreateTimingCardPassiveSkill( Card CardInfo, eSKCONDITION condition )
    {
        for( int j=1; j<CardInfo.data.CharInfo.Skill_IDs.Length; ++j )
        {
            if( CardInfo.data.CharInfo.Skill_IDs[j] == 0 ) continue;
            
            Skill SkillData = CardInfo.data.GetSpecializedSkill(j);
            
            eSKCONDITION condition1 = (eSKCONDITION)SkillData.Sk_condition1;
            
            if( condition1 == condition )
            {
                int nSkillLevel = CardInfo.GetSpecializeSkillLv(j);
                // The level is read only after the condition matches, so slots with other
                // conditions cost no level lookup.
                if( nSkillLevel == 0 ) continue;
                
                // 조건 검사
                if( IsValidPassiveCondition( SkillData, CardInfo ) == false ) continue;
                if( Instance.IsValidCreatePassiveProbability( SkillData.Sk_ID, nSkillLevel ) == false ) continue;
                
                // The owner is chosen from the card's side, not passed in, so the skill, panel
                // lookup and log all use the card's own player.
                User pCheckUser=null;
                if( CardInfo.IsUserPlayerCard() )
                    pCheckUser = Singleton<BattleInfo>.Instance.UserPlayer;
                else
                    pCheckUser = Singleton<BattleInfo>.Instance.RivalPlayer;
                
                CardSkill pSkillInfo = new CardSkill();
                pSkillInfo.CreatePassiveSkill( CardInfo, SkillData, pCheckUser );
                
                for(int n=0; n<pSkillInfo.SkillEffectList.Count; ++n)
                {
                    pSkillInfo.SkillEffectList[n].ExecuteSkillEffect( pSkillInfo, n, nSkillLevel );
                }
                
                // The visual is optional. If the panel manager has no BattleCard for this owner
                // and card, the effects still apply and the log is still written.
                BattleCard TargetBattleCard = CardPanelManager.Instance.GetBattleCard( pCheckUser, CardInfo );
                if( TargetBattleCard != null )
                {
                    TargetBattleCard.ShowReceiveSkillEffectAtCreate();
                }
                
                // The log records the skill id, the card's level and the level the skill fired at.
                BattleLogManager.Instance.CreateLog( pCheckUser, eBATTLELOG.LOG_SkillPassive,
                                                    SkillData.Sk_ID, CardInfo.data.Lv, nSkillLevel );
            }
        }
    }

    /// <summary>
    /// Spirit-stone version of the timing pass. It uses the same filters and roll as card passives,
    /// with the stone's Lv as the skill level.
    /// </summary>
    private void CreateTimingSpiritStoneSkill( Card CardInfo, eSKCONDITION condition )
    {
        for( int j = 0; j < CardInfo.data.CharInfo.SpiritStoneSlotCnt; ++j )
        {
            SpiritStone SpiritStone = CardInfo.data.GetSpiritStone( j );
            
            if( SpiritStone != null ) {
                int nSkillLevel = SpiritStone.Lv;
                foreach( int nSkillIndex in SpiritStone.ItemInfo.It_Skill_ids ) {
                    if( nSkillLevel == 0 ) continue;

                    Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(nSkillIndex);
                    
                    eSKCONDITION condition1 = (eSKCONDITION)SkillData.Sk_condition1;
                    if( condition1 == condition ) {
                        // 조건 검사
                        if( IsValidPassiveCondition( SkillData, CardInfo ) == false ) continue;
                        if( Instance.IsValidCreatePassiveProbability( SkillData.Sk_ID, nSkillLevel ) == false ) continue;

                        User pCheckUser = CardInfo.IsUserPlayerCard()
                            ? Singleton<BattleInfo>.Instance.UserPlayer
                                    : Singleton<BattleInfo>.Instance.RivalPlayer;

                        CardSkill pSkillInfo = new CardSkill();
                        pSkillInfo.CreatePassiveSkill( CardInfo, SkillData, pCheckUser);

                        for(int n=0; n<pSkillInfo.SkillEffectList.Count; ++n) {
                            pSkillInfo.SkillEffectList[n].ExecuteSkillEffect( pSkillInfo, n, nSkillLevel );
                        }

                        BattleCard TargetBattleCard = CardPanelManager.Instance.GetBattleCard( pCheckUser, CardInfo );
                        if( TargetBattleCard != null ) {
                            TargetBattleCard.ShowReceiveSkillEffectAtCreate();
                        }

                        BattleLogManager.Instance.CreateLog( pCheckUser, eBATTLELOG.LOG_SkillPassive,
                            SkillData.Sk_ID, CardInfo.data.Lv, nSkillLevel );
                    }
                }
            }
        }
    }

    /// <summary>
    /// Job-skill version of the timing pass. After IsValidPassiveCondition it fires directly, with
    /// no probability roll, no panel effect and no log entry, and always runs at level 1.
    /// </summary>
    private void CreateTimingCardJobSkill( Card CardInfo, eSKCONDITION condition )
    {
        if( TutorialManager.CreateInstance ) return;
        
        for( int j=0; j<CardInfo.ListJobSkillList.Count; ++j )
        {
            int skill_id = CardInfo.ListJobSkillList[j];
            // An id of 0 marks an empty job slot. The target-list overload below skips it the
            // same way.
            if( skill_id == 0 ) continue;
            
            Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(skill_id);
            
            eSKCONDITION condition1 = (eSKCONDITION)SkillData.Sk_condition1;
            
            if( condition1 == condition )
            {
                // 조건 검사
                if( IsValidPassiveCondition( SkillData, CardInfo ) == false ) continue;
                
                User pCheckUser=null;
                if( CardInfo.IsUserPlayerCard() )
                    pCheckUser = Singleton<BattleInfo>.Instance.UserPlayer;
                else
                    pCheckUser = Singleton<BattleInfo>.Instance.RivalPlayer;
                
                CardSkill pSkillInfo = new CardSkill();
                pSkillInfo.CreateJobSkill( CardInfo, SkillData, pCheckUser);
                
                for(int n=0; n<pSkillInfo.SkillEffectList.Count; ++n)
                {
                    // Job skill effects always run at level 1, matching CreateBattleJobSkill.
                    pSkillInfo.SkillEffectList[n].ExecuteSkillEffect( pSkillInfo, n, 1 );
                }
            }
        }
    }

    /// <summary>
    /// Targeted version of the timing pass. TargetList is passed by reference to all three
    /// sub-passes in order, so any change made to it by an earlier pass is seen by the later ones.
    /// </summary>
    public void CreateTimingPassiveSkill( Card CardInfo, List<Card> TargetList, eSKCONDITION condition, bool bCheckException = false /*해당 옵션을 넘어오면 potem,revenge에 중복되는 체크를 한번더 한다. */ )
    {
        CreateTimingCardPassiveSkill( CardInfo, TargetList, condition, bCheckException );
        CreateTimingSpiritStoneSkill( CardInfo, TargetList, condition, bCheckException );
        CreateTimingCardJobSkill( CardInfo, TargetList, condition, bCheckException  );
    }

    /// <summary>
    /// Same filters as the untargeted card pass. When bCheckException is set, skills carrying
    /// OneMoreAction or BlackOut are also checked against the targets before they fire, and the
    /// effects then act on TargetList.
    /// </summary>
    private void CreateTimingCardPassiveSkill( Card CardInfo, List<Card> TargetList, eSKCONDITION condition, bool bCheckException = false /*해당 옵션을 넘어오면 potem,revenge에 중복되는 체크를 한번더 한다. */ )
    {
        for( int j=1; j<CardInfo.data.CharInfo.Skill_IDs.Length; ++j )
        {
            if( CardInfo.data.CharInfo.Skill_IDs[j] == 0 ) continue;
            
            Skill SkillData = CardInfo.data.GetSpecializedSkill(j);
            
            eSKCONDITION condition1 = (eSKCONDITION)SkillData.Sk_condition1;
            
            if( condition1 == condition )
            {
                int nSkillLevel = CardInfo.GetSpecializeSkillLv(j);
                if( nSkillLevel == 0 ) continue;
                
                // 조건 검사
                if( IsValidPassiveCondition( SkillData, CardInfo ) == false ) continue;
                if( Instance.IsValidCreatePassiveProbability( SkillData.Sk_ID, nSkillLevel ) == false ) continue;
                
                User pCheckUser=null;
                if( CardInfo.IsUserPlayerCard() )
                    pCheckUser = Singleton<BattleInfo>.Instance.UserPlayer;
                else
                    pCheckUser = Singleton<BattleInfo>.Instance.RivalPlayer;

                // 디버프 성공스킬 한수는 발동 방해된다
                if( bCheckException )
                {
                    // A OneMoreAction skill reads TargetList[0], so the list must hold at least
                    // one card when such a skill reaches this check. The skill is skipped if that
                    // card already has an extra action pending.
                    if( IsHaveSkillEffect( SkillData, eSKEFFECT.SK_Eff_OneMoreAction ) )
                    {
                        if( TargetList[0].HaveOneMoreAction ) continue;
                        if( TargetList[0].eSkillEffPos != (eSKILL_EFF_POS)pCheckUser.m_CurrentPosition ) continue; // 내 패널티 차례가 아니기 때문에 성공판정을 할수없다.
                    }
                    // For BlackOut skills, goalkeeper cards are removed from the caller's list in
                    // place. If that leaves no targets, this skill is skipped.
                    if( IsHaveSkillEffect( SkillData, eSKEFFECT.SK_Eff_BlackOut ) )
                    {
                        for( int nIndex = 0; nIndex < TargetList.Count; ++nIndex )
                        {
                            if( TargetList[nIndex].IsGK )
                            {
                                TargetList.Remove( TargetList[nIndex] );
                            }
                        }
                        // An emptied list stays empty for the spirit-stone and job passes that
                        // follow in CreateTimingPassiveSkill.
                        if( TargetList.Count == 0 ) continue;
                    }
                }
                
                CardSkill pSkillInfo = new CardSkill();
                pSkillInfo.CreatePassiveSkill( CardInfo, SkillData, pCheckUser );
                
                for(int n=0; n<pSkillInfo.SkillEffectList.Count; ++n)
                {
                    pSkillInfo.SkillEffectList[n].ExecuteSkillEffect( pSkillInfo, TargetList, n, nSkillLevel );
                }
                
                BattleCard TargetBattleCard = CardPanelManager.Instance.GetBattleCard( pCheckUser, CardInfo );
                if( TargetBattleCard != null )
                {
                    TargetBattleCard.ShowReceiveSkillEffectAtCreate();
                }
                

                BattleLogManager.Instance.CreateLog( pCheckUser, eBATTLELOG.LOG_SkillPassive,
                                                    SkillData.Sk_ID, CardInfo.data.Lv, nSkillLevel );
            }
        }
    }
    
    /// <summary>
    /// Spirit-stone version of the targeted timing pass. It applies the same filters, roll and
    /// exception checks, with the stone's Lv as the level, and it edits the same shared TargetList.
    /// </summary>
    private void CreateTimingSpiritStoneSkill( Card CardInfo, List<Card> TargetList, eSKCONDITION condition, bool bCheckException = false /*해당 옵션을 넘어오면 potem,revenge에 중복되는 체크를 한번더 한다. */ )
    {
        for( int j = 0; j < CardInfo.data.CharInfo.SpiritStoneSlotCnt; ++j )
        {
            SpiritStone SpiritStone = CardInfo.data.GetSpiritStone( j );
            
            if( SpiritStone == null )
                continue;

            int nSkillLevel = SpiritStone.Lv;
            foreach( int nSkillIndex in SpiritStone.ItemInfo.It_Skill_ids ) {
                if( nSkillLevel == 0 ) continue;

                Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(nSkillIndex);
                
                eSKCONDITION condition1 = (eSKCONDITION)SkillData.Sk_condition1;
                if( condition1 == condition ) {
                    // 조건 검사
                    if( IsValidPassiveCondition( SkillData, CardInfo ) == false ) continue;
                    if( Instance.IsValidCreatePassiveProbability( SkillData.Sk_ID, nSkillLevel ) == false ) continue;

                    User pCheckUser = CardInfo.IsUserPlayerCard()
                        ? Singleton<BattleInfo>.Instance.UserPlayer
                                : Singleton<BattleInfo>.Instance.RivalPlayer;


                    // 디버프 성공스킬 한수는 발동 방해된다
                    if( bCheckException ) {
                        if( IsHaveSkillEffect( SkillData, eSKEFFECT.SK_Eff_OneMoreAction ) ) {
                            if( TargetList [0].HaveOneMoreAction )
                                continue;
                            if( TargetList[0].eSkillEffPos != (eSKILL_EFF_POS)pCheckUser.m_CurrentPosition )
                               continue; // 내 패널티 차례가 아니기 때문에 성공판정을 할수없다.
                        }
                        if( IsHaveSkillEffect( SkillData, eSKEFFECT.SK_Eff_BlackOut ) ) {
                            for( int nIndex = 0; nIndex < TargetList.Count; ++nIndex ) {
                                if( TargetList[nIndex].IsGK ) {
                                    TargetList.Remove( TargetList[nIndex] );
                                }
                            }
                            if( TargetList.Count == 0 ) continue;
                        }
                    }

                    CardSkill pSkillInfo = new CardSkill();
                    pSkillInfo.CreatePassiveSkill( CardInfo, SkillData, pCheckUser );

                    for(int n=0; n<pSkillInfo.SkillEffectList.Count; ++n) {
                        pSkillInfo.SkillEffectList[n].ExecuteSkillEffect( pSkillInfo, TargetList, n, nSkillLevel );
                    }

                    BattleCard TargetBattleCard = CardPanelManager.Instance.GetBattleCard( pCheckUser, CardInfo );
                    if( TargetBattleCard != null ) {
                        TargetBattleCard.ShowReceiveSkillEffectAtCreate();
                    }


                    BattleLogManager.Instance.CreateLog( pCheckUser, eBATTLELOG.LOG_SkillPassive,
                                                        SkillData.Sk_ID, CardInfo.data.Lv, nSkillLevel );
                }
            }
        }
    }

    /// <summary>
    /// Job-skill version of the targeted timing pass. Empty job slots and tutorials are skipped,
    /// there is no probability roll, and the exception checks match the other two passes. Effects
    /// run on TargetList at level 1, with no panel effect or log entry.
    /// </summary>
    private void CreateTimingCardJobSkill( Card CardInfo, List<Card> TargetList, eSKCONDITION condition, bool bCheckException = false /*해당 옵션을 넘어오면 potem,revenge에 중복되는 체크를 한번더 한다. */)
    {
        if( TutorialManager.CreateInstance ) return;
        
        for( int j=0; j<CardInfo.ListJobSkillList.Count; ++j )
        {
            int skill_id = CardInfo.ListJobSkillList[j];
            if( skill_id == 0 ) continue;
            Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(skill_id);
            
            eSKCONDITION condition1 = (eSKCONDITION)SkillData.Sk_condition1;
            
            if( condition1 == condition )
            {
                // 조건 검사
                if( IsValidPassiveCondition( SkillData, CardInfo ) == false ) continue;
                
                User pCheckUser=null;
                if( CardInfo.IsUserPlayerCard() )
                    pCheckUser = Singleton<BattleInfo>.Instance.UserPlayer;
                else
                    pCheckUser = Singleton<BattleInfo>.Instance.RivalPlayer;
                
                if( bCheckException )
                {
                    if( IsHaveSkillEffect( SkillData, eSKEFFECT.SK_Eff_OneMoreAction ) )
                    {
                        if( TargetList[0].HaveOneMoreAction ) continue;
                        if( TargetList[0].eSkillEffPos != (eSKILL_EFF_POS)pCheckUser.m_CurrentPosition ) continue; // 내 패널티 차례가 아니기 때문에 성공판정을 할수없다.
                    }
                    if( IsHaveSkillEffect( SkillData, eSKEFFECT.SK_Eff_BlackOut ) )
                    {
                        for( int nIndex = 0; nIndex < TargetList.Count; ++nIndex )
                        {
                            if( TargetList[nIndex].IsGK )
                            {
                                TargetList.Remove( TargetList[nIndex] );
                            }
                        }
                        if( TargetList.Count == 0 ) continue;
                    }
                }
                
                CardSkill pSkillInfo = new CardSkill();
                pSkillInfo.CreateJobSkill( CardInfo, SkillData, pCheckUser);
                
                for(int n=0; n<pSkillInfo.SkillEffectList.Count; ++n)
                {
                    pSkillInfo.SkillEffectList[n].ExecuteSkillEffect( pSkillInfo, TargetList, n, 1 );
                }
            }
        }
    }

    /// <summary>
    /// True if any non-null entry in the skill's SkEffectInfoList carries the given effect,
    /// compared by integer value.
    /// </summary>
    public bool IsHaveSkillEffect( Skill SkillData , eSKEFFECT eEffect )
    {
        for( int i = 0; i < SkillData.SkEffectInfoList.Length; ++i ) 
        {
            SkEffectInfo skillEffect = SkillData.SkEffectInfoList[i];
            if( skillEffect == null )
                continue;
            if( skillEffect.Sk_Effect == (int)eEffect )
                return true;
        }

        return false;
    }

    /// <summary>
    /// Fires the fixed PVP skill as an ace skill on the given card, through the same CreateAceSkill
    /// path as other ace skills.
    /// </summary>
    public void CreatePVPAceSkill( User player, Card AceCardInfo )
    {
        Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(c_nPVPSkill);
        
        CreateAceSkill( AceCardInfo, SkillData, player );
    }
    #endregion
    
    /// <summary>
    /// True for an active skill with at least one effect that IsIncHPSkillEffect accepts. Skills of
    /// any other type return false without their effects being examined.
    /// </summary>
    public bool IsActiveIncHPSkill( Skill SkillData )
    {
        if( SkillData.Sk_Type != eSkType.active)
            return false;

        for (int i = 0; i < SkillData.SkEffectInfoList.Length; i++)
        {
            SkEffectInfo skillEffect = SkillData.SkEffectInfoList[i];
            if( IsIncHPSkillEffect( (eSKEFFECT)skillEffect.Sk_Effect ) )
                return true;
        }

        return false;
    }

    /// <summary>
    /// Accepts only IncRateHP. The flat IncHP effect is not counted.
    /// </summary>
    bool IsIncHPSkillEffect( eSKEFFECT effect)
    {
        switch (effect)
        {
            case eSKEFFECT.SK_Eff_IncRateHP :
                return true;
        }

        return false;
    }

}
