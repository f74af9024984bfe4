/*
 * Base class and five subclasses for the profile play sections. Each section claims a set of
 * ePROFILE types through IsThisGroup. SetPlayItem finds the child object for a type by a fixed
 * name, then writes the translated title to its LabelType and the formatted value to its
 * LabelValue, using GetParent, GetTitle and GetValue. The subclasses set their heading in Start
 * and differ in the types they claim. ProfilePlayCard also computes the collection rate when the
 * section is finished. ProfilePlayInteraction copies its best-score value into the best-league
 * row.
 */
using System;
using UnityEngine;

public class ProfilePlayBase : MonoBehaviour
{
    /// <summary>
    /// Assigned at the start of SetPlayItem and read by GetParent, so GetParent needs an earlier
    /// SetPlayItem call on the same object.
    /// </summary>
    protected Transform m_transform;
    /// <summary>
    /// ProfilePlay sets this before items and SetPlayEnd are processed; ProfilePlayCard reads it as
    /// the number of collected cards.
    /// </summary>
    public int m_CollectionCount;

    //-----------------------------------------------------------
    // 등록된 Profile Type에 따라 Item을 추가시키기 위하여 생성한 Base class
    //-----------------------------------------------------------
    
    // Check Profile Type Function ( Need Impl. )
    public virtual bool IsThisGroup(ePROFILE eType)
    {
        // The base class claims no type, so a section that doesn't override this receives no items
        // from ProfilePlay.
        return false;
    }

    // 소속된 Type을 찾아서 반환한다.
    protected virtual ProfilePlayBase GetProfilePlay(ePROFILE eType)
    {
        // Returns this section when it claims the type, otherwise null.
        if (IsThisGroup(eType))
        {
            return this;    
        }

        return null;
    }

    // Sync Profile Item Funtion ( Need Impl. )
    public virtual void SetPlayItem(ePROFILE eType, ulong nValue)
    {
        // Cached on each call so that the name lookups below resolve under this section's own
        // object.
        m_transform = transform;

        // If the section has no child with the type's name, the lookup yields null and nothing is
        // written.
        Transform trTarget = GetParent(eType);
        if (trTarget != null)
        {
            // The matched child must contain LabelType and LabelValue objects that each hold a
            // UILabel.
            trTarget.Find("LabelType").GetComponent<UILabel>().text = GetTitle(eType);
            trTarget.Find("LabelValue").GetComponent<UILabel>().text = GetValue(eType, nValue);
        }
    }

    // 완료 처리 ( Need Impl. )
    public virtual void SetPlayEnd()
    {

    }
    
    //-----------------------------------------------------------
    // 저장된 Profile Type에 맞는 Transform 반환
    protected Transform GetParent(ePROFILE eType)
    {
        // Maps each type to a fixed child name under this section; for example, HONOR maps to "GP"
        // and LEAGUE maps to "Normal".
        switch (eType)
        {
            case ePROFILE.GOLD:                  return m_transform.Find("Gold");
            case ePROFILE.HONOR:                 return m_transform.Find("GP");
            case ePROFILE.MATCH:                 return m_transform.Find("PlayCount");
            case ePROFILE.RAID:                  return m_transform.Find("CompleteRaid");
            case ePROFILE.MISSION:               return m_transform.Find("MissionCount");
            case ePROFILE.S_MISSION:             return m_transform.Find("SMissionCount");
            case ePROFILE.CARD:                  return m_transform.Find("CardCount");
            case ePROFILE.MANAGER:               return m_transform.Find("ManagerCount");
            case ePROFILE.SUPER_RARE:            return m_transform.Find("SuperRareCount");
            case ePROFILE.LEAGUE:                return m_transform.Find("Normal");
            case ePROFILE.CHALLENGE:             return m_transform.Find("Mode");
            case ePROFILE.COLO_HIGH_MATCH:       return m_transform.Find("Match");
            case ePROFILE.COLO_HIGH_SCORE:       return m_transform.Find("Score");
            case ePROFILE.INTERATION_RANKING:    return m_transform.Find("Ranking");
            case ePROFILE.INTERATION_BESTSCORE:  return m_transform.Find("BestScore");
            case ePROFILE.INTERATION_TOURNAMENT: return m_transform.Find("Tournament");
            case ePROFILE.INTERATION_BESTLEAGUE: return m_transform.Find("BestLeague");
            case ePROFILE.COLLECTION_RATE:       return m_transform.Find("CollectionCount");
        }

        // Types that are not listed return null, which SetPlayItem treats as having no row.
        return null;
    }

