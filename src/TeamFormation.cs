/*
 * Holds one team's lineup as fixed slot arrays per line (three forward, three midfield, three
 * defence, one goalkeeper and one PVP support slot) plus a chosen ace card. Card handles come in
 * through FromServerData, the XML handle properties or SetCardFromBasicAllStarSlotInfo. The
 * Inventory singleton resolves them to InvenCard objects, and ToServerData writes them back out as
 * a flat ten-slot array. Search helpers walk the lines in FW, MF, DF, GK, PVP order, and
 * AutoDeploy uses them to fill the team under the player's cost cap. The remaining methods total
 * cost, value and combat stats over the filled slots.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

//Handle = serial number by server
//idx = array idx in TeamFormation

public class TeamFormation : IData<sbyte>
{
	/// <summary>
	/// The ace is a reference to a card that should also sit in one of the line arrays; its line
	/// and slot are cached in m_AcePosition and m_AceFormationIdx.
	/// </summary>
	InvenCard m_Ace = null;

	[XmlIgnore]
	public InvenCard Ace
	{
		get { return m_Ace; }
		set
		{
			m_Ace = value;

			// The cached position comes from searching the current lines, so the card must already
			// be placed before it is made ace; null or an unplaced card leaves NONE and -1.
			GetFormationPosIdx(value, out m_AcePosition, out m_AceFormationIdx);
		}
	}

	int m_AceFormationIdx = -1;
	[XmlIgnore]
	public int AceFormationIdx
	{
		get { return m_AceFormationIdx; }
		set
		{
			m_AceFormationIdx = value;
		}
	}

	eChPosition m_AcePosition = eChPosition.NONE;
	[XmlIgnore]
	public eChPosition AcePosition
	{
		get { return m_AcePosition; }
	}

	//unique index 1~5 (0 is null).
	[XmlAttribute]
	public sbyte TeamIdx { get; set; }

	/// <summary>
	/// Each line property turns slots 0, 1 and 2 into three handles for XML. The setters build a
	/// fresh array from Inventory lookups and replace the stored one, so arrays taken earlier from
	/// GetLineInfo stop reflecting the team, and the ace's cached position is not refreshed.
	/// </summary>
	[XmlAttribute]
	public long[] FwHandleList
	{
		get
		{
			InvenCard[] list = GetLineInfo(eChPosition.FW);
			return new long[] { list[0].GetHandleSafe(), list[1].GetHandleSafe(), list[2].GetHandleSafe() };
		}
		set 
		{
			SetLineInfo(eChPosition.FW, new InvenCard[] {
				Singleton<Inventory>.Instance.GetCard(value[0]),
				Singleton<Inventory>.Instance.GetCard(value[1]), 
				Singleton<Inventory>.Instance.GetCard(value[2])
			});
	    }
	}
	[XmlAttribute]
	public long[] MfHandleList
	{
		get 
		{
			InvenCard[] list = GetLineInfo(eChPosition.MF);
            return new long[] { list[0].GetHandleSafe(), list[1].GetHandleSafe(), list[2].GetHandleSafe() };
	    }
		set 
		{ 
			SetLineInfo(eChPosition.MF, new InvenCard[] {
				Singleton<Inventory>.Instance.GetCard(value[0]),
				Singleton<Inventory>.Instance.GetCard(value[1]),
				Singleton<Inventory>.Instance.GetCard(value[2])
			});
		}
	}
	[XmlAttribute]
	public long[] DfHandleList
	{
		get
		{
			InvenCard[] list = GetLineInfo(eChPosition.DF);
			return new long[] { list[0].GetHandleSafe(), list[1].GetHandleSafe(), list[2].GetHandleSafe() };
		}
		set 
		{
			SetLineInfo(eChPosition.DF, new InvenCard[] {
				Singleton<Inventory>.Instance.GetCard(value[0]),
				Singleton<Inventory>.Instance.GetCard(value[1]),
				Singleton<Inventory>.Instance.GetCard(value[2])
			});
	    }
	}
	[XmlAttribute]
	public long GkHandle
	{
		// GK and PVP hold a single slot each, so these properties read and write index 0 only.
		get { return GetCard(eChPosition.GK, 0).GetHandleSafe(); }
		set
		{
			//※ Warnning
			//value가  0인 경우에도 실행하므로 하나도 설정되지 않은
			//가능성이 높음
			SetCard(Singleton<Inventory>.Instance.GetCard(value), eChPosition.GK);
		}
    }
    [XmlAttribute]
    public long PVPSupportHandle
    {
        get { return GetCard(eChPosition.PVP, 0).GetHandleSafe(); }
        set
        {
            //※ Warnning
            //value가  0인 경우에도 실행하므로 하나도 설정되지 않은
            //가능성이 높음
            SetCard(Singleton<Inventory>.Instance.GetCard(value), eChPosition.PVP);
        }
    }

	[XmlAttribute]
	public long AceHandle
	{
		get { return Ace.GetHandleSafe(); }
		set
		{
			// Going through the Ace setter means the handle must name a card already placed in a
			// line for the ace position to be found.
			Ace = Singleton<Inventory>.Instance.GetCard(value);
		}
	}

	public sbyte Key { get { return TeamIdx; } }
	
	/// <summary>
	/// Every line key is added here with a fixed slot count, so the indexers below never check for
	/// a missing key; NONE has no entry and would throw.
	/// </summary>
	public TeamFormation () 
	{
		m_LineList.Add(eChPosition.FW, new InvenCard[3] { null, null, null });
		m_LineList.Add(eChPosition.MF, new InvenCard[3] { null, null, null });
		m_LineList.Add(eChPosition.DF, new InvenCard[3] { null, null, null });
		m_LineList.Add(eChPosition.GK, new InvenCard[1] { null });
		m_LineList.Add(eChPosition.PVP, new InvenCard[1] { null });
	}

    /// <summary>
    /// This order decides which slot each search method finds first.
    /// </summary>
    private static eChPosition[] m_Positions = { eChPosition.FW, eChPosition.MF, eChPosition.DF, eChPosition.GK, eChPosition.PVP };
	void Clear()
	{
        Ace = null;
        foreach (eChPosition pos in m_Positions)
        {
            InvenCard[] lineInfo = m_LineList[pos];
            for (int i = 0; i < lineInfo.Length; ++i)
            {
                lineInfo[i] = null;
            }
        }
	}


	public void FromServerData(ref Team teamData)
	{
		// Server ids 0 to 4 become TeamIdx 1 to 5, so iTeamId 2 becomes team 3. The server array
		// is flat: slots 0-2 forward, 3-5 midfield, 6-8 defence, 9 goalkeeper; the PVP slot is not
		// part of it and is set through SetPVPCardData.
		TeamIdx = (sbyte)(teamData.iTeamId + 1);

		//iTeamId : 0 ~4

		FwHandleList = new long[] { teamData.iCardHandle[0],
									teamData.iCardHandle[1],
									teamData.iCardHandle[2] };
		
		MfHandleList = new long[] { teamData.iCardHandle[3],
									teamData.iCardHandle[4],
									teamData.iCardHandle[5] };

		DfHandleList = new long[] { teamData.iCardHandle[6],
									teamData.iCardHandle[7],
									teamData.iCardHandle[8] };

		GkHandle = teamData.iCardHandle[9];

		// AceHandle is assigned after every line is filled so the ace setter can find the card's
		// slot; a negative iAceIndex leaves the previous ace untouched, since nothing here clears
		// it.
		if(teamData.iAceIndex >= 0)
		{
			AceHandle = teamData.iCardHandle[teamData.iAceIndex];
		}
    }

    public void SetPVPCardData(long CardHandle)
    {
        PVPSupportHandle = CardHandle;
    }

	public void ToServerData(out Team outTeamData)
	{
		outTeamData = new Team();

		outTeamData.iTeamId = (sbyte)(this.TeamIdx - 1);

		// Uses the same flat ten-slot layout that FromServerData reads.
		outTeamData.iCardHandle = new long[10];
		long[] fwHandleList = this.FwHandleList;
		for (int i = 0; i < 3; ++i)
		{
			outTeamData.iCardHandle[i] = fwHandleList[i];
		}
        long[] mfHandleList = this.MfHandleList;
        for (int i = 0; i < 3; ++i)
        {
            outTeamData.iCardHandle[i+3] = mfHandleList[i];
        }
        long[] dfHandleList = this.DfHandleList;
        for (int i = 0; i < 3; ++i)
        {
            outTeamData.iCardHandle[i+6] = dfHandleList[i];
        }
		outTeamData.iCardHandle[9] = this.GkHandle;
		
		// iAceIndex falls back to 0 when no ace is placed; otherwise it uses the line*3+slot
		// formula, so a line with enum value 2 and slot 1 gives (2-1)*3+1 = 4.
		outTeamData.iAceIndex = 0;

		if (AcePosition != eChPosition.NONE && AceFormationIdx != -1)
		{
			outTeamData.iAceIndex = (sbyte)(((int)AcePosition - 1) * 3 + AceFormationIdx);
		}
	}

	
	/// <summary>
	/// Filled by the constructor; SetLineInfo replaces whole arrays.
	/// </summary>
	Dictionary<eChPosition, InvenCard[]> m_LineList = new Dictionary<eChPosition, InvenCard[]>();

	public InvenCard[] GetLineInfo(eChPosition pos)
	{
		return m_LineList[pos];
	}
	void SetLineInfo(eChPosition pos, InvenCard[] lineInfo)
	{
		m_LineList[pos] = lineInfo;
	}


	public void SetCardFromBasicAllStarSlotInfo(BasicAllStarSlotInfo info)
	{
		// Builds a new card from the slot's id, level, plus counts and passive level, tags it with
		// the owning user's handle, places it at the slot decoded from joined_pos, and only then
		// makes it ace so the ace's position resolves.
		InvenCard card = new InvenCard(0, info.card_id, info.card_lv, 0, 0, info.iPOWplusCnt, info.iTECplusCnt,
			info.iPHYplusCnt, info.iSPDplusCnt, 0, info.passive_lv);
		card.UserHandle = info.user_handle;

		eChPosition outPos = eChPosition.NONE; int outIdx = -1;
		ToFormationPosIdxFromServerIdx(info.joined_pos, out outPos, out outIdx);
		SetCard(card, outPos, outIdx);
		if (info.is_owner_card == 1) { Ace = card; }
	}

	//array idx to Formation pos, idx
	public static void ToFormationPosIdxFromServerIdx(byte serverIdx, out eChPosition outPos, out int outIdx)
	{
		// Server index 4 gives MF slot 1; 9 gives GK slot 0 since 9 % 3 is 0; anything above 9
		// gives NONE, though outIdx is still serverIdx % 3.
		switch (serverIdx)
		{
			case 0:
			case 1:
			case 2:
				outPos = eChPosition.FW;
				break;
			case 3:
			case 4:
			case 5:
				outPos = eChPosition.MF;
				break;
			case 6:
			case 7:
			case 8:
				outPos = eChPosition.DF;
				break;
			case 9:
				outPos = eChPosition.GK;
				break;
			default:
				outPos = eChPosition.NONE;
				break;
		}
		outIdx = serverIdx % 3;
	}

	//Formation pos, idx to array idx
	public static byte ToServerIdxFromFormationPosIdx(eChPosition pos, int idx)
	{
		// idx is not range checked, so idx 3 lands on (pos-1)*3+3, the first slot of the next
		// line.
		return (byte)(((int)pos - 1) * 3 + idx);
	}


	public void SetCard(InvenCard card, eChPosition pos, int idx = 0)
	{
		// If the displaced card is the ace, the ace is cleared so it never points at a card that
		// left the lineup; the incoming card is not made ace.
		if (m_LineList[pos][idx] == Ace)
		{
			Ace = null;
		}
		m_LineList[pos][idx] = card;
	}

	public InvenCard GetCard(eChPosition pos, int idx = 0)
	{
		return m_LineList[pos][idx];
	}
    public InvenCard GetCardExceptionExtra(eChPosition pos, int idx = 0, ushort level = 1, eChElement element = eChElement.nothing)
    {
        var ret = m_LineList[pos][idx];
        // An empty slot yields a fresh placeholder built from position and element; it is not
        // stored, so the slot stays empty.
        if (ret == null)
        {
            int plusIdx = InvenCard.GetIDByPosition(pos, element);
            ret = new InvenCard(0, plusIdx, level, 0, 0, 0, 0, 0, 0, 0);
        }
        return ret;
    }
	//Select authomatically using CostLimit Value
	//clear all line info
    public void AutoDeploy()
    {
        // Starts from an empty lineup, ace and PVP slot included, then spends up to the player's
        // Cost on cards in deploy-priority order.
        Clear();

        int maxCostLimit = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Cost;
        int curCost = 0;

        List<InvenCard> list = Inventory.Instance.GetCardListSortedByDeployPriority();
        List<InvenCard> wrongPosList = new List<InvenCard>();

        foreach (InvenCard card in list)
        {
            // A card is skipped when a slot already holds the same Ch_Number or when its cost
            // would exceed the cap; with cap 10 and total 7, a cost-4 card is skipped and a cost-3
            // one fits.
            if (HasSameNumCard(card.CharInfo.Ch_Number))
            {
                continue;
            }

            if (curCost + card.CharInfo.Ch_Cost > maxCostLimit)
            {
                continue;
            }

            eChPosition posAvailable; int posIdxAvailable;
            // The first pass places a card only at one of its own expert positions; a card whose
            // positions are all taken waits in wrongPosList.
            this.GetFirstAvailablePosIdx(card.CharInfo, out posAvailable, out posIdxAvailable, true);

            if (posAvailable != eChPosition.NONE && posIdxAvailable != -1)
            {
                this.SetCard(card, posAvailable, posIdxAvailable);

                curCost += card.CharInfo.Ch_Cost;
                // The first card placed becomes the ace, and filling stops once the total hits the
                // cap exactly.
                if (Ace == null)
                {
                    this.Ace = card;
                }
                if (curCost == maxCostLimit)
                {
                    return;
                }
            }
            else
            {
                wrongPosList.Add(card);
            }
        }
        
        // The second pass drops leftover cards into the first empty slot in line order, whatever
        // their positions, until no slot is left or the cap is met.
        eChPosition posFirstEmpty; int posIdxFirstEmpty;        
        this.GetFirstEmptyPosIdx(out posFirstEmpty, out posIdxFirstEmpty);
        if (posFirstEmpty == eChPosition.NONE || posIdxFirstEmpty == -1)
        {
            return;
        }
        foreach (InvenCard card in wrongPosList)
        {
            if (HasSameNumCard(card.CharInfo.Ch_Number))
            {
                continue;
            }

            if (curCost + card.CharInfo.Ch_Cost > maxCostLimit)
            {
                continue;
            }

            this.SetCard(card, posFirstEmpty, posIdxFirstEmpty);

            curCost += card.CharInfo.Ch_Cost;
            if (Ace == null)
            {
                this.Ace = card;
            }
            //early return
            if (curCost == maxCostLimit)
            {
                return;
            }

            this.GetFirstEmptyPosIdx(out posFirstEmpty, out posIdxFirstEmpty);
            if (posFirstEmpty == eChPosition.NONE || posIdxFirstEmpty == -1)
            {
                return;
            }
        }
    }

	//dosen't support same number card
	public void GetFirstAvailablePosIdx(Character charInfo, out eChPosition outPos, out int outIdx, bool isMustMatchPos = false)
	{
		outPos = eChPosition.NONE;
		outIdx = -1;

		// Treats the first NONE entry as the end of the character's position list and maps each
		// entry through the position table to a line and slot; entries with no table row are
		// skipped.
		foreach (eChExpertPosition pos in charInfo.Positions)
		{
			//can't arrange this position
			if (pos == eChExpertPosition.NONE)
			{
				break;
			}

			Position posDB = SingletonBehaviour<DBManager>.Instance.GetPosition(pos);

			if (posDB == null)
			{ continue; }

			if (GetCard(posDB.positionH, posDB.positionW) == null)
			{
				outPos = posDB.positionH;
				outIdx = posDB.positionW;

				return;
			}
		}
		// With no own position free, it falls back to any empty slot unless isMustMatchPos is set,
		// which leaves NONE and -1.
		if (!isMustMatchPos)
		{
			GetFirstEmptyPosIdx(out outPos, out outIdx);
		}
	}

	//dosen't support same number card
	public void GetFirstEmptyPosIdx(out eChPosition outPos, out int outIdx)
	{
		outPos = eChPosition.NONE;
		outIdx = -1;

		int i = 0;
        foreach (eChPosition pos in m_Positions)
		{
            // The PVP slot is searched only for team 5.
            if (TeamIdx != 5)
            {
                if (pos == eChPosition.PVP)
                {
                    continue;
                }
            }
            i = 0;
			foreach (InvenCard card in GetLineInfo(pos))
			{
				if (card == null)
				{
					outPos = pos;
					outIdx = i;
					return;
				}
                ++i;
			}
		}
	}

	//dosen't support same number card
	public void GetFirstExistedCardPosIdx(out eChPosition outPos, out int outIdx)
	{
		outPos = eChPosition.NONE;
		outIdx = -1;

		// Unlike the empty-slot search, this includes the PVP slot for every team.
		foreach (eChPosition pos in m_Positions)
		{
			int i = 0;
			foreach (InvenCard card in GetLineInfo(pos))
			{
				if (card != null)
				{
					outPos = pos;
					outIdx = i;
					return;
				}
				++i;
			}
		}
	}


	public void GetFormationPosIdx(InvenCard card, out eChPosition outPos, out int outIdx)
	{
		outPos = eChPosition.NONE;
		outIdx = -1;

		// The first match in FW, MF, DF, GK, PVP order wins.
		if (card != null)
		{
            foreach (eChPosition pos in m_Positions)
			{
				int i = 0;
				foreach (InvenCard posCard in GetLineInfo(pos))
				{
					if (posCard == card)
					{
						outPos = pos;
						outIdx = i;
						return;
					}
					++i;
				}
			}
		}
	}

	public bool HasCard(InvenCard card)
	{
		eChPosition pos = eChPosition.NONE;
		int idx = -1;
		GetFormationPosIdx(card, out pos, out idx);
		return pos != eChPosition.NONE && idx != -1;
	}

	public bool HasSameNumCard(int num)
	{
        foreach (var position in m_Positions)
		{
			foreach (var card in GetLineInfo(position))
			{
				if (card != null && card.CharInfo.Ch_Number == num)
				{
					return true;
				}
			}
		}
		return false;
	}
	public bool IsAce(InvenCard card)
	{
		return card == Ace;
	}

	public void CheckAllPositionBonus(bool bRecalcGameStat = true)
	{
		foreach (var pair in m_LineList)
		{
			for (int arrayIdx = 0; arrayIdx < pair.Value.Length; ++arrayIdx)
			{
				InvenCard card = pair.Value[arrayIdx];
				if (card != null)
				{
					// The bonus depends on both the line and the slot index within it.
					card.CheckPositionBonus(pair.Key, arrayIdx);
					if (bRecalcGameStat) { card.CalcGameStats(); }
				}
			}
		}
	}

	public int CalcCurCost()
	{
		int retCost = 0;
		foreach (InvenCard[] cardList in m_LineList.Values)
		{
			foreach (InvenCard card in cardList)
			{
				if (card != null)
				{
					retCost += card.CharInfo.Ch_Cost;
				}
			}
		}

		return retCost;
	}

	public float CalcTeamCardValue()
	{
		float totalCardValue = 0;
		foreach (var cardList in m_LineList.Values)
		{
			foreach (var card in cardList)
			{
				if (card != null)
				{
					totalCardValue += card.CharInfo.Ch_Value;
				}
			}
		}

		// Divides by 11 whatever the number of filled slots: five cards of value 5 give 25/11,
		// about 2.27, eleven give 5.
		return totalCardValue / 11.0f;
	}

	public int CalcTeamCapacity()
	{
		int retValue = 0;
		foreach (var cardList in m_LineList.Values)
		{
			foreach (var card in cardList)
			{
				retValue += UIUtil.GetCardCapacity(card);
			}
		}

		return retValue;
	}

	public int CalcTeamAttack()
	{
		int retValue = 0;
		foreach (var cardList in m_LineList.Values)
		{
			foreach (InvenCard card in cardList)
			{
				if (card != null)
				{
					retValue += card.Attack;
				}
			}
		}
		return retValue;
	}

	public int CalcTeamDefence()
	{
		int retValue = 0;
		foreach (InvenCard[] cardList in m_LineList.Values)
		{
			foreach (InvenCard card in cardList)
			{
				if (card != null)
				{
					retValue += card.Defence;
				}
			}
		}
		return retValue;
	}

	public int CalcTeamHitPoint()
	{
		int retValue = 0;
		foreach (InvenCard[] cardList in m_LineList.Values)
		{
			foreach (InvenCard card in cardList)
			{
				if (card != null)
				{
					retValue += card.HitPoint;
				}
			}
		}
		return retValue;
	}

	public int GetCardCntWithElement(eChElement element)
	{
		int retValue = 0;
		foreach (InvenCard[] cardList in m_LineList.Values)
		{
			foreach (InvenCard card in cardList)
			{
				if (card != null && card.CharInfo.Ch_Element == element)
				{
					++retValue;
				}
			}
		}
		return retValue;
	}

	/// <summary>
	/// All lines count, PVP included, so at most 3+3+3+1+1 = 11.
	/// </summary>
	public int GetValidCardsCount()
	{
		int retValue = 0;

		foreach( InvenCard[] cardList in m_LineList.Values )
        {
            foreach( InvenCard card in cardList )
            {
                if( card != null )
                {
                    ++retValue;
                }
            }
        }

		return retValue;
	}
}
