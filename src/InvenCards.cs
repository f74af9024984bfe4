/*
 * Models an owned card: CardBasicStat holds four base stats, InvenCard joins a character record
 * looked up by ID with level, experience, limit breaks, plus counts, specialize levels and spirit
 * stones, and InvenCards wraps a list of cards for XML saving. Setters that affect stats call
 * CalcStats, which derives the base stats, the game stats and the experience thresholds from level
 * and character data. Displayed stats are then built on each read from these stored origins with
 * the limit-break multiplier, plus counts, a manager bonus and an optional position bonus. SetData
 * sets ID first so the character is known before any recalculation.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;

/// <summary>
/// Plain holder for the four base stats; each card keeps one, and one static copy is shared as
/// scratch space.
/// </summary>
public class CardBasicStat
{
	public CardBasicStat() { }

	public int POW { get; set; }
	public int TEC { get; set; }
	public int PHY { get; set; }
	public int SPD { get; set; }

	public void SetData(int pow, int tec, int phy, int spd)
	{
		POW = pow;
		TEC = tec;
		PHY = phy;
		SPD = spd;
	}
}

/// <summary>
/// InvenCard.Favorite 값 (1이면 즐겨찾기, 잠금).
/// </summary>
public static class fs_card_status
{
	public const byte FAVORITE = 1;
}

public class InvenCard : IData<long>
{
	private ushort m_Lv;
	private int m_Exp;
	private ushort m_POWPlusCnt;
	private ushort m_TECPlusCnt;
	private ushort m_PHYPlusCnt;
	private ushort m_SPDPlusCnt;
	private Position m_PositionBonusInfo;
	private CardBasicStat m_Stat = new CardBasicStat();
	/// <summary>
	/// Slot 0 starts at level 1 and SetSpecializeLv keeps it at least 1; the other three slots
	/// start at 0.
	/// </summary>
	private byte[] m_SpecializeLvList = new byte[] { 1, 0, 0, 0 };
	/// <summary>
	/// One entry per stone slot in slot order; a null entry is an empty slot, reported as ID 0 by
	/// SpiritStoneIDs.
	/// </summary>
	private List<SpiritStone> m_SpiritStoneList = new List<SpiritStone>();

	/// <summary>
	/// Shared by every card as scratch input for CalcGameStats, which overwrites it and reads it
	/// back within the same call.
	/// </summary>
	private static CardBasicStat m_DummyStat = new CardBasicStat();

	public InvenCard()
	{
		CardListRenderData = new CardListUIContentData();
	}

	/// <summary>
	/// The handle is set here and everything else goes through SetData, where a null date becomes
	/// the current time.
	/// </summary>
	public InvenCard(long handle, int id, ushort lv = 1, int exp = 0, ushort limitBreakCnt = 0, ushort powPlusCnt = 0, ushort tecPlusCnt = 0, ushort phyPlusCnt = 0, ushort spdPlusCnt = 0, byte favorite = 0, byte[] specializeLvList = null, int[] stoneIDList = null, int[] stoneExpList = null, DateTime? date = null)
	{
		Handle = handle;
		SetData(id, lv, exp, limitBreakCnt, powPlusCnt, tecPlusCnt, phyPlusCnt, spdPlusCnt, favorite, specializeLvList, stoneIDList, stoneExpList, date);

		CardListRenderData = new CardListUIContentData();
	}

	/// <summary>
	/// Specialize levels are written value by value into this card's own array by SetSpecializeLv,
	/// and the stone arrays come from getters that build new arrays.
	/// </summary>
	public InvenCard(InvenCard card) : this(card.Handle, card.ID, card.Lv, card.Exp, card.LimitBreakCnt, card.POWPlusCnt, card.TECPlusCnt, card.PHYPlusCnt, card.SPDPlusCnt, card.Favorite, card.m_SpecializeLvList, card.SpiritStoneIDs, card.SpiritStoneExps, card.Date)
	{ }

	/// <summary>
	/// The limit-break count is taken as iSkillLv minus one, so a skill level of 1 means no limit
	/// break; specialize levels come from iPassiveLv and stones from iItemID and iItemExp.
	/// </summary>
	public InvenCard(ref BasicCard cardData) : this(cardData.iHandle, cardData.iId, cardData.iLv, cardData.iExp, (ushort)(cardData.iSkillLv - 1), cardData.iPOWplusCnt, cardData.iTECplusCnt, cardData.iPHYplusCnt, cardData.iSPDplusCnt, cardData.iFavorite, cardData.iPassiveLv, cardData.iItemID, cardData.iItemExp)
	{ }

	/// <summary>
	/// A drawn card (SC_Gacha): level 1 with the plus counts of the draw; it has no handle yet.
	/// </summary>
	public InvenCard(ref BasicGacha gachaData) : this(0L, gachaData.card_id, 1, 0, 0, gachaData.iPOWplusCnt, gachaData.iTECplusCnt, gachaData.iPHYplusCnt, gachaData.iSPDplusCnt)
	{ }

	//===================================================================================
	#region Base Info
	[XmlAttribute] public long Handle { get; set; }
	[XmlIgnore] public int UserHandle { get; set; }
	[XmlIgnore] public bool IsNew { get; set; }

	/// <summary>
	/// Replaced whenever ID is set; most derived values read it, so it has to be set before they
	/// are used.
	/// </summary>
	[XmlIgnore] public Character CharInfo { get; private set; }

	[XmlAttribute]
	public int ID
	{
		// ID is not stored separately: it is read back from CharInfo and is 0 while CharInfo is
		// null.
		get { return CharInfo != null ? CharInfo.Key : 0; }
		// Setting ID only replaces the character record; stats are recomputed by the next setter
		// that calls CalcStats, which SetData reaches right after.
		set { CharInfo = DBManager.Instance.GetCharacter(value); }
	}

	[XmlAttribute]
	public ushort Lv
	{
		get { return m_Lv; }
		set
		{
			m_Lv = value;
			// Each level change refreshes base stats, game stats and the ReqExp and PrevReqExp
			// thresholds.
			CalcStats();
		}
	}
	[XmlAttribute]
	public int Exp
	{
		get { return m_Exp; }
		set
		{
			m_Exp = value;
			// Negative experience is clamped to 0.
			if (m_Exp < 0)
			{
				m_Exp = 0;
			}

			// Levels up one step at a time; each ++Lv runs CalcStats, which moves ReqExp to the
			// new level, so a large gain climbs several levels until ReqExp exceeds Exp or the cap
			// is reached. Exp itself is never reduced, because the thresholds are compared with
			// the whole Exp. With no character, CurMaxLv is 0, IsMaxLv is true and no level-up
			// happens.
			while (!IsMaxLv && m_Exp >= ReqExp)
			{
				++Lv;
			}
		}
	}

	//-----------------------------------------------------------------------------------
	[XmlIgnore]
	public ushort MainSkLv
	{
		get
		{
			// Managers get 1, or 2 once their character is evolved; other cards use the level of
			// specialize slot 0, which is at least 1.
			return (ushort)(CharInfo.Ch_Position.IsManager() ?
				(CharInfo.IsEvolutioned ? 2 : 1) :
				GetSpecializeLv(0));
		}
	}
	[XmlIgnore]
	public ushort ManagerPassiveSkLv
	{
		get
		{
			// For managers the passive level is the limit-break count plus one, so 2 limit breaks
			// give level 3; other cards get 0.
			return (ushort)(CharInfo.Ch_Position.IsManager() ?
				LimitBreakCnt + 1 :
				0);
		}
	}

	//-----------------------------------------------------------------------------------
	[XmlIgnore] private CardBasicStat Stat { get { return m_Stat; } }

	[XmlAttribute]
	public ushort POWPlusCnt
	{
		get { return m_POWPlusCnt; }
		// Each plus count is capped at 30, so TotalPlusCnt ranges from 0 to 120 and IsFullPlused
		// means all four are at the cap.
		set { m_POWPlusCnt = Math.Min(value, (ushort)30); CalcStats(); }
	}
	[XmlAttribute]
	public ushort TECPlusCnt
	{
		get { return m_TECPlusCnt; }
		set { m_TECPlusCnt = Math.Min(value, (ushort)30); CalcStats(); }
	}
	[XmlAttribute]
	public ushort PHYPlusCnt
	{
		get { return m_PHYPlusCnt; }
		set { m_PHYPlusCnt = Math.Min(value, (ushort)30); CalcStats(); }
	}
	[XmlAttribute]
	public ushort SPDPlusCnt
	{
		get { return m_SPDPlusCnt; }
		set { m_SPDPlusCnt = Math.Min(value, (ushort)30); CalcStats(); }
	}

	[XmlIgnore]
	public int TotalPlusCnt { get { return POWPlusCnt + TECPlusCnt + PHYPlusCnt + SPDPlusCnt; } }
	[XmlIgnore]
	public bool IsFullPlused {
		get { return POWPlusCnt >= 30 && TECPlusCnt >= 30 && PHYPlusCnt >= 30 && SPDPlusCnt >= 30; }
	}

	/// <summary>
	/// The origins are level and character base stats written only by CalcStats, without limit
	/// breaks, plus counts or bonuses.
	/// </summary>
	[XmlIgnore]
	public int POWOrigin
	{
		get { return Stat.POW; }
		private set { Stat.POW = value; }
	}
	[XmlIgnore]
	public int TECOrigin
	{
		get { return Stat.TEC; }
		private set { Stat.TEC = value; }
	}
	[XmlIgnore]
	public int PHYOrigin
	{
		get { return Stat.PHY; }
		private set { Stat.PHY = value; }
	}
	[XmlIgnore]
	public int SPDOrigin
	{
		get { return Stat.SPD; }
		private set { Stat.SPD = value; }
	}

	//-----------------------------------------------------------------------------------
	[XmlIgnore]
	public int POW
	{
		// Origin times the limit-break multiplier, plus the plus count, plus the manager bonus
		// only when the inventory holds this handle; the sum is truncated to int. Example: origin
		// 50 with 2 limit breaks gives 50 × 1.2 = 60, and 5 plus points make 65 before any manager
		// bonus.
		get { return (int)(POWOrigin * LimitBreakStatBonus + POWPlusCnt +
						  (Singleton<Inventory>.Instance.HasCard(Handle) ? Singleton<ManagementManager>.Instance.GetIncPowByManager() : 0)); }
	}
	[XmlIgnore]
	public int TEC
	{
		get { return (int)(TECOrigin * LimitBreakStatBonus + TECPlusCnt +
						  (Singleton<Inventory>.Instance.HasCard(Handle) ? Singleton<ManagementManager>.Instance.GetIncTecByManager() : 0)); }
	}
	[XmlIgnore]
	public int PHY
	{
		// Same formula as POW and TEC; Stat.PHY is the value PHYOrigin returns.
		get { return (int)(Stat.PHY * LimitBreakStatBonus + PHYPlusCnt +
						  (Singleton<Inventory>.Instance.HasCard(Handle) ? Singleton<ManagementManager>.Instance.GetIncPhyByManager() : 0)); }
	}
	[XmlIgnore]
	public int SPD
	{
		get { return (int)(Stat.SPD * LimitBreakStatBonus + SPDPlusCnt +
						  (Singleton<Inventory>.Instance.HasCard(Handle) ? Singleton<ManagementManager>.Instance.GetIncSpdByManager() : 0)); }
	}

	[XmlIgnore]
	public float DeployPriority
	{
		get
		{
			// The formula equals capacity / cost × (1 + value / 13). Example: capacity 130, cost
			// 10 and value 13 give 13 + 13 = 26.
			float cardCapacity = UIUtil.GetCardCapacity(this);

			return cardCapacity / CharInfo.Ch_Cost + CharInfo.Ch_Value / 13f * cardCapacity / CharInfo.Ch_Cost;
		}
	}
	#endregion

	//===================================================================================
	#region Stats
	[XmlIgnore] public int AttackOrigin { get; private set; }
	/// <summary>
	/// These origins are written only by CalcGameStats from the effective base stats; the matching
	/// properties below apply the position bonus to them.
	/// </summary>
	[XmlIgnore] public int DefenceOrigin { get; private set; }
	[XmlIgnore] public int HitPointOrigin { get; private set; }
	[XmlIgnore] public float MentalOrigin { get; private set; }
	[XmlIgnore] public int OrganicOrigin { get; private set; }
	[XmlIgnore] public int ActionSpeedOrigin { get; private set; }
	[XmlIgnore] public float SwiftChanceOrigin { get; private set; }
	[XmlIgnore] public float CounterChanceOrigin { get; private set; }
	[XmlIgnore] public int PassOrigin { get; private set; }
	[XmlIgnore] public int StealOrigin { get; private set; }

	/// <summary>
	/// Null when the card has no position bonus; set by CheckPositionBonus, SetPositionBonusInfo or
	/// ResetPositionBonusInfo.
	/// </summary>
	public Position PositionBonusInfo { get { return m_PositionBonusInfo; } }
	/// <summary>
	/// Multiplier of 1 plus the bonus value, with the value doubled when the bonus position equals
	/// the character's Ch_PositionM. Example: a bonus of 0.1 gives 1.1, or 1.2 on that position.
	/// </summary>
	private float CalcPostionBonusValue(float originVal)
	{ return 1f + (m_PositionBonusInfo.GetSafeInstance().position == CharInfo.Ch_PositionM ? 2f * originVal : originVal); }

	/// <summary>
	/// Each stat runs its own bonus field through CalcPostionBonusValue, multiplies its origin and
	/// truncates int results.
	/// </summary>
	[XmlIgnore] public int Attack { get { return (int)(AttackOrigin * CalcPostionBonusValue(m_PositionBonusInfo.GetSafeInstance().ATK)); } }
	[XmlIgnore] public int Defence { get { return (int)(DefenceOrigin * CalcPostionBonusValue(m_PositionBonusInfo.GetSafeInstance().DEF)); } }
	[XmlIgnore] public int HitPoint { get { return (int)(HitPointOrigin * CalcPostionBonusValue(m_PositionBonusInfo.GetSafeInstance().HP)); } }
	[XmlIgnore] public float Mental { get { return MentalOrigin * CalcPostionBonusValue(m_PositionBonusInfo.GetSafeInstance().MENTAL); } }
	[XmlIgnore] public int Organic { get { return (int)(OrganicOrigin * CalcPostionBonusValue(m_PositionBonusInfo.GetSafeInstance().ORG)); } }
	[XmlIgnore] public int ActionSpeed { get { return (int)(ActionSpeedOrigin * CalcPostionBonusValue(m_PositionBonusInfo.GetSafeInstance().SPD)); } }
	[XmlIgnore] public float SwiftChance { get { return SwiftChanceOrigin * CalcPostionBonusValue(m_PositionBonusInfo.GetSafeInstance().SWIFT); } }
	[XmlIgnore] public float CounterChance { get { return CounterChanceOrigin * CalcPostionBonusValue(m_PositionBonusInfo.GetSafeInstance().COUNTER); } }
	[XmlIgnore] public int Pass { get { return (int)(PassOrigin * CalcPostionBonusValue(m_PositionBonusInfo.GetSafeInstance().PASS)); } }
	[XmlIgnore] public int Steal { get { return (int)(StealOrigin * CalcPostionBonusValue(m_PositionBonusInfo.GetSafeInstance().STEAL)); } }

	/// <summary>
	/// ReqExp is the experience needed to leave the current level and PrevReqExp the value
	/// CalcReqExp gives for Lv - 1; both are set only by CalcStats.
	/// </summary>
	[XmlIgnore] public int ReqExp { get; private set; }
	[XmlIgnore] public int PrevReqExp { get; private set; }
	#endregion

	//===================================================================================
	#region Favorite
	[XmlAttribute] public byte Favorite { get; set; }
	/// <summary>
	/// SetData sets this to the given date or, when none is given, to the current local time.
	/// </summary>
	[XmlAttribute] public DateTime Date { get; set; }
	#endregion

	//===================================================================================
	#region Specialize
	[XmlIgnore] public int CurMaxSpecializePoint { get { return 1 + Lv / 5 + LimitBreakCnt; } }
	/// <summary>
	/// Free points are the maximum 1 + Lv / 5 + LimitBreakCnt, with integer division, minus the sum
	/// of all slot levels, never below 0. Example: Lv 12 with 2 limit breaks allows 5, and slots
	/// {1, 2, 0, 0} leave 2. The starting level 1 in slot 0 uses one point.
	/// </summary>
	[XmlIgnore]
	public int CurRemainSpecializePoint
	{
		get
		{
			int sum = 0;
			foreach (byte val in m_SpecializeLvList)
			{
				sum += val;
			}

			return Math.Max(CurMaxSpecializePoint - sum, 0);
		}
	}
	[XmlIgnore] public bool IsCanSpecializeMore { get { return CurRemainSpecializePoint > 0; } }
	/// <summary>
	/// True when the slots sum to at most 1, the starting state where only slot 0 holds its minimum
	/// level.
	/// </summary>
	[XmlIgnore]
	public bool IsDidNotSpecialize
	{
		get
		{
			int sum = 0;
			foreach (byte val in m_SpecializeLvList)
			{
				sum += val;
			}

			return sum <= 1;
		}
	}
	#endregion

	//===================================================================================
	#region Stone
	public int[] SpiritStoneIDs
	{
		get
		{
			int[] ret = new int[m_SpiritStoneList.Count];

			for (int i = 0; i < ret.Length; ++i)
			{
				if (m_SpiritStoneList[i] != null)
				{
					ret[i] = m_SpiritStoneList[i].ID;
				}
			}

			return ret;
		}
		set
		{
			// Replacing the IDs rebuilds every slot, dropping stone experience, so SpiritStoneExps
			// has to be set afterwards, as SetData does; a null array leaves no slots.
			m_SpiritStoneList.Clear();

			if (value == null)
			{
				return;
			}

			foreach (int id in value)
			{
				m_SpiritStoneList.Add(id == 0 ? null : new SpiritStone(0, id, 0));
			}
		}
	}
	public int[] SpiritStoneExps
	{
		get
		{
			int[] ret = new int[m_SpiritStoneList.Count];

			for (int i = 0; i < ret.Length; ++i)
			{
				if (m_SpiritStoneList[i] != null)
				{
					ret[i] = m_SpiritStoneList[i].Exp;
				}
			}

			return ret;
		}
		set
		{
			if (value == null)
			{
				return;
			}

			// Experience is applied by slot index only to existing, non-null slots; surplus values
			// and empty slots are skipped, and a null array changes nothing.
			for (int i = 0; i < value.Length; ++i)
			{
				if (m_SpiritStoneList.Count > i && m_SpiritStoneList[i] != null)
				{
					m_SpiritStoneList[i].Exp = value[i];
				}
			}
		}
	}
	#endregion

	//===================================================================================

	public SpiritStone GetSpiritStone(int slotIdx)
	{ return m_SpiritStoneList.Count > slotIdx ? m_SpiritStoneList[slotIdx] : null; }

	public CardListUIContentData CardListRenderData { get; private set; }

	//===================================================================================
	#region ISerializable
	public long Key { get { return Handle; } }
	#endregion

	//===================================================================================
	#region - SetData
	public void SetData(int id, ushort lv = 1, int exp = 0, ushort limitBreakCnt = 0, ushort powPlusCnt = 0, ushort tecPlusCnt = 0, ushort phyPlusCnt = 0, ushort spdPlusCnt = 0, byte favorite = 0, byte[] specializeLvList = null, int[] stoneIDList = null, int[] stoneExpList = null, DateTime? date = null)
	{
		// ID goes first so CharInfo exists before the setters below trigger CalcStats.
		ID = id;
		// For a new card Lv is still 0 here, so these setters return early in CalcStats and the
		// real calculation happens once Lv is set.
		LimitBreakCnt = limitBreakCnt;
		POWPlusCnt = powPlusCnt;
		TECPlusCnt = tecPlusCnt;
		PHYPlusCnt = phyPlusCnt;
		SPDPlusCnt = spdPlusCnt;

		// Level is applied before experience so that the Exp setter levels up from the given
		// level.
		Lv = lv;
		Exp = exp;
		Favorite = favorite;

		// Only the slots present in the array are written; slot 0 is raised to at least 1.
		if (specializeLvList != null)
		{
			for (int i = 0; i < specializeLvList.Length; ++i)
			{
				SetSpecializeLv(i, specializeLvList[i]);
			}
		}

		// IDs before experience, because the IDs setter rebuilds the slot list that the experience
		// setter fills.
		SpiritStoneIDs = stoneIDList;
		SpiritStoneExps = stoneExpList;

		if (date == null)
		{
			date = DateTime.Now;
		}
		Date = (DateTime)date;
	}
	public void SetData(ref BasicCard cardData)
	{
		// Same field mapping as the BasicCard constructor, applied to an existing card; no date is
		// passed, so Date becomes the current time.
		SetData(cardData.iId, cardData.iLv, cardData.iExp, (ushort)(cardData.iSkillLv - 1), cardData.iPOWplusCnt, cardData.iTECplusCnt, cardData.iPHYplusCnt, cardData.iSPDplusCnt, cardData.iFavorite, cardData.iPassiveLv, cardData.iItemID, cardData.iItemExp);
	}
	#endregion

	//===================================================================================
	#region - SpecializedSkills
	public byte GetSpecializeLv(int idx) { return m_SpecializeLvList[idx]; }
	public int SpecializeLvListCount() { return m_SpecializeLvList.Length; }

	public void SetSpecializeLv(int idx, byte lv)
	{
		// Slot 0 never drops below 1; other slots accept any byte, including 0.
		if (idx == 0 && lv < 1)
		{
			lv = 1;
		}
		m_SpecializeLvList[idx] = lv;
	}
	#endregion

	//===================================================================================
	#region - Calc
	private void CalcStats()
	{
		// A card with level 0 or no character gets no recalculation; all computed values keep
		// their previous contents.
		if (Lv == 0 || CharInfo == null)
		{
			return;
		}

		POWOrigin = NumValCalculator.CalcPOW(Lv, CharInfo);
		TECOrigin = NumValCalculator.CalcTEC(Lv, CharInfo);
		PHYOrigin = NumValCalculator.CalcPHY(Lv, CharInfo);
		SPDOrigin = NumValCalculator.CalcSPD(Lv, CharInfo);
		// Game stats must come after the origins: they are built from the effective stats, so they
		// also follow limit breaks, plus counts and the manager bonus.
		CalcGameStats();

		ReqExp = NumValCalculator.CalcReqExp(Lv, CharInfo);
		// At level 1 this asks CalcReqExp for level 0.
		PrevReqExp = NumValCalculator.CalcReqExp(Lv - 1, CharInfo);
	}
	public void RecalcLv()
	{
		// The downward counterpart of the Exp setter: each --Lv runs CalcStats and lowers
		// PrevReqExp, stopping once Exp reaches it or at level 1.
		while (Lv > 1 && PrevReqExp > Exp)
		{
			--Lv;
		}
	}
	/// <summary>
	/// Stat값에 따른 결과값 계산
	/// </summary>
	public void CalcGameStats()
	{
		// Feeds the effective stats, not the origins, into the shared scratch stat before each
		// result is read.
		m_DummyStat.SetData(POW, TEC, PHY, SPD);

		AttackOrigin = NumValCalculator.CalcAttack(m_DummyStat);
		DefenceOrigin = NumValCalculator.CalcDefence(m_DummyStat);
		HitPointOrigin = NumValCalculator.CalcHitPoint(m_DummyStat, Lv);
		MentalOrigin = NumValCalculator.CalcMental(m_DummyStat);
		OrganicOrigin = NumValCalculator.CalcOrganic(m_DummyStat);
		ActionSpeedOrigin = NumValCalculator.CalcActionSpeed(m_DummyStat);
		SwiftChanceOrigin = NumValCalculator.CalcSwiftChance(m_DummyStat);
		CounterChanceOrigin = NumValCalculator.CalcCounterChance(m_DummyStat, Lv);
		PassOrigin = NumValCalculator.CalcPass(m_DummyStat);
		StealOrigin = NumValCalculator.CalcSteal(m_DummyStat);
	}
	#endregion

	//===================================================================================
	public bool IsMaxLv { get { return Lv >= CurMaxLv; } }
	private ushort m_LimitBreakCnt;
	public ushort LimitBreakCnt
	{
		get { return m_LimitBreakCnt; }
		set
		{
			m_LimitBreakCnt = value;
			// Limit breaks change LimitBreakStatBonus and so the effective and game stats, hence
			// the recalculation.
			CalcStats();
		}
	}
	/// <summary>
	/// Each limit break adds 10%; 3 breaks give a factor of 1.3.
	/// </summary>
	public float LimitBreakStatBonus { get { return 1f + LimitBreakCnt * 0.1f; } }

	public void ResetPositionBonusInfo()
	{ SetPositionBonusInfo(null); }
	public void SetPositionBonusInfo(Position info)
	{ m_PositionBonusInfo = info; }
	public void CheckPositionBonus(eChPosition pos, int idx)
	{
		// Scans the character's expert positions in order, stopping at the first NONE, and keeps
		// the first whose positionH matches pos and positionW matches idx; with no match the bonus
		// is cleared.
		foreach (eChExpertPosition elem in CharInfo.Positions)
		{
			if (elem == eChExpertPosition.NONE)
			{
				break;
			}

			Position eachPos = DBManager.Instance.GetPosition(elem);

			if (eachPos.positionH == pos && eachPos.positionW == idx)
			{
				m_PositionBonusInfo = eachPos;
				return;
			}
		}

		m_PositionBonusInfo = null;
	}

	//===================================================================================
	#region Skill
	public Skill ActiveSkill { get { return DBManager.Instance.GetSkill(CharInfo.Skill_Main_ID); } }
	public Skill AceSkill { get { return DBManager.Instance.GetSkill(CharInfo.Skill_Ace_ID); } }
	#endregion

	//===================================================================================
	#region Lv
	public ushort MaxLimitBreakCnt { get { return (ushort)NumValCalculator.MaxLimitBreakCnt; } }
	/// <summary>
	/// Returns 0 when there is no character, which makes IsMaxLv true at every level.
	/// </summary>
	public ushort CurMaxLv
	{
		get
		{
			if (CharInfo == null)
			{
				return 0;
			}

			return CharInfo.Ch_MaxLv;
		}
	}

	public bool IsDefaultMaxLv { get { return Lv >= CharInfo.Ch_MaxLv; } }
	#endregion

	//===================================================================================
	#region Exp
	public float ExpRate { get { return IsMaxLv ? 1f : (float)(Exp - PrevReqExp) / (ReqExp - PrevReqExp); } }
	#endregion

	//===================================================================================
	public void SetExtra(eChPosition ePos)
	{
		// ID is set before Lv so CalcStats can find the character; the card becomes level 1 with
		// Exp 1, no limit breaks, cleared POW and TEC plus counts and favorite, and the current
		// time.
		int id = GetIDByPosition(ePos);
		ID = id;
		Lv = 1;
		Exp = 1;
		LimitBreakCnt = 0;
		POWPlusCnt = 0;
		TECPlusCnt = 0;
		Favorite = 0;
		Date = DateTime.Now;
	}

	public static int GetIDByPosition(eChPosition ePos)
	{
		// Fixed character ID for each of the four positions; any other position gives 0.
		switch (ePos)
		{
			case eChPosition.FW:
				return 10501;
			case eChPosition.MF:
				return 10502;
			case eChPosition.DF:
				return 10503;
			case eChPosition.GK:
				return 10504;
		}
		return 0;
	}
	public static int GetIDByPosition(eChPosition ePos, eChElement eElement)
	{
		int ch_id = 0;
		switch (ePos)
		{
			case eChPosition.FW:
				ch_id = 10501;
				break;
			case eChPosition.MF:
				ch_id = 10502;
				break;
			case eChPosition.DF:
				ch_id = 10503;
				break;
			case eChPosition.GK:
				ch_id = 10504;
				break;
		}

		// The element adds a fixed offset to the position ID: fire keeps it, electric adds 1000,
		// wind 2000, light 3000 and darkness 4000. Example: MF with wind gives 10502 + 2000 =
		// 12502. Any other element keeps the position ID.
		if (eElement == eChElement.fire)
		{
			ch_id = ch_id;
		}
		else if (eElement == eChElement.electric)
		{
			ch_id = ch_id + 1000;
		}
		else if (eElement == eChElement.wind)
		{
			ch_id = ch_id + 2000;
		}
		else if (eElement == eChElement.light)
		{
			ch_id = ch_id + 3000;
		}
		else if (eElement == eChElement.darkness)
		{
			ch_id = ch_id + 4000;
		}

		return ch_id;
	}

	public Skill GetSpecializedSkill(int idx)
	{
		return DBManager.Instance.GetSkill(CharInfo.Skill_IDs[idx]);
	}
}

public static class InvenCardExt
{
	/// <summary>
	/// A null card gives handle 0 and the position enum's zero value.
	/// </summary>
	public static long GetHandleSafe(this InvenCard card) { return card == null ? 0 : card.Handle; }
	public static eChPosition GetPositionSafe(this InvenCard card) { return card == null ? (eChPosition)0 : card.CharInfo.Ch_Position; }
}

/// <summary>
/// XML root for the saved inventory; each card is written as an InvenCard element, with
/// XmlAttribute properties as attributes and XmlIgnore properties left out.
/// </summary>
public class InvenCards : IDataList<InvenCard, long>
{
	public InvenCards() { }

	[XmlElement("InvenCard")] public List<InvenCard> DataList { get; set; }
}
