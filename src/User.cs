/*
 * Holds one battle side: its cards in formation order, the card count per formation line, element
 * picks, a clamped battle-spirit gauge, HP-skill counters and the on-screen battle log objects.
 * SetCardList must run before any formation lookup, because it adopts the card list and rebuilds
 * the per-line counts that index into it. The per-tick and battle-start methods loop over every
 * card and hand the work to Card and the battle managers. Log entries are repositioned when a move
 * tween finishes, and each is removed from m_LogList and destroyed when its alpha tween ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class User
{
    /// <summary>
    /// Cap on entries in SelectElementList, checked by AddSelectElementList.
    /// </summary>
    public const int c_MaxElements = 8;
    public string m_strName;
    public ArrayList m_CardList;

    public eBATTLEPLAY_POSITION m_CurrentPosition;
    public FormationType m_Formation;
    private List<int> m_FormationList;

    /// <summary>
    /// Index 0 holds x and index 1 holds y, as UpdateLogItemPosition reads m_fLogEndPos.
    /// </summary>
    public float[] m_fLogStartPos = new float[2];
    public float[] m_fLogEndPos = new float[2];
    public float m_fEndHidePosY;
    public bool MoveLog = false;
    public List<GameObject> m_LogList = new List<GameObject>();

    public float m_fLogSpace;
    public float c_fLogMoveTime = 0.3f;
    /// <summary>
    /// Indexed by ActiveIncHPSkillCount, with counts past the end using the last entry.
    /// </summary>
    public float[] ActiveIncHPSkillDecRate = new float[6] { 0.0f, 0.3f, 0.6f, 0.75f, 0.85f, 0.9f };
    
    List<eChElement> m_SelectElementList = new List<eChElement>();	
    
    eRESULT_ELEMENT eRetElement;
    int m_nBattleSpirits;
    int m_nIncHPBySkill;
    float m_fIncRateHPBySkill;

    public int ActiveIncHPSkillCount { get; set; }

    public User()
    {
        m_CardList = new ArrayList();
        m_FormationList = new List<int>();

        m_CurrentPosition = eBATTLEPLAY_POSITION.POS_MF;

        ActiveIncHPSkillCount = 0;
    }

    public eRESULT_ELEMENT RetElement
    {
        set { eRetElement = value; }
        get { return eRetElement; }
    }

    public int BattleSpirits
    {
        get { return m_nBattleSpirits; }
        // Clamped to 0..300, so setting 350 stores 300 and setting -5 stores 0.
        set 
        { 
            m_nBattleSpirits = value;
            if (m_nBattleSpirits >= 300)
                m_nBattleSpirits = 300;
            else if (m_nBattleSpirits < 0)
                m_nBattleSpirits = 0;
        }
    }

    public List<eChElement> SelectElementList
    {
        get { return m_SelectElementList; }
        // Replaces the list object itself; AddSelectElementList and ClearSelectElementList then
        // act on the new list.
        set { m_SelectElementList = value; }
    }
    
    public int IncHPBySkill
    {
        get { return m_nIncHPBySkill; }
        set { m_nIncHPBySkill = value; }
    }

    public float IncRateHPBySkill
    {
        get { return m_fIncRateHPBySkill; }
        set { m_fIncRateHPBySkill = value; }
    }

    public void InitUserPosition()
    {
        m_CurrentPosition = eBATTLEPLAY_POSITION.POS_MF;
    }

    public void SetCardList(ArrayList CardList, FormationType type)
    {
        if (!object.ReferenceEquals(m_CardList, CardList))
            m_CardList.Clear();
        m_LogList.Clear();
        // The caller's list is adopted rather than copied, so later changes to it show here. Clear
        // runs on the old list first, unless the caller passes that same list.
        m_CardList = CardList;
        m_Formation = type;

        // Rebuilds the per-line counts that GetFormationCard and the other formation lookups
        // depend on.
        SetFormationListByType(type);
    }

    /// <summary>
    /// Each entry is the card count of one line, indexed by eBATTLEPLAY_POSITION. For example, f334
    /// yields 4, 3, 3, 1 for 11 cards. Any other type leaves the list empty, and formation lookups
    /// then index past its end.
    /// </summary>
    private void SetFormationListByType(FormationType type)
    {
        m_FormationList.Clear();

        switch (type)
        {
            case FormationType.f334:
                m_FormationList.Add(4);
                m_FormationList.Add(3);
                m_FormationList.Add(3);
                m_FormationList.Add(1);
                break;
            case FormationType.f343:
                m_FormationList.Add(3);
                m_FormationList.Add(4);
                m_FormationList.Add(3);
                m_FormationList.Add(1);
                break;
            case FormationType.f433:
                m_FormationList.Add(3);
                m_FormationList.Add(3);
                m_FormationList.Add(4);
                m_FormationList.Add(1);
                break;
        }
    }

    public Card GetFormationCard(eBATTLEPLAY_POSITION LineIndex, int nIndex)
    {
        int nCardIndex = 0;

        for (int x = 0; x < (int)LineIndex; x++)
        {
            nCardIndex += m_FormationList[x];
        }
        
        return (m_CardList[nCardIndex + nIndex] as Card);
    }

    public int GetFormationTotalCount(eBATTLEPLAY_POSITION LineIndex)
    {
        int nCount = 0;

        for (int x = 0; x <= (int)LineIndex; x++)
        {
            nCount += m_FormationList[x];
        }

        return nCount;
    }

    public int GetFormationCardCont(eBATTLEPLAY_POSITION LineIndex)
    {
        return m_FormationList[(int)LineIndex];
    }
    
    /// <summary>
    /// Sets isAce without clearing it on other cards; GetAceCard returns the first flagged card in
    /// list order.
    /// </summary>
    public void SetAceCard(int nIndex)
    {
        Card c = (m_CardList[nIndex] as Card);
        c.isAce = true;
    }

    public Card GetAceCard()
    {
        foreach (Card c in m_CardList)
        {
            if (c.isAce == true)
            {
                return c;
            }
        }

        return null;
    }

    /// <summary>
    /// First card marked as a FRIEND help card, or null.
    /// </summary>
    public Card GetFriendCard()
    {
        foreach (Card c in m_CardList)
        {
            if (c.eHelpCard == eHELPCARD.FRIEND)
            {
                return c;
            }
        }

        return null;
    }

    public void SetMaxMatchPoint(int nMaxMatchPoint)
    {
        foreach (Card c in m_CardList)
        {
            c.MaxMatchPoint = nMaxMatchPoint;
        }
    }

    public Card GetCard(int nIndex)
    {
        return (m_CardList[nIndex] as Card);
    }

    /// <summary>
    /// Starting at -1 lets the first card with a non-negative Point win; ties keep the earlier
    /// card. The list must hold at least one card, because index 0 is read first.
    /// </summary>
    public Card GetHighPointCard()
    {
        int nHighPoint = -1;
        Card cHighPoint = (m_CardList[0] as Card);

        foreach (Card c in m_CardList)
        {
            if (c.Point > nHighPoint)
            {
                nHighPoint = c.Point;
                cHighPoint = c;
            }
        }

        return cHighPoint;
    }

	private class CardPointComparer : IComparer
	{
        public int Compare( object x, object y )
		{
			// Subtracting x from y sorts descending: Points 30 and 50 compare as 20, so the 50
			// card comes first.
			return ((Card)y).Point - ((Card)x).Point;
		}
	}

    /// <summary>
    /// 포인트 순서대로 배열을 리턴 합니다
    /// 사용하지 마세요~
    /// </summary>
    /// <param name="bExceptExtra">백업카드 (스페셜)은 제외됩니다</param>
    /// <returns></returns>
    public ArrayList GetHighPointCards(bool bExceptExtra = false)
    {
        // Sorting works on a new ArrayList of the same card references, so m_CardList keeps its
        // order.
        ArrayList cardList = new ArrayList(m_CardList);
        cardList.Sort(new CardPointComparer());
        for(int i = 0; i < cardList.Count; ++i)
        {
            Card c = (cardList[i] as Card);
            if(bExceptExtra == true && c.data.UserHandle == 0)
            {
                // Stepping i back makes the loop recheck the element that shifted into the removed
                // slot.
                cardList.RemoveAt(i--);
            }
        }

        return cardList;
    }

    public int GetAllCardPoint()
    {
        int nPoint = 0;

        foreach (Card c in m_CardList)
        {
            nPoint += c.Point;
        }
        
        return nPoint;
    }

    public void AddSelectElementList(eChElement element)
    {
        if (SelectElementList.Count >= c_MaxElements)
            return;

        SelectElementList.Add(element);
    }

    public void ClearSelectElementList()
    {
        SelectElementList.Clear();
    }

    public void IncCardsHPByATBTick()
    {
        foreach (Card c in m_CardList)
        {
            // Dead cards go through ProcRebirth instead of gaining HP or skill gauge this tick.
            if (c.IsDie() == true)
            {
                c.ProcRebirth();
            }
            else
            {
                c.HP += c.Mental;
                c.SkillATB++;

                // BlackOutTick counts down once per tick, and the battle card's status refreshes
                // only on the tick it reaches 0.
                if (c.BlackOutTick > 0)
                {
                    c.BlackOutTick--;

                    BattleCard cBattleCard = CardPanelManager.Instance.GetBattleCard(this, c);
                    if (cBattleCard != null)
                    {
                        if (c.BlackOutTick <= 0)
                        {
                            cBattleCard.UpdateStatus();
                        }
                    }
                }
            }
        }
    }

    public void AllCardsInitRandomATB()
    {
        foreach (Card c in m_CardList)
        {
            // When TutorialManager.CreateInstance is true, ATB is fixed at ActionSpeed × 15 so the
            // tutorial plays out the same way each time.
            if (TutorialManager.CreateInstance == true)
            {
                c.ATB = c.ActionSpeed * 15;
            }
            else
            {
                int randMaxValue = 1200;
                // Random.Range with ints excludes the maximum, giving 1..1199. A positive
                // MinRateATB replaces the draw, so 0.5 gives 1500.
                c.ATB = UnityEngine.Random.Range(1, randMaxValue);
                if (c.MinRateATB > 0.0f)
                {
                    c.ATB = (int)(c.MinRateATB * 3000.0f);
                }
            }
        }
    }

    public void AllCardsInitMaxSkillATB()
    {
        foreach (Card c in m_CardList)
        {
            c.SkillATB = c.MaxSkillATB;
        }
    }

    public void AllCardsUsedSKEffectClear()
    {
        foreach (Card c in m_CardList)
        {
            c.UsedSKEffectClear();
        }
    }

    public void InitAllCardsBeforeBattleStart()
    {
        foreach (Card c in m_CardList)
        {
            c.InitBeforBattleStart();
        }

        // Resetting the count sends GetActiveSkillCountDecRate back to its first entry, 0.
        ActiveIncHPSkillCount = 0;
    }

    public void CreateStartPassiveSkill()
    {
        foreach (Card c in m_CardList)
        {
            if (BattleSkillManager.Instance.IsHavePassiveSkill(c, eSKCONDITION.SK_Con_StartBonusATB))
            {
                BattleSkillManager.Instance.CreateTimingPassiveSkill(c, eSKCONDITION.SK_Con_StartBonusATB);
            }
        }
    }

    /// <summary>
    /// Runs as a tween-finished callback. The owning user comes from the tween's Log_Base, not from
    /// this instance, and its MoveLog flag is cleared. With one log, nothing else moves.
    /// </summary>
    public virtual void UpdateLogItemPosition(UITweener tween)
    {
        tween.GetComponent<CSwitchOnOff2>().enabled = true;

        Log_Base CBattleLogBase = tween.GetComponent<Log_Base>();
        CBattleLogBase.m_player.MoveLog = false;

        if (CBattleLogBase.m_player.m_LogList.Count == 1)
            return;
                
        int CurrentLogCnt = CBattleLogBase.m_player.m_LogList.Count - 1;
        int x = 0;

        // i runs from Count-1 down while x walks the list forward, so the first entry sits highest
        // and the last sits at the end position. With end y 100, space 30 and three logs, the y
        // values are 160, 130 and 100. The two Vector3.back terms put z at -2.
        for (int i = CurrentLogCnt; i >= 0; --i)
        {
            GameObject LogObject = CBattleLogBase.m_player.m_LogList[x];
            Vector3 vTweenPos;
            Vector3 vLogPos;

            vTweenPos = Vector3.right * CBattleLogBase.m_player.m_fLogEndPos[0] + Vector3.up * CBattleLogBase.m_player.m_fLogEndPos[1] + Vector3.back;
            vLogPos = vTweenPos + Vector3.up * (float)i * CBattleLogBase.m_player.m_fLogSpace + Vector3.back;

			TweenPosition tweenPos = TweenPosition.Begin(LogObject, c_fLogMoveTime, vLogPos);
            // Clearing onFinished keeps these repositioning tweens from calling back into this
            // method.
            tweenPos.onFinished = null;

            // Only logs with no running fade get one started. When the fade ends, EndTweenAlpha
            // removes them.
            if (LogObject.GetComponent<TweenAlpha>().enabled == false)
            {				
                LogObject.GetComponent<TweenAlpha>().Play(true);
                LogObject.GetComponent<TweenAlpha>().Reset();                
                LogObject.GetComponent<TweenAlpha>().onFinished = (UITweener tweenAlpha) =>
                {
                    EndTweenAlpha(tweenAlpha, CBattleLogBase.m_player);
                };
            }

            x++;
        }
    }

    // 알파 트윈이 끝난 로그를 로그리스트에서 지우고 매니저에서도 지움.
    private void EndTweenAlpha(UITweener tween, User player)
    {
        Transform tr = tween.transform;
		GameObject TargetObject = tr.gameObject;

        player.m_LogList.Remove(TargetObject);

        BattleLogManager.Instance.DestroyLog(TargetObject);
    }

    public void AllCardsClearEffectShow()
    {
        foreach (Card c in m_CardList)
        {
            c.ClearEffectShow();
        }
    }

    public float GetActiveSkillCountDecRate()
    {
        // For example, a count of 2 gives 0.6, and 7 clamps to the last entry, 0.9.
        if (ActiveIncHPSkillCount >= ActiveIncHPSkillDecRate.Length)
        {
            return ActiveIncHPSkillDecRate[ActiveIncHPSkillDecRate.Length - 1];
        }

        return ActiveIncHPSkillDecRate[ActiveIncHPSkillCount];
    }

    /// <summary>
    /// For every card except ExceptionCard, removes effects whose skill has a sustainment time of
    /// 0. Ace-type skills and active skills with a practice condition are kept. A null
    /// ExceptionCard skips no card.
    /// </summary>
    public void ClearRemainSkillEffect(Card ExceptionCard = null)
    {
        foreach (Card c in m_CardList)
        {
            if (c == ExceptionCard)
                continue;

            int i = 0;
            while(i < c.ListSKEffect.Count)
            {
                Skill skill = DBManager.Instance.GetSkill(c.ListSKEffect[i].SkillIndex);
                if(skill.Sk_Type == eSkType.ace)
                {
                    i++;
                    continue;
                }
                
                if (skill.Sk_Type == eSkType.active)
                {
                    if (skill.Sk_condition1 == (int)eSKCONDITION.SK_Action_Practice ||
                        skill.Sk_condition1 == (int)eSKCONDITION.SK_Action_Seccond_Practice)
                    {
                        i++;
                        continue;
                    }
                }
                
                // i advances only when an effect is kept, because removal shifts the next effect
                // into slot i.
                if (skill.Sk_sustainment_time == 0)
                {
                    c.ListSKEffect.Remove(c.ListSKEffect[i]);
                }
                else
                {
                    i++;
                }               
            }

        }
    }
}
