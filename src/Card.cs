/*
 * Holds one card's battle state on top of the base stats in its InvenCard `data`, and works out
 * most combat stats on each read from that base plus the live skill effects in ListSKEffect. Init
 * must run after `data` is set, because it creates the effect lists and reads `data` for HP,
 * Organic, job skills and the skill cooldown. In battle, IncATB fills the ATB gauge and runs
 * RoundTickEvent once per round, IsValidAction gates turns, and UsedSKEffectClear ages effects.
 * SetDead strips buffs and starts a countdown, and ProcRebirth counts it down, revives the card
 * and fires the callbacks saved by SetDead.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Each value is a separate single bit, so positions can be told apart by masking.
/// </summary>
public enum CardPosition
{
    grid = 0x1,
    BattleList = 0x2,
    LineList = 0x4,
    MyBallList = 0x10,
    OpenList = 0x20,
    slot = 0x40,        // 포메이션 슬롯 위의 카드 (MainView, CardThumb)
}

public class Card
{
    /// <summary>
    /// Size of a full action gauge: the ATB setter clamps to 0..3000, IsMaxATB tests against it,
    /// InitATB scales MinRateATB by it, and HalfATBByWait sets exactly half of it.
    /// </summary>
    public const int c_nMaxATB = 3000;

    public InvenCard data;
    public CardPosition position;
    public bool isAce;
    public eHELPCARD eHelpCard;
    public eSKILL_EFF_POS eSkillEffPos;
    public List<SKCardEffect> ListSKEffect;
    public List<SKCardRoundTickEffect> ListRoundTickEffect;
    public List<int> ListJobSkillList;
    public bool Critical;
    /// <summary>
    /// Countdown set by SetDead to one round of ticks; ProcRebirth lowers it once per call and
    /// revives the card once it is below zero.
    /// </summary>
    private int m_nDeadTick;
    public bool HaveOneMoreAction;
    public CARDSTATUS m_Status;
    public int Priority;

    /// <summary>
    /// Set by Init and compared with typeof(Player) in IsUserPlayerCard to tell the user's cards
    /// from the other side's.
    /// </summary>
    private System.Type m_TypeOwner;
    /// <summary>
    /// Both callbacks are stored by SetDead, invoked on revival in ProcRebirth, and dropped by
    /// InitCardInfo and the finalizer.
    /// </summary>
    private System.Action m_UpdateStatus;
    private System.Action m_ActionRebirth;
    private int m_nPoint;
    private int m_nRealPoint;
    private float m_fHP;
    private float m_nMaxHP;
    private int m_nMaxOrganic;
    private float m_fCriticalAtk;
    private int m_nATK;
    private int m_nPlusATK;
    private int m_nSTEAL;
    private int m_nPlusSTEAL;
    private int m_nDEF;
    private float m_nMental;
    private int m_nOrganic;
    private int m_nActionSpeed;
    private float m_fCriticalChance;
    private float m_fCounterChance;
    private float m_fCounterAttack;
    private int m_nATB;
    private int m_nSkillATB;
    private int m_nMaxSkillATB;
    private int m_nTEC;
    private int m_nBlackOutTick;
    private int m_nInflictDamage;
    private int m_nPass;

    /// <summary>
    /// Point is set before RealPoint; the Point setter already copies into RealPoint, so the
    /// explicit RealPoint assignment only repeats that at zero.
    /// </summary>
    public Card()
    {
        data = null;
        position = CardPosition.grid;
        isAce = false;
        IsGK = false;
        ActionStatus = ACTIONSTATUS.NONE;
        Point = 0;
        RealPoint = 0;
        Priority = 0;
    }

    /// <summary>
    /// Finalizer: when the collector reclaims the card, it empties and releases the three lists and
    /// drops both rebirth callbacks.
    /// </summary>
    ~Card()
    {
        if (ListSKEffect != null)
        {
            ListSKEffect.Clear();
            ListSKEffect = null;
        }
        if (ListRoundTickEffect != null)
        {
            ListRoundTickEffect.Clear();
            ListRoundTickEffect = null;
        }
        if (ListJobSkillList != null)
        {
            ListJobSkillList.Clear();
            ListJobSkillList = null;
        }
        m_UpdateStatus = null;
        m_ActionRebirth = null;
    }

    public bool IsGK { get; set; }
    public bool IsSkillCreate { get; set; }
    public bool IsSkillShow { get; set; }

    /// <summary>
    /// Setting Point also sets RealPoint, which caps the copy at MaxMatchPoint; with MaxMatchPoint
    /// 5, setting Point to 8 leaves Point 8 and RealPoint 5.
    /// </summary>
    public int Point
    {
        get { return m_nPoint; }
        set
        {
            m_nPoint = value;
            RealPoint = m_nPoint;
        }
    }

    /// <summary>
    /// Capped only from above by MaxMatchPoint; a negative value is stored as is.
    /// </summary>
    public int RealPoint
    {
        get { return m_nRealPoint; }
        set
        {
            m_nRealPoint = value;
            if (m_nRealPoint > MaxMatchPoint)
                m_nRealPoint = MaxMatchPoint;
        }
    }

    public int MaxMatchPoint { get; set; }

    /// <summary>
    /// Clamped to 0..MaxHP at the time of assignment. MaxHP is recomputed from effects on each
    /// read, so when a buff that raised MaxHP expires, the stored HP stays higher until the next
    /// assignment.
    /// </summary>
    public float HP
    {
        get { return m_fHP; }
        set
        {
            m_fHP = value;
            if (m_fHP < 0f)
                m_fHP = 0f;
            else if (m_fHP > MaxHP)
                m_fHP = MaxHP;
        }
    }

    /// <summary>
    /// Always returns zero.
    /// </summary>
    public float RateHPBySkill
    {
        get { return 0f; }
    }

    /// <summary>
    /// Base HitPoint, plus the flat skill bonus truncated to int, plus base times the rate bonus
    /// (this part not truncated), floored at 0. Example: HitPoint 1000, flat 150.7 becomes 150,
    /// rate 0.1 adds 100, giving 1250.
    /// </summary>
    public float MaxHP
    {
        get { return Mathf.Max(0f, data.HitPoint + (int)MaxHPBySkill + data.HitPoint * RateMaxHPBySkill); }
    }

    /// <summary>
    /// Increase and decrease effects are added without negating, so a decrease lowers the stat only
    /// through the sign stored in its EffectValue; every *BySkill and Rate*BySkill sum below works
    /// the same way.
    /// </summary>
    public float MaxHPBySkill
    {
        get
        {
            float value = 0f;
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_IncMaxHP);
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_DecMaxHP);
            return value;
        }
    }

    public float RateMaxHPBySkill
    {
        get
        {
            float value = 0f;
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_IncRateMaxHP);
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_DecRateMaxHP);
            return value;
        }
    }

    /// <summary>
    /// Organic's setter caps against this base value; no skill rate is applied to the cap.
    /// </summary>
    public int MaxOrganic
    {
        get { return data.Organic; }
    }

    public float CriticalAtk
    {
        get { return m_fCriticalAtk; }
        set { m_fCriticalAtk = value; }
    }

    /// <summary>
    /// Base Attack + flat skill bonus + truncated rate part + IncATKByPass + PlusATK, floored at 0.
    /// Example: Attack 200, AtkBySkill 30, RateAtkBySkill 0.25 (50), IncATKByPass 10, PlusATK 40
    /// gives 330.
    /// </summary>
    public int ATK
    {
        get { return Mathf.Max(0, data.Attack + (int)AtkBySkill + (int)(data.Attack * RateAtkBySkill) + IncATKByPass + PlusATK); }
    }

    /// <summary>
    /// Grows with TargetCount: Over2IncRateATK 0.1 with TargetCount 2 gives 200 * 0.2 = 40 for
    /// Attack 200; zero targets or no effect gives 0.
    /// </summary>
    public int PlusATK
    {
        get { return (int)(data.Attack * (Over2IncRateATK * TargetCount)); }
    }

    /// <summary>
    /// Built like ATK but on the Steal base, and it also adds IncATKByPass, so a pass bonus raises
    /// both ATK and STEAL.
    /// </summary>
    public int STEAL
    {
        get { return Mathf.Max(0, data.Steal + (int)StealBySkill + (int)(data.Steal * RateStealBySkill) + IncATKByPass + PlusSTEAL); }
    }

    public int PlusSTEAL
    {
        get { return (int)(data.Steal * (Over2IncRateATK * TargetCount)); }
    }

    /// <summary>
    /// The combined AtkSteal effects are summed here and in AtkBySkill, so one such effect moves
    /// both stats.
    /// </summary>
    public float StealBySkill
    {
        get
        {
            float value = 0f;
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_IncSteal);
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_DecSteal);
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_IncAtkSteal);
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_DecAtkSteal);
            return value;
        }
    }

    public float RateStealBySkill
    {
        get
        {
            float value = 0f;
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_IncRateSteal);
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_DecRateSteal);
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_IncRateAtkSteal);
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_DecRateAtkSteal);
            return value;
        }
    }

    public float AtkBySkill
    {
        get
        {
            float value = 0f;
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_IncAtk);
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_DecAtk);
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_IncAtkSteal);
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_DecAtkSteal);
            return value;
        }
    }

    public float RateAtkBySkill
    {
        get
        {
            float value = 0f;
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_IncRateAtk);
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_DecRateAtk);
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_IncRateAtkSteal);
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_DecRateAtkSteal);
            return value;
        }
    }

    /// <summary>
    /// Flat amount that is added both in ATK and in STEAL.
    /// </summary>
    public int IncATKByPass { get; set; }
    public bool IncATKBySkillPass { get; set; }

    /// <summary>
    /// Base Defence plus the flat bonus plus the truncated rate part, floored at 0.
    /// </summary>
    public int DEF
    {
        get { return Mathf.Max(0, data.Defence + (int)DefBySkill + (int)(data.Defence * RateDefBySkill)); }
    }

    public float DefBySkill
    {
        get
        {
            float value = 0f;
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_IncDef);
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_DecDef);
            return value;
        }
    }

    public float RateDefBySkill
    {
        get
        {
            float value = 0f;
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_IncRateDef);
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_DecRateDef);
            return value;
        }
    }

    /// <summary>
    /// No flat term and no lower bound: only the base scaled by (1 + rate).
    /// </summary>
    public float Mental
    {
        get { return data.Mental + data.Mental * RateMentalBySkill; }
    }

    public float RateMentalBySkill
    {
        get
        {
            float value = 0f;
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_IncRateMental);
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_DecRateMental);
            return value;
        }
    }

    /// <summary>
    /// Zero or negative stored values are returned unscaled; a positive value is scaled by the rate
    /// and truncated, so 100 with a rate of -0.2 reads as 80.
    /// </summary>
    public int Organic
    {
        get
        {
            if (m_nOrganic <= 0)
                return m_nOrganic;
            return m_nOrganic + (int)(m_nOrganic * RateOrganicBySkill);
        }
        // Capped at MaxOrganic from above only; values below zero are kept.
        set
        {
            m_nOrganic = value;
            if (m_nOrganic > MaxOrganic)
                m_nOrganic = MaxOrganic;
        }
    }

    public float RateOrganicBySkill
    {
        get
        {
            float value = 0f;
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_IncRateBallOwn);
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_DecRateBallOwn);
            return value;
        }
    }

    /// <summary>
    /// Same shape as DEF. IncATB adds twice this value to ATB on each tick.
    /// </summary>
    public int ActionSpeed
    {
        get { return Mathf.Max(0, data.ActionSpeed + (int)ActionSpeedBySkill + (int)(data.ActionSpeed * RateActionSpeedBySkill)); }
    }

    public float ActionSpeedBySkill
    {
        get
        {
            float value = 0f;
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_IncSpd);
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_DecSpd);
            return value;
        }
    }

    public float RateActionSpeedBySkill
    {
        get
        {
            float value = 0f;
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_IncRateActionSpeed);
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_DecRateActionSpeed);
            return value;
        }
    }

    /// <summary>
    /// The skill value is added directly to SwiftChance rather than multiplied, then floored at 0.
    /// </summary>
    public float CriticalChance
    {
        get { return Mathf.Max(0f, data.SwiftChance + CriticalChanceBySkill); }
    }

    public float CriticalChanceBySkill
    {
        get
        {
            float value = 0f;
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_IncRateCriticalChance);
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_DecRateCriticalChance);
            return value;
        }
    }

    /// <summary>
    /// CounterChanceBySkill is always 0, so only the rate term changes the base counter chance
    /// here.
    /// </summary>
    public float CounterChance
    {
        get { return Mathf.Max(0f, data.CounterChance + CounterChanceBySkill + data.CounterChance * RateCounterChanceBySkill); }
    }

    public float CounterChanceBySkill
    {
        get { return 0f; }
    }

    public float RateCounterChanceBySkill
    {
        get
        {
            float value = 0f;
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_IncRateCounterChance);
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_DecRateCounterChance);
            return value;
        }
    }

    /// <summary>
    /// Every change, including IncATBByPass, AddATB and DecATBByBlock, passes through this clamp to
    /// 0..c_nMaxATB.
    /// </summary>
    public int ATB
    {
        get { return m_nATB; }
        set
        {
            m_nATB = value;
            if (m_nATB >= c_nMaxATB)
                m_nATB = c_nMaxATB;
            else if (m_nATB < 0)
                m_nATB = 0;
        }
    }

    public int ATBBySkill
    {
        get { return 0; }
    }

    /// <summary>
    /// Clamped only from above by MaxSkillATB. When MaxSkillATB is 0, SkillATB stays 0 and
    /// IsValidSkillATB reports true.
    /// </summary>
    public int SkillATB
    {
        get { return m_nSkillATB; }
        set
        {
            m_nSkillATB = value;
            if (m_nSkillATB >= MaxSkillATB)
                m_nSkillATB = MaxSkillATB;
        }
    }

    public int MaxSkillATB
    {
        get { return m_nMaxSkillATB; }
        set { m_nMaxSkillATB = value; }
    }

    public int TEC
    {
        get { return data.TEC; }
    }

    /// <summary>
    /// Each property in this run returns the summed value of one effect type across live,
    /// condition-passing effects, and 0 when there are none.
    /// </summary>
    public float DecRateDamageToMe
    {
        get { return GetTotalSKEffectValue(eSKEFFECT.SK_Eff_DecRateDamage); }
    }

    public float IncRateDamageToYou
    {
        get { return GetTotalSKEffectValue(eSKEFFECT.SK_Eff_IncRateDamage); }
    }

    public float RecoverHPByDamage
    {
        get { return GetTotalSKEffectValue(eSKEFFECT.SK_Eff_RecoveryHPByDamage); }
    }

    public float PlusCritical
    {
        get { return GetTotalSKEffectValue(eSKEFFECT.SK_Eff_PlusCritical); }
    }

    public float DecRateDEFEnemy
    {
        get { return GetTotalSKEffectValue(eSKEFFECT.SK_Eff_DecRateDEFEnemy); }
    }

    public float DecRateCounterEnemy
    {
        get { return GetTotalSKEffectValue(eSKEFFECT.SK_Eff_DecRateCounterEnemy); }
    }

    public float DecRateCriticalEnemy
    {
        get { return GetTotalSKEffectValue(eSKEFFECT.SK_Eff_DecRateCriticalEnemy); }
    }

    public float AddIncRateATKToGK
    {
        get { return GetTotalSKEffectValue(eSKEFFECT.SK_Eff_AddIncRateATKToGK); }
    }

    /// <summary>
    /// True if at least one live, condition-passing OneMoreAction effect exists; InitATB then
    /// starts the card with a full gauge.
    /// </summary>
    public bool OneMoreAction
    {
        get { return GetSKEffect(eSKEFFECT.SK_Eff_OneMoreAction); }
    }

    /// <summary>
    /// Floored at 0; any positive value blocks IncATB, IsValidAction and both target checks.
    /// </summary>
    public int BlackOutTick
    {
        get { return m_nBlackOutTick; }
        set
        {
            m_nBlackOutTick = value;
            if (m_nBlackOutTick <= 0)
                m_nBlackOutTick = 0;
        }
    }

    public float Over2IncRateATK
    {
        get { return GetTotalSKEffectValue(eSKEFFECT.SK_Eff_Over2IncRateATK); }
    }

    public float Over2IncRateATB
    {
        get { return GetTotalSKEffectValue(eSKEFFECT.SK_Eff_Over2IncRateATB); }
    }

    public float IncATKByRateATKByPass
    {
        get { return GetTotalSKEffectValue(eSKEFFECT.SK_Eff_IncATKByRatePASS); }
    }

    public float IncATKByRateTECByPass
    {
        get { return GetTotalSKEffectValue(eSKEFFECT.SK_Eff_IncATKByRateTEC); }
    }

    public int InflictDamage
    {
        get { return m_nInflictDamage; }
        set { m_nInflictDamage = value; }
    }

    public int PASS
    {
        get { return Mathf.Max(0, data.Pass + (int)PassBySkill + (int)(data.Pass * RatePassBySkill)); }
    }

    public float PassBySkill
    {
        get
        {
            float value = 0f;
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_IncPass);
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_DecPass);
            return value;
        }
    }

    public float RatePassBySkill
    {
        get
        {
            float value = 0f;
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_IncRatePass);
            value += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_DecRatePass);
            return value;
        }
    }

    public float RateByPassEffect
    {
        get { return GetTotalSKEffectValue(eSKEFFECT.SK_Eff_IncRateByPassEffect); }
    }

    /// <summary>
    /// Fraction of a full gauge that InitATB starts from; 0.3 gives 900.
    /// </summary>
    public float MinRateATB
    {
        get { return GetTotalSKEffectValue(eSKEFFECT.SK_Eff_MinATB); }
    }

    /// <summary>
    /// Multiplier for Over2IncRateATK in PlusATK and PlusSTEAL.
    /// </summary>
    public int TargetCount { get; set; }
    /// <summary>
    /// Number of IncATB ticks since InitATB; each multiple of IncRoundTick triggers RoundTickEvent.
    /// </summary>
    public int TickATB { get; set; }

    /// <summary>
    /// Needs the list created by Init; Enumerable.Any throws on a null source.
    /// </summary>
    public bool IsEffectShow
    {
        get { return ListSKEffect.Any(prop => prop.IsEffectShow); }
    }

    public ACTIONSTATUS ActionStatus { get; set; }

    /// <summary>
    /// Lists are created before HP = MaxHP and InitATB because both read effect sums through
    /// ListSKEffect. With the lists empty, MaxHP is the base HitPoint and MinRateATB is 0.
    /// </summary>
    public void Init(System.Type OwnerType)
    {
        Point = 0;
        RealPoint = 0;
        m_Status = CARDSTATUS.NONE;
        m_TypeOwner = OwnerType;
        Priority = 0;

        ListSKEffect = new List<SKCardEffect>();
        ListSKEffect.Clear();
        ListRoundTickEffect = new List<SKCardRoundTickEffect>();
        ListRoundTickEffect.Clear();
        ListJobSkillList = new List<int>();
        InsertJobSkill(ref ListJobSkillList);

        // Fills HP and Organic to their caps, going through the clamping setters.
        HP = MaxHP;
        Organic = MaxOrganic;
        CriticalAtk = 0f;

        // Cooldown in ticks is Sk_Cool times the ticks per round: Sk_Cool 4 with IncRoundTick 15
        // gives 60. The tutorial forces 0, and 15 is used when there is no BattlePlayManager. With
        // no active skill, MaxSkillATB keeps its earlier value.
        if (data.ActiveSkill != null)
        {
            if (TutorialManager.CreateInstance)
                MaxSkillATB = 0;
            else if (BattlePlayManager.Instance != null)
                MaxSkillATB = data.ActiveSkill.Sk_Cool * BattlePlayManager.Instance.IncRoundTick;
            else
                MaxSkillATB = data.ActiveSkill.Sk_Cool * 15;
        }

        Point = 0;
        // Runs after MaxSkillATB is set so that the skill gauge restarts from a known cap.
        InitATB();
        InitSkillATB();
    }

    /// <summary>
    /// Refills HP from the MaxHP current at this call, which may include effects applied since
    /// Init; ATB, skill gauge and effects are left as they are.
    /// </summary>
    public void InitBeforBattleStart()
    {
        HP = MaxHP;
        CriticalAtk = 0f;
        Point = 0;
    }

    /// <summary>
    /// Sums EffectValue of every effect of the given type that passes its conditions and is live,
    /// so stacked effects add up; no match gives 0.
    /// </summary>
    public float GetTotalSKEffectValue(eSKEFFECT eEffect)
    {
        float total = 0f;
        foreach (SKCardEffect effect in ListSKEffect.Where(prop => prop.eSkillEffect == eEffect && prop.IsValidConditionList() && prop.IsLive()))
        {
            total += effect.EffectValue;
        }
        return total;
    }

    public bool GetSKEffect(eSKEFFECT eEffect)
    {
        return ListSKEffect.Any(prop => prop.eSkillEffect == eEffect && prop.IsValidConditionList() && prop.IsLive());
    }

    /// <summary>
    /// Matches type, skill id and passive type only; liveness and conditions are not checked.
    /// Returns null when nothing matches.
    /// </summary>
    public SKCardEffect GetPassiveSKCardEffect(eSKEFFECT eEffect, int SkillId)
    {
        return ListSKEffect.FirstOrDefault(prop => prop.eSkillEffect == eEffect && prop.SkillIndex == SkillId && prop.SkillType == eSkType.passive);
    }

    public SKCardRoundTickEffect GetPassiveSKCardRoundEffect(eSKEFFECT eEffect, int SkillId)
    {
        return ListRoundTickEffect.FirstOrDefault(prop => prop.eSkillEffect == eEffect && prop.SkillIndex == SkillId && prop.SkillType == eSkType.passive);
    }

    /// <summary>
    /// First effect of the type from any skill, whether or not it is live or its conditions pass.
    /// </summary>
    public SKCardEffect GetSKCardEffect(eSKEFFECT eEffect)
    {
        return ListSKEffect.FirstOrDefault(prop => prop.eSkillEffect == eEffect);
    }

    /// <summary>
    /// Ages every effect by one LivedATB and drops those no longer live. The index advances only
    /// when the effect is kept, because Remove shifts the later items down into the current slot.
    /// </summary>
    public void UsedSKEffectClear()
    {
        int index = 0;
        while (index < ListSKEffect.Count)
        {
            SKCardEffect effect = ListSKEffect[index];
            effect.LivedATB--;
            if (effect.IsLive())
                index++;
            else
                ListSKEffect.Remove(effect);
        }
    }

    /// <summary>
    /// Same aging as UsedSKEffectClear, except that effects whose skill lists condition 35 in
    /// either condition slot are skipped without being aged.
    /// </summary>
    public void UsedSKEffectClearByAttackSuccess()
    {
        int index = 0;
        while (index < ListSKEffect.Count)
        {
            SKCardEffect effect = ListSKEffect[index];
            Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(effect.SkillIndex);
            if (skill.Sk_condition1 == 35 || skill.Sk_condition2 == 35)
            {
                index++;
                continue;
            }

            effect.LivedATB--;
            if (effect.IsLive())
                index++;
            else
                ListSKEffect.Remove(effect);
        }
    }

    /// <summary>
    /// Removes every effect of the type, live or not, with the same index handling as above.
    /// </summary>
    public void RemoveSKEffect(eSKEFFECT eEffect)
    {
        int index = 0;
        while (index < ListSKEffect.Count)
        {
            SKCardEffect effect = ListSKEffect[index];
            if (effect.eSkillEffect == eEffect)
                ListSKEffect.Remove(effect);
            else
                index++;
        }
    }

    /// <summary>
    /// Dead or blacked-out cards never act. The LINEPUSH flag lets a card act without a full gauge;
    /// otherwise it needs ATB at c_nMaxATB.
    /// </summary>
    public bool IsValidAction()
    {
        if ((m_Status & CARDSTATUS.DIE) == CARDSTATUS.DIE)
            return false;
        if (BlackOutTick > 0)
            return false;
        if ((m_Status & CARDSTATUS.LINEPUSH) == CARDSTATUS.LINEPUSH)
            return true;
        return IsMaxATB();
    }

    /// <summary>
    /// Needs the VALIDTARGET flag as well as being alive and not blacked out; IsValidTargetStatus
    /// skips the flag check.
    /// </summary>
    public bool IsValidTarget()
    {
        if ((m_Status & CARDSTATUS.DIE) == CARDSTATUS.DIE)
            return false;
        if (BlackOutTick > 0)
            return false;
        return (m_Status & CARDSTATUS.VALIDTARGET) == CARDSTATUS.VALIDTARGET;
    }

    public bool IsValidTargetStatus()
    {
        if ((m_Status & CARDSTATUS.DIE) == CARDSTATUS.DIE)
            return false;
        if (BlackOutTick > 0)
            return false;
        return true;
    }

    /// <summary>
    /// True on the DIE flag or HP at or below 0, while IsAlive checks only the flag, so a card at 0
    /// HP without DIE is both IsDie and IsAlive.
    /// </summary>
    public bool IsDie()
    {
        if ((m_Status & CARDSTATUS.DIE) == CARDSTATUS.DIE)
            return true;
        return HP <= 0f;
    }

    public bool IsBlackOut()
    {
        return BlackOutTick > 0;
    }

    public bool IsAlive()
    {
        return (m_Status & CARDSTATUS.DIE) != CARDSTATUS.DIE;
    }

    public bool IsLinePushCard()
    {
        return (m_Status & CARDSTATUS.LINEPUSH) == CARDSTATUS.LINEPUSH;
    }

    /// <summary>
    /// Clears only the per-action flags; DIE is kept.
    /// </summary>
    public void InitActionStatus()
    {
        m_Status &= ~CARDSTATUS.VALIDTARGET;
        m_Status &= ~CARDSTATUS.LINEPUSH;
    }

    public bool IsUserPlayerCard()
    {
        return m_TypeOwner == typeof(Player);
    }

    public bool IsMaxATB()
    {
        return ATB >= c_nMaxATB;
    }

    public bool IsValidSkillATB()
    {
        return SkillATB >= MaxSkillATB;
    }

    /// <summary>
    /// Each tick adds twice ActionSpeed: with ActionSpeed 100 the gauge fills from 0 in 15 ticks.
    /// Dead and blacked-out cards neither fill nor count ticks, so their round effects pause as
    /// well.
    /// </summary>
    public void IncATB()
    {
        if (IsDie())
            return;
        if (IsBlackOut())
            return;

        ATB += ActionSpeed * 2;
        TickATB++;
        // Needs BattlePlayManager.Instance with a nonzero IncRoundTick; there is no fallback here,
        // and the modulo throws on zero.
        if (TickATB % BattlePlayManager.Instance.IncRoundTick == 0)
            RoundTickEvent();
    }

    /// <summary>
    /// After SetDead sets the count to 15, calls 1 to 16 lower it to -1 and the 17th call revives
    /// the card. Revival clears DIE, adds the respawn HP through the clamping HP setter, then runs
    /// the callbacks.
    /// </summary>
    public void ProcRebirth()
    {
        if (m_nDeadTick < 0)
        {
            m_Status &= ~CARDSTATUS.DIE;
            HP += BattlePlayManager.Instance.GetRespawnHP(this);
            if (m_UpdateStatus != null)
                m_UpdateStatus();
            if (m_ActionRebirth != null)
                m_ActionRebirth();
            return;
        }
        m_nDeadTick--;
    }

    /// <summary>
    /// Zero is set first, then the MinRateATB start value, and OneMoreAction overrides both with a
    /// full gauge.
    /// </summary>
    public void InitATB()
    {
        ATB = 0;
        TickATB = 0;
        ATB = (int)(MinRateATB * c_nMaxATB);
        if (OneMoreAction)
            ATB = c_nMaxATB;
    }

    public void InitSkillATB()
    {
        SkillATB = 0;
    }

    /// <summary>
    /// Only effects whose ExecuteRTEffect returns true lose a round of life; the others stay
    /// unchanged. A removal steps i back so the item shifted into slot i is not skipped.
    /// </summary>
    public void RoundTickEvent()
    {
        for (int i = 0; i < ListRoundTickEffect.Count; i++)
        {
            SKCardRoundTickEffect effect = ListRoundTickEffect[i];
            if (!effect.ExecuteRTEffect())
                continue;

            if (BattlePlayManager.Instance != null)
                effect.LivedATB -= BattlePlayManager.Instance.IncRoundTick;
            else
                effect.LivedATB -= 15;

            // An effect survives while its life is exactly zero and goes only once it is below
            // zero.
            if (effect.LivedATB < 0)
            {
                ListRoundTickEffect.Remove(effect);
                i--;
            }
        }
    }

    /// <summary>
    /// IncATBByPass, AddATB and DecATBByBlock all change ATB through its setter, so a result past
    /// c_nMaxATB or below 0 is clamped.
    /// </summary>
    public void IncATBByPass(int nTechnic)
    {
        ATB += nTechnic;
    }

    public void AddATB(int nAddATB)
    {
        ATB += nAddATB;
    }

    public void DecATBByBlock(int nTechnic)
    {
        ATB -= nTechnic;
    }

    public void HalfATBByWait()
    {
        ATB = 1500;
    }

    /// <summary>
    /// Flags the card dead, stores the callbacks that ProcRebirth will run, starts a one-round
    /// countdown, and strips every buff that ClearBuffSkill does not keep.
    /// </summary>
    public void SetDead(System.Action UpdateRebirth, System.Action ActionRebirth = null)
    {
        m_Status |= CARDSTATUS.DIE;
        m_UpdateStatus = UpdateRebirth;
        m_ActionRebirth = ActionRebirth;
        if (BattlePlayManager.Instance != null)
            m_nDeadTick = 1 * BattlePlayManager.Instance.IncRoundTick;
        else
            m_nDeadTick = 15;
        ClearBuffSkill();
    }

    /// <summary>
    /// Returns only the card's IncRateDamage total.
    /// </summary>
    public float GetAttackRateDamageBySkill(Card EnemyCard)
    {
        float rate = 0f;
        rate += IncRateDamageToYou;
        return rate;
    }

    /// <summary>
    /// Adds the card's DecRateDamage total to the reduction tied to the enemy's element; elements
    /// not listed add nothing.
    /// </summary>
    public float GetReceiveRateDamageBySkill(Card EnemyCard)
    {
        float rate = 0f;
        rate += DecRateDamageToMe;

        eChElement element = EnemyCard.data.CharInfo.Ch_Element;
        if (element == eChElement.fire)
            rate += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_DecRateDamageRedElement);
        else if (element == eChElement.electric)
            rate += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_DecRateDamageBlueElement);
        else if (element == eChElement.darkness)
            rate += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_DecRateDamagePurpleElement);
        else if (element == eChElement.light)
            rate += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_DecRateDamageYellowElement);
        else if (element == eChElement.wind)
            rate += GetTotalSKEffectValue(eSKEFFECT.SK_Eff_DecRateDamageGreenElement);

        return rate;
    }

    /// <summary>
    /// Runs on the defending card. The attacker's IncRateDamage scales the damage first; then each
    /// live DecRateDamage and element effect of this card compounds in turn rather than being
    /// summed. Example: 100 with IncRate 0.2 gives 120; an effect of -0.3 with DecRateDEFEnemy 0.5
    /// gives rate -0.15, so 102.
    /// </summary>
    public int GetDamageBySkill(Card AttackCardToMe, Card TargetCard, int nDamage)
    {
        float damage = nDamage;
        damage += damage * AttackCardToMe.IncRateDamageToYou;

        float decRateDef = AttackCardToMe.DecRateDEFEnemy;

        foreach (SKCardEffect effect in ListSKEffect.Where(prop => prop.eSkillEffect == eSKEFFECT.SK_Eff_DecRateDamage && prop.IsValidConditionList() && prop.IsLive()))
        {
            // The absolute value always adds a positive amount, so the attacker's DecRateDEFEnemy
            // moves a negative rate toward zero and makes a positive rate larger.
            float rate = effect.EffectValue + Mathf.Abs(effect.EffectValue * decRateDef);
            damage += rate * damage;
        }

        // For elements without a mapping this is NOTHING, so only effects of type NOTHING would
        // match below.
        eSKEFFECT elementSKEFFECT = GetSKEFFECTByElement(AttackCardToMe.data.CharInfo.Ch_Element);
        foreach (SKCardEffect effect in ListSKEffect.Where(prop => prop.eSkillEffect == elementSKEFFECT && prop.IsValidConditionList() && prop.IsLive()))
        {
            float rate = effect.EffectValue + Mathf.Abs(effect.EffectValue * decRateDef);
            damage += rate * damage;
        }

        // The result is truncated and never drops below 1.
        return Mathf.Max(1, (int)damage);
    }

    /// <summary>
    /// Same element-to-effect mapping as in GetReceiveRateDamageBySkill; an element not listed
    /// gives NOTHING.
    /// </summary>
    public eSKEFFECT GetSKEFFECTByElement(eChElement element)
    {
        eSKEFFECT effect = eSKEFFECT.NOTHING;
        switch (element)
        {
            case eChElement.fire:
                effect = eSKEFFECT.SK_Eff_DecRateDamageRedElement;
                break;
            case eChElement.electric:
                effect = eSKEFFECT.SK_Eff_DecRateDamageBlueElement;
                break;
            case eChElement.darkness:
                effect = eSKEFFECT.SK_Eff_DecRateDamagePurpleElement;
                break;
            case eChElement.light:
                effect = eSKEFFECT.SK_Eff_DecRateDamageYellowElement;
                break;
            case eChElement.wind:
                effect = eSKEFFECT.SK_Eff_DecRateDamageGreenElement;
                break;
        }
        return effect;
    }

    /// <summary>
    /// Ace, active, item and add-on skills can always be applied again. Any other skill is refused
    /// if either effect list already holds an effect from the same skill id, so it is applied once
    /// at most.
    /// </summary>
    public bool ValidCreateSkill(Skill SkillData)
    {
        if (SkillData.Sk_Type == eSkType.ace || SkillData.Sk_Type == eSkType.active || SkillData.Sk_Type == eSkType.item)
            return true;
        if (SkillData.Sk_skill_addon == 1)
            return true;

        foreach (SKCardEffect effect in ListSKEffect)
        {
            if (effect.SkillIndex == SkillData.Sk_ID)
                return false;
        }
        foreach (SKCardRoundTickEffect effect in ListRoundTickEffect)
        {
            if (effect.SkillIndex == SkillData.Sk_ID)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Returns null for skills with Sk_skill_addon 0; otherwise returns the first effect from the
    /// same skill id and type, live or not, for stacking.
    /// </summary>
    public SKCardEffect IsHaveAddOnSkillEffect(Skill SkillData, eSKEFFECT eEffect)
    {
        if (SkillData.Sk_skill_addon == 0)
            return null;

        foreach (SKCardEffect effect in ListSKEffect)
        {
            if (effect.SkillIndex == SkillData.Sk_ID && effect.eSkillEffect == eEffect)
                return effect;
        }
        return null;
    }

    public SKCardRoundTickEffect IsHaveAddOnSkillRountEffect(Skill SkillData, eSKEFFECT eEffect)
    {
        if (SkillData.Sk_skill_addon == 0)
            return null;

        foreach (SKCardRoundTickEffect effect in ListRoundTickEffect)
        {
            if (effect.SkillIndex == SkillData.Sk_ID && effect.eSkillEffect == eEffect)
                return effect;
        }
        return null;
    }

    /// <summary>
    /// Stacks while AddOnCount is below the skill's Sk_addon_max: the value is added, the life
    /// reset and the count raised. At the cap only the life is reset; with a cap of 3 and a count
    /// of 3 the value stays the same. Visibility is always recomputed, and it is false when there
    /// is no BattleSkillManager.
    /// </summary>
    public void SetSuperPositionSKEffect(CardSkill CardSkillData, SKCardEffect Effect, float EffectValue)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(CardSkillData.SkillIndex);
        if (skill.Sk_addon_max > Effect.AddOnCount)
        {
            Effect.EffectValue += EffectValue;
            Effect.LivedATB = CardSkillData.LivedATB;
            Effect.AddOnCount++;
        }
        else
        {
            Effect.LivedATB = CardSkillData.LivedATB;
        }
        Effect.IsEffectShow = BattleSkillManager.Instance != null && BattleSkillManager.Instance.IsSkillCardEffectShow(SingletonBehaviour<DBManager>.Instance.GetSkill(Effect.SkillIndex));
    }

    /// <summary>
    /// Same stacking rule as SetSuperPositionSKEffect, applied to a round-tick effect.
    /// </summary>
    public void SetSuperPositionSKRoundEffect(CardSkill CardSkillData, SKCardRoundTickEffect Effect, float EffectValue)
    {
        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(CardSkillData.SkillIndex);
        if (skill.Sk_addon_max > Effect.AddOnCount)
        {
            Effect.EffectValue += EffectValue;
            Effect.LivedATB = CardSkillData.LivedATB;
            Effect.AddOnCount++;
        }
        else
        {
            Effect.LivedATB = CardSkillData.LivedATB;
        }
        Effect.IsEffectShow = BattleSkillManager.Instance != null && BattleSkillManager.Instance.IsSkillCardEffectShow(SingletonBehaviour<DBManager>.Instance.GetSkill(Effect.SkillIndex));
    }

    public void ClearEffectShow()
    {
        foreach (SKCardEffect effect in ListSKEffect)
            effect.IsEffectShow = false;
        foreach (SKCardRoundTickEffect effect in ListRoundTickEffect)
            effect.IsEffectShow = false;
    }

    /// <summary>
    /// Keeps effects from ace skills and from skills with Sk_sustainment_time -1 in both lists, and
    /// removes all the others.
    /// </summary>
    private void ClearBuffSkill()
    {
        int index = 0;
        while (index < ListSKEffect.Count)
        {
            SKCardEffect effect = ListSKEffect[index];
            Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(effect.SkillIndex);
            if (skill.Sk_Type == eSkType.ace || skill.Sk_sustainment_time == -1)
                index++;
            else
                ListSKEffect.Remove(effect);
        }

        int roundIndex = 0;
        while (roundIndex < ListRoundTickEffect.Count)
        {
            SKCardRoundTickEffect effect = ListRoundTickEffect[roundIndex];
            Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(effect.SkillIndex);
            if (skill.Sk_Type == eSkType.ace || skill.Sk_sustainment_time == -1)
                roundIndex++;
            else
                ListRoundTickEffect.Remove(effect);
        }
    }

    public int GetSpecializeSkillLv(int index)
    {
        return data.GetSpecializeLv(index);
    }

    /// <summary>
    /// Dropping the callbacks means a later revival in ProcRebirth sends no notification.
    /// </summary>
    public void InitCardInfo()
    {
        m_UpdateStatus = null;
        m_ActionRebirth = null;
    }

    /// <summary>
    /// Removes effects by their LivedATB being 0 or less, without aging them and without calling
    /// IsLive.
    /// </summary>
    public void InitOneMoreActionCard()
    {
        int index = 0;
        while (index < ListSKEffect.Count)
        {
            SKCardEffect effect = ListSKEffect[index];
            if (effect.LivedATB > 0)
                index++;
            else
                ListSKEffect.Remove(effect);
        }
    }

    /// <summary>
    /// Adds fixed skill ids chosen by character type; types not listed add none. Init calls this on
    /// the freshly created list.
    /// </summary>
    private void InsertJobSkill(ref List<int> refJobSkillList)
    {
        switch (data.CharInfo.Ch_Type)
        {
            case eChType.PHY:
                refJobSkillList.Add(931);
                refJobSkillList.Add(932);
                break;
            case eChType.BAL:
                refJobSkillList.Add(911);
                refJobSkillList.Add(912);
                break;
            case eChType.INT:
                refJobSkillList.Add(941);
                refJobSkillList.Add(942);
                break;
            case eChType.SPD:
                refJobSkillList.Add(901);
                break;
            case eChType.ABI:
                refJobSkillList.Add(921);
                break;
        }
    }

    /// <summary>
    /// Removes only effects whose skill has Sk_sustainment_time 0, except ace skills, which are
    /// always kept; the round-tick list is not touched.
    /// </summary>
    public void AllClearRemainSkillEffect()
    {
        int index = 0;
        while (index < ListSKEffect.Count)
        {
            Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(ListSKEffect[index].SkillIndex);
            if (skill.Sk_Type == eSkType.ace)
                index++;
            else if (skill.Sk_sustainment_time == 0)
                ListSKEffect.Remove(ListSKEffect[index]);
            else
                index++;
        }
    }
}