    // 저장된 Profile Type에 맞는 Title 반환
    protected string GetTitle(ePROFILE eType)
    {
        // Each title is the localized text for a fixed key; unknown types get an empty string.
        switch (eType)
        {
            case ePROFILE.GOLD:                  return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_gold_title");            // Gold
            case ePROFILE.HONOR:                 return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_honor_title");           // GpMax
            case ePROFILE.MATCH:                 return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_max_game_title");        // MaxGame
            case ePROFILE.RAID:                  return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_raid_title");            // RaidMax
            case ePROFILE.MISSION:               return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_mission_title");         // MissionCount
            case ePROFILE.S_MISSION:             return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_day_mission_title");      // DaysMissionCount

            case ePROFILE.CARD:                  return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_get_title");             // CardGetMax
            case ePROFILE.MANAGER:               return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_manager_title");         // CardPlayerMax
            case ePROFILE.SUPER_RARE:            return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_superrare_title");        // HighCardMax

            case ePROFILE.LEAGUE:                return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_normal_title");          // LeaguePlayMax
            case ePROFILE.CHALLENGE:             return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_challenge_title");        // TimeLeagueMax

            case ePROFILE.COLO_HIGH_MATCH:       return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_arena_game_title");       // ArenaPlayMax
            case ePROFILE.COLO_HIGH_SCORE:       return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_arena_score_title");      // ArenaScoreMax

            case ePROFILE.INTERATION_RANKING:    return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_ranking_title");          // RankingMax
            case ePROFILE.INTERATION_BESTSCORE:  return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_best_grade_title");       // MostFeverTimes
            case ePROFILE.INTERATION_TOURNAMENT: return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_tournament_title");       // BattelPlayMax
            case ePROFILE.INTERATION_BESTLEAGUE: return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_best_league_title");      // BestAvailableLeague

            case ePROFILE.COLLECTION_RATE:       return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_collection_title");      // collection count
        }

        return string.Empty;
    }

    // 저장된 Profile Type에 맞는 Value 반환
    protected string GetValue(ePROFILE eType, ulong nValue)
    {
        // Most types put the raw number into argument 0 of a localized format string; for example,
        // a gold value of 1500 fills the "ui_profile_gold" pattern.
        switch (eType)
        {
            case ePROFILE.GOLD:                  return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_gold"), nValue);
            case ePROFILE.HONOR:                 return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_honor"), nValue);
            case ePROFILE.MATCH:                 return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_max_game"), nValue);
            case ePROFILE.RAID:                  return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_raid"), nValue);
            case ePROFILE.MISSION:               return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_mission"), nValue);
            case ePROFILE.S_MISSION:             return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_day_mission"), nValue);

            case ePROFILE.CARD:                  return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_get"), nValue);
            case ePROFILE.MANAGER:               return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_manager"), nValue);
            case ePROFILE.SUPER_RARE:            return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_superrare"), nValue);

			// For LEAGUE the value is a chapter id in normal content. The row shows that chapter's
			// translated name, or nothing if no chapter matches.
			case ePROFILE.LEAGUE:				
                Chapter chapter = SingletonBehaviour<DBManager>.Instance.GetGameChapter((int)nValue, eCONTENT.NORMAL);
			    		if(chapter == null)
							return string.Empty;
					return SingletonBehaviour<DBManager>.Instance.GetText(chapter.chapter_na_id_Symbol);
			// CHALLENGE ignores the value and always shows the fixed text for this key.
			case ePROFILE.CHALLENGE:             return SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_league_nothing");

            case ePROFILE.COLO_HIGH_MATCH:       return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_arena_game"), nValue);
            case ePROFILE.COLO_HIGH_SCORE:       return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_arena_score"), nValue);

            case ePROFILE.INTERATION_RANKING:    return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_ranking"), nValue);
            case ePROFILE.INTERATION_BESTSCORE:  return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_best_grade"), nValue);
            case ePROFILE.INTERATION_TOURNAMENT: return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_tournament"), nValue);
            // BESTLEAGUE passes the value to PVPLeagueManager as a league id and shows the name it
            // returns.
            case ePROFILE.INTERATION_BESTLEAGUE: return Singleton<PVPLeagueManager>.Instance.GetLeagueName((int)nValue);

            // The value is cast to float before formatting; for COLLECTION_RATE it is the
            // whole-number percentage computed by ProfilePlayCard.
            case ePROFILE.COLLECTION_RATE:       return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_collection"), (float)nValue);
        }

        // Unknown types leave the value label empty.
        return string.Empty;
    }
}


//-----------------------------------------------------------
//
// 등록된 Player Profile 정보를 type에 맞추어 출력 시키기 위하여 아래와 같은 클래스를 추가하였다.
//
//-----------------------------------------------------------

public class ProfilePlayEconomy : ProfilePlayBase
{
    /// <summary>
    /// Writes this section's heading from its own text key when the object starts.
    /// </summary>
    void Start()
    {
        transform.Find("LabelTitle").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_economy_main");
    }

    // Check Profile Type Function ( Need Impl. )
    public override bool IsThisGroup(ePROFILE eType)
    {
        // The economy section claims gold and honor only.
        switch (eType)
        {
            case ePROFILE.GOLD:
            case ePROFILE.HONOR:
                return true;
        }

        return false;
    }

    // 소속된 Type을 찾아서 반환한다.
    protected override ProfilePlayBase GetProfilePlay(ePROFILE eType)
    {
        // Same as the base: returns this section for a claimed type, otherwise null.
        return base.GetProfilePlay(eType);
    }

    // 저장된 Profile Type에 맞는 Transform 반환
    protected new Transform GetParent(ePROFILE eType)
    {
        switch (eType)
        {
            case ePROFILE.GOLD:    return m_transform.Find("test");
            case ePROFILE.HONOR:   return m_transform.Find("test");
        }

        return null;
    }

    // Sync Profile Item Funtion ( Need Impl. )
    public override void SetPlayItem(ePROFILE eType, ulong nValue)
    {
        // Uses the base lookup and formatting unchanged.
        base.SetPlayItem(eType, nValue);
    }
}


public class ProfilePlayGeneral : ProfilePlayBase
{
    void Start()
    {
        // Writes this section's heading from its own text key when the object starts.
        transform.Find("LabelTitle").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_normal_main");
    }

    // Check Profile Type Function ( Need Impl. )
    public override bool IsThisGroup(ePROFILE eType)
    {
        // The general section claims match, raid, both mission counts, league and challenge.
        switch (eType)
        {
            case ePROFILE.MATCH:
            case ePROFILE.RAID:
            case ePROFILE.MISSION:
            case ePROFILE.S_MISSION:
            case ePROFILE.LEAGUE:
            case ePROFILE.CHALLENGE:
                return true;
        }

        return false;
    }

    // 소속된 Type을 찾아서 반환한다.
    protected override ProfilePlayBase GetProfilePlay(ePROFILE eType)
    {
        return base.GetProfilePlay(eType);
    }

    // 저장된 Profile Type에 맞는 Transform 반환
    protected new Transform GetParent(ePROFILE eType)
    {
        switch (eType)
        {
            case ePROFILE.MATCH:     return m_transform.Find("test");
            case ePROFILE.RAID:      return m_transform.Find("test");
            case ePROFILE.MISSION:   return m_transform.Find("test");
            case ePROFILE.S_MISSION: return m_transform.Find("test");
            case ePROFILE.LEAGUE:    return m_transform.Find("test");
            case ePROFILE.CHALLENGE: return m_transform.Find("test");
        }

        return null;
    }

    // Sync Profile Item Funtion ( Need Impl. )
    public override void SetPlayItem(ePROFILE eType, ulong nValue)
    {
        base.SetPlayItem(eType, nValue);
    }
}


public class ProfilePlayCard : ProfilePlayBase
{
    void Start()
    {
       // Writes this section's heading from its own text key when the object starts.
       transform.Find("LabelTitle").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_card_main");
    }

    // Check Profile Type Function ( Need Impl. )
    public override bool IsThisGroup(ePROFILE eType)
    {
        // COLLECTION_RATE is claimed here, so a rate supplied in the value array is shown first
        // and then replaced in SetPlayEnd.
        switch (eType)
        {
            case ePROFILE.CARD:
            case ePROFILE.MANAGER:
            case ePROFILE.SUPER_RARE:
            case ePROFILE.COLLECTION_RATE:
                return true;
        }

        return false;
    }

    // 소속된 Type을 찾아서 반환한다.
    protected override ProfilePlayBase GetProfilePlay(ePROFILE eType)
    {
        return base.GetProfilePlay(eType);
    }

    // Sync Profile Item Funtion ( Need Impl. )
    public override void SetPlayItem(ePROFILE eType, ulong nValue)
    {
        base.SetPlayItem(eType, nValue);
    }

    // 완료 처리 ( Need Impl. )
    public override void SetPlayEnd()
    {
        // 수집률 = 수집된 카드 수 / 전체 수집 대상 카드 수
        float fProb = ((float)m_CollectionCount) / ((float)SingletonBehaviour<DBManager>.Instance.GetTotalCollectionCardCount());
        // The ratio becomes a truncated percentage: 37 of 150 cards gives 0.2467 × 100 = 24.67,
        // which is stored as 24.
        ulong fRetProb = (ulong)(fProb * 100.0f);

        // Writes the rate through the normal path, so it lands in the CollectionCount row with the
        // collection format.
        SetPlayItem(ePROFILE.COLLECTION_RATE, fRetProb);
    }
}


public class ProfilePlayColosseum : ProfilePlayBase
{
    void Start()
    {
        // Writes this section's heading from its own text key when the object starts.
        transform.Find("LabelTitle").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_arena_title");
    }

    // Check Profile Type Function ( Need Impl. )
    public override bool IsThisGroup(ePROFILE eType)
    {
        // The colosseum section claims the two COLO_HIGH types.
        switch (eType)
        {
            case ePROFILE.COLO_HIGH_MATCH:
            case ePROFILE.COLO_HIGH_SCORE:
                return true;
        }

        return false;
    }

    // 소속된 Type을 찾아서 반환한다.
    protected override ProfilePlayBase GetProfilePlay(ePROFILE eType)
    {
        return base.GetProfilePlay(eType);
    }

    // Sync Profile Item Funtion ( Need Impl. )
    public override void SetPlayItem(ePROFILE eType, ulong nValue)
    {
        base.SetPlayItem(eType, nValue);
    }
}


public class ProfilePlayInteraction : ProfilePlayBase
{
    void Start()
    {
        // Writes this section's heading from its own text key when the object starts.
        transform.Find("LabelTitle").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_player_main");
    }

    // Check Profile Type Function ( Need Impl. )
    public override bool IsThisGroup(ePROFILE eType)
    {
        // The interaction section claims ranking, best score, tournament and best league.
        switch (eType)
        {
            case ePROFILE.INTERATION_RANKING:
            case ePROFILE.INTERATION_BESTSCORE:
            case ePROFILE.INTERATION_TOURNAMENT:
            case ePROFILE.INTERATION_BESTLEAGUE:
                return true;
        }

        return false;
    }

    // 소속된 Type을 찾아서 반환한다.
    protected override ProfilePlayBase GetProfilePlay(ePROFILE eType)
    {
        return base.GetProfilePlay(eType);
    }

    // 저장된 Profile Type에 맞는 Transform 반환
    protected new Transform GetParent(ePROFILE eType)
    {
        switch (eType)
        {
            case ePROFILE.MATCH:     return m_transform.Find("test");
            case ePROFILE.RAID:      return m_transform.Find("test");
            case ePROFILE.MISSION:   return m_transform.Find("test");
            case ePROFILE.S_MISSION: return m_transform.Find("test");
            case ePROFILE.LEAGUE:    return m_transform.Find("test");
            case ePROFILE.CHALLENGE: return m_transform.Find("test");
        }

        return null;
    }

    // Sync Profile Item Funtion ( Need Impl. )
    public override void SetPlayItem(ePROFILE eType, ulong nValue)
    {
        // The row for eType is written first through the base lookup.
        base.SetPlayItem(eType, nValue);

        // The best-score value is also written into the best-league row, where GetValue shows it
        // as a league name. The nested call uses type BESTLEAGUE, so it does not recurse again.
        if (eType == ePROFILE.INTERATION_BESTSCORE)
        {
            // 리플레이의 가장 좋았던 리그 이므로 이하와 같이 표시
            SetPlayItem(ePROFILE.INTERATION_BESTLEAGUE, nValue);
        }
    }
}
