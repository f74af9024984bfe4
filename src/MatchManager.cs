/*
 * Keeps the client's league and special match state in one singleton: match dictionaries keyed by
 * match id, special chapter end times, all-star rooms, per-league result arrays and the content,
 * chapter and match a play started from. Lookups try the normal dictionary before the special one,
 * and chapter types and completion come from each match's MatchStatus code. The current league is
 * the chapter holding the highest-id match of the active kind (challenge or not), and challenge
 * mode opens from that chapter's number. Rankings sort the player's result against the team
 * results, and a failed completion message is saved to PlayerPrefs as hex so it can be sent again
 * later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DorteTo;

/// <summary>
/// 리그 결과 (MatchManager.PlayerLeagueResult / PlayerHLeagueResult). 0이면 결과 없음.
/// </summary>
public static class eUserMatchResult
{
	public const int MATCH_RESULT_NONE = 0;
}

public class MatchManager : Singleton<MatchManager>
{
	public const int				c_nEndPlayCount				= 3;							// 게임에 도전할 수 있는 횟수
	public const int				c_nSuccessRank				= 0;							// 성공판정에 필요한 랭크

	public const int				c_nSpecialValidEnterLevel	= 5;							// 출현 스테이지 5 이상

	public const int				c_cOpenChallengeModeChapterIndex			= 30;			// 장착모드 열리는 스테이지

	public const string				c_SaveNewLeague			= "MCNewLeague";					// 새로운 리그를 진행할 수 있을 때
	public const string				c_SaveNewLeagueChallenge = "MCNewLeagueChallenge";			// 장인
	public const string				c_SavePlayChapterId		= "LastPlayerChapter";  			// 종족전 팝업 보여줄꺼면
	public const string				c_SaveShowNewHLeague	= "ShowHLeaguePopup";				// 새로운 종족전 리그 보여질 것인가
	public const string             c_SaveSendFailMatch     = "SendFailMatchComplete";          // 운영자 캡쳐 이후에 정보가 보내졌는지 실패했을때 다시 체크

	/// <summary>
	/// Normal matches by match id; GetMatchInfo checks this before m_dicBasicSpecialMatch, so an id
	/// present in both resolves here.
	/// </summary>
	private Dictionary<int, BasicMatch>				m_dicBasicMatch		= new Dictionary<int, BasicMatch>();
	private Dictionary<int, BasicSpecialMatch>		m_dicBasicSpecialMatch= new Dictionary<int, BasicSpecialMatch>();
	/// <summary>
	/// Keys are special chapter ids; SpecialMatchChapterCnt counts them and IsExistGuerrilla walks
	/// them.
	/// </summary>
	private Dictionary<int, DateTime>				m_dicChapterEndTimes = new Dictionary<int, DateTime>();
	private Dictionary<long, BasicAllStarRoomInfo>	m_dicAllStarRoomInfo = new Dictionary<long, BasicAllStarRoomInfo>();
	private bool									m_IsChallengeMode;

	public Dictionary<int, BasicMatch>				dicMatch				{ get { return m_dicBasicMatch; } }
	public Dictionary<int, BasicSpecialMatch>		dicSpecialMatch			{ get { return m_dicBasicSpecialMatch; } }
	public Dictionary<int,DateTime>					dicChapterEndTimes		{ get { return m_dicChapterEndTimes; } }
	public Dictionary<long, BasicAllStarRoomInfo>	dicAllStarRoomInfo		{ get { return m_dicAllStarRoomInfo; } }

	/// <summary>
	/// One slot per team, sized by c_nEndPlayCount; SortMatchRank reads slot i for the match at
	/// position i of the chapter's match list.
	/// </summary>
	public int[]									arTeamLeagueResult		= new int[c_nEndPlayCount]; 
	public int[]									arTeamHLeagueResult		= new int[c_nEndPlayCount];		// 종족전

	/// <summary>
	/// IsValidPlayMCNewLeague treats any nonzero value as a pending result; InitLeagueResult sets
	/// this or the H variant back to 0.
	/// </summary>
	public int										PlayerLeagueResult { get; set; }
	public int										PlayerHLeagueResult { get; set; }

	// 진행 발생 시작컨덴츠 정보
	public eCONTENT									m_PlayStartContent { get; set; }
	public eCHAPTER									m_PlayStartChapterType { get; set; }
	public int										m_PlayStartChapterId { get; set; }

	public bool										m_PlayBattle { get; set; }		// Battle 시작

	// 시작한 매치 정보
	public int										PlayMatchId { get; set; }
	public int										PlayChapterId { get; set; }
	public bool										PlayPVPLeague { get; set; }	



	public bool IsChallengeMode
	{
		get { return m_IsChallengeMode; }
		set
		{
			// The value stays true only once the league has reached the opening chapter, so a
			// request made before then is stored as false.
			m_IsChallengeMode = value && IsOpenChallengeMode;
		}
	}        

	/// <summary>
	/// Recomputed on every read from the non-challenge league: the current league chapter's number
	/// must be at least 30, so 29 keeps it closed and 30 opens it.
	/// </summary>
	public bool IsOpenChallengeMode { get { return GetLeagueChapterIndex(false) >= c_cOpenChallengeModeChapterIndex; } }


	/// <summary>
	/// Counts missions only of matches whose status is 1 (FREE), across the whole dictionary; a
	/// nonzero mission status counts as cleared, so statuses [1, 0, 2] give 2 cleared of 3.
	/// </summary>
	public void GetNormalMatchMissionCnt(out int outClearCnt, out int outTotalCnt)
	{
		outClearCnt = 0;
		outTotalCnt = 0;

		foreach (BasicMatch matchData in dicMatch.Values)
		{
			if (matchData.MatchStatus == 1)
			{
				foreach(var status in matchData.sMission.MissionStatus)
				{
					outTotalCnt++;
					if (status != 0)
						outClearCnt++;
				}
			}

		}
	}

	// False면 해당 챕이 FREE 챕이 아님.
	public bool GetChapterMissionCnt(int chapterID, out int outClearCnt, out int outTotalCnt)
	{
		outClearCnt = 0;
		outTotalCnt = 0;

		// Returns false for an unknown chapter or one whose type is not FREE, leaving both counts
		// at zero; only ids present in dicMatch contribute, so special matches are not counted.
		Chapter chapter = DBManager.Instance.GetGameChapter(chapterID);
		if (chapter != null)
		{
			if (GetChapterType(chapter, eCONTENT.NORMAL) != eCHAPTER.FREE)
				return false;

			foreach (int matchID in chapter.matchs)
			{
				BasicMatch matchData = null;
				if (dicMatch.TryGetValue(matchID, out matchData))
				{
					foreach (var status in matchData.sMission.MissionStatus)
					{
						outTotalCnt++;
						if (status != 0)
							outClearCnt++;
					}
				}

			}

			return true;
		}

		return false;
	}


	public int SpecialMatchChapterCnt { get { return dicChapterEndTimes.Count; } }

	// 게릴라가 존재?
	public bool IsExistGuerrilla
	{
		get
		{
			// Each id is looked up as special content; a chapter that is missing or not an
			// SChapter is skipped.
			foreach (int chapterID in dicChapterEndTimes.Keys)
			{
				SChapter chapter = DBManager.Instance.GetGameChapter(chapterID, eCONTENT.SPECIAL) as SChapter;
				if (chapter != null && chapter.IsGuerrilla)
					return true;
			}

			return false;
		}
	}

    /// <summary>
    /// Returns the BasicMatch for either kind: a special match is unwrapped to its inner match, and
    /// the result is null when neither dictionary holds the id.
    /// </summary>
    public BasicMatch GetMatchInfo(int MatchId)
    {
        BasicMatch match;

        if (dicMatch.TryGetValue(MatchId, out match))
        {
            return match;
        }

		BasicSpecialMatch matchValue;
		if (dicSpecialMatch.TryGetValue(MatchId, out matchValue))
        {
			return matchValue.match;
        }

        return null;
    }

	public BasicSpecialMatch GetSpecialMatchInfo(int MatchId)
	{
		BasicSpecialMatch match;

		if (dicSpecialMatch.TryGetValue(MatchId, out match))
		{
			return match;
		}

		return null;
	}

    /// <summary>
    /// Special and all-star content decide the type without reading arStatus. Otherwise the first
    /// of the first three entries with a status from 0 to 6 decides: 1 is FREE and the others
    /// NORMAL, while unknown codes are skipped, so [9, 1, 0] gives FREE and [9, 9, 9] NOTHING.
    /// Needs at least three entries unless an earlier one decides.
    /// </summary>
    public eCHAPTER GetChapterType(int[] arStatus, eCONTENT ContentType)
    {
        if (ContentType == eCONTENT.SPECIAL)
        {
            return eCHAPTER.SPECIAL;
        }

		if(ContentType == eCONTENT.ALLSTAR)
		{
			return eCHAPTER.ALLSTAR;
		}

        for (int i = 0; i < 3; ++i)
        {
            if(arStatus[i] == 0 ||
                arStatus[i] == 2 ||
                arStatus[i] == 3 ||
                arStatus[i] == 4 ||
                arStatus[i] == 5 ||
                arStatus[i] == 6)
            {
                return eCHAPTER.NORMAL;
            }
            else if (arStatus[i] == 1)
            {
                return eCHAPTER.FREE;
            }
        }
        return eCHAPTER.NOTHING;
    }

    /// <summary>
    /// Uses the same status mapping as the array overload for a single match; all-star content is
    /// not special-cased here and falls through to the status.
    /// </summary>
    public eCHAPTER GetChapterType(BasicMatch MatchInfo, eCONTENT ContentType)
    {
        if (ContentType == eCONTENT.SPECIAL)
        {
            return eCHAPTER.SPECIAL;
        }

        switch (MatchInfo.MatchStatus)
        {
            case 1:
                return eCHAPTER.FREE;

            case 0:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
                return eCHAPTER.NORMAL;

            default:
                return eCHAPTER.NOTHING;
        }
    }

    // 특수매치가 아닌 상태에서...이 챕터의 타입을 알려줌.
    public eCHAPTER GetChapterType(Chapter ChapterData, eCONTENT ContentType)
    {
        // 스페셜일 때 체크
        if (ContentType == eCONTENT.SPECIAL)
        {
            return eCHAPTER.SPECIAL;
        }

        eCHAPTER ReturnType = eCHAPTER.NOTHING;

        // The first match found in either dictionary whose status maps to a type decides; once
        // ReturnType is set later matches are ignored, and ids found nowhere are skipped.
        int[] arMatchId = ChapterData.matchs;
        for (int i = 0; i < arMatchId.Length; ++i)
        {
            BasicMatch match = GetMatchInfo(arMatchId[i]);
            if (match == null)
                continue;

            if (ReturnType == eCHAPTER.NOTHING)
            {
                ReturnType = GetChapterType(match, ContentType);
            }
        }
        return ReturnType;
    }


    // 노멀타입 리턴
    public eNORMALMATCH GetNorMatchType(BasicMatch MatchInfo)
    {
        // Status 0 and 2 are in progress, 3 disabled, 1 and 4 to 6 complete; any other code gives
        // NOTHING.
        switch (MatchInfo.MatchStatus)
        {
			case 0:
				return eNORMALMATCH.PROGRESS;

            case 1:
				return eNORMALMATCH.COMPLETE;

            case 2:
				return eNORMALMATCH.PROGRESS;

            case 3:
				return eNORMALMATCH.DISABLE;

            case 4:
            case 5:
            case 6:
                return eNORMALMATCH.COMPLETE;

            default:
                return eNORMALMATCH.NOTHING;
        }
    }


	/// <summary>
	/// Callback for the next SC_MyAllStar reply; a second request before the reply replaces it, so
	/// only the latest caller is notified.
	/// </summary>
	private Action OnRecvMyAllStarMsgFunc { get; set; }
	public int OtherAllStarRoomCnt { get; private set; }

    public MyAllStarRoomInfo MyAllStarRoomInfo
    {
        get { return this.m_MyAllStarRoomInfo; }
    }

	MyAllStarRoomInfo m_MyAllStarRoomInfo = new MyAllStarRoomInfo();

	public void Send_CS_MyAllStar(Action onRecvFunc)
	{
		this.OnRecvMyAllStarMsgFunc = onRecvFunc;

		CS_MyAllStar ReqMsg = new CS_MyAllStar();
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(ReqMsg);
	}

	public void OnRev_SC_MyAllStar(SC_MyAllStar msg)
	{
		this.MyAllStarRoomInfo.FromServerData(msg);
        this.OtherAllStarRoomCnt = msg.total_other_room_cnt;

		// Cleared after one call so a later, unrequested reply does not fire it again.
		if (this.OnRecvMyAllStarMsgFunc != null)
		{
			this.OnRecvMyAllStarMsgFunc();
			this.OnRecvMyAllStarMsgFunc = null;
		}
	}


	public void OnRecv_SC_AllStarCreate(SC_AllStarCreate msg)
	{
		this.MyAllStarRoomInfo.FromServerData(msg.my_room_info);
	}


	public bool IsCompleteLeague(Chapter ChapterData)
    {
        // Starts true and only turns false, so a chapter with no known matches counts as complete;
        // ids of 0 and unknown ids are skipped, and every other known match needs status 1.
        bool bComplete = true;

        //챕터 매치 아이디를 얻는다.
        int[] arMatchId = ChapterData.matchs;

        for (int i = 0; i < arMatchId.Length; ++i)
        {
            if (arMatchId[i] == 0)
                continue;

            BasicMatch matchInfo = Singleton<MatchManager>.Instance.GetMatchInfo(arMatchId[i]);
            if (matchInfo == null)
                continue;

            if (matchInfo.MatchStatus != 1)
                bComplete = false;
        }
        return bComplete;
    }

    public bool IsFailCompleteLeague(Chapter ChapterData)
    {
        // True as soon as any known match in the chapter has status 2; zero and unknown ids are
        // skipped as in IsCompleteLeague.
        bool bComplete = false;

        //챕터 매치 아이디를 얻는다.
        int[] arMatchId = ChapterData.matchs;

        for (int i = 0; i < arMatchId.Length; ++i)
        {
            if (arMatchId[i] == 0)
                continue;

            BasicMatch matchInfo = Singleton<MatchManager>.Instance.GetMatchInfo(arMatchId[i]);
            if (matchInfo == null)
                continue;

            if (matchInfo.MatchStatus == 2)
                bComplete = true;
        }
        return bComplete;
    }

    public void InitLeagueResult()
    {
        // The result set that is reset follows the match or chapter currently in BattleInfo; if
        // either is the H kind, the H set is reset and the other set is left untouched.
        if (Singleton<BattleInfo>.Instance.BattleMatch is HMatch || Singleton<BattleInfo>.Instance.BattleChapter is HChapter)
        {
            PlayerHLeagueResult = 0;

            for (int i = 0; i < arTeamHLeagueResult.Length; ++i)
                arTeamHLeagueResult[i] = 0;   
        }
        else
        {
            PlayerLeagueResult = 0;

            for (int i = 0; i < arTeamLeagueResult.Length; ++i)
                arTeamLeagueResult[i] = 0;   
        }
    }

    public bool IsDirectBattlePageByNormalMatch()
    {
		// During the tutorial only the step range decides; the play-start checks below are not
		// reached.
		if(TutorialManager.CreateInstance)
		{
			if(IsDirectBattlePageTutorialStep())
            {
                return true;
            }

            return false;
		}

		// 시작을 안했거나 배틀을 안했으면 컴플리트 안나옴
		if (m_PlayStartChapterId == 0 || m_PlayBattle == false)
			return false;

        // 시작 컨텐츠와 챕터 타입이 모두 없으면 컴플리트 안나옴
        if (m_PlayStartContent == eCONTENT.NOTHING && m_PlayStartChapterType == eCHAPTER.NOTHING)
            return false;

		// 튜토리얼 중이면 컴플리트 안나옴
		if (m_PlayStartChapterId == TutorialManager.st_nEventChapterId)
			return false;

		// A full card or spirit stone inventory blocks the direct battle page in all three checks.
		if (Singleton<Inventory>.Instance.IsCardCntOver || Singleton<SpiritStoneInventory>.Instance.IsSpiritStoneCntOver)
			return false;


		// The start chapter must exist as a normal chapter, or failing that as a special one.
		Chapter temp = DBManager.Instance.GetGameChapter(m_PlayStartChapterId);
		if (temp != null)
			return true;

		temp = DBManager.Instance.GetGameChapter(m_PlayStartChapterId, eCONTENT.SPECIAL);
		if (temp != null)
			return true;

		return false;
	}

    public bool IsDirectBattlePageTutorialStep()
    {
        // True only for steps from 248 up to but not including 264.
        if (SingletonBehaviour<TutorialManager>.Instance.m_CurrentStep < 248)
            return false;

        if (SingletonBehaviour<TutorialManager>.Instance.m_CurrentStep >= 264)
			return false;

        return true;
    }

    public bool IsDirectBattlePageByColosseum()
    {
		// An active tutorial always returns false here, and neither the start chapter id nor
		// m_PlayBattle is checked, unlike the normal-match check.
		if (TutorialManager.CreateInstance)
			return false;

        // 시작 컨텐츠와 챕터 타입이 모두 없으면 컴플리트 안나옴
        if (m_PlayStartContent == eCONTENT.NOTHING && m_PlayStartChapterType == eCHAPTER.NOTHING)
            return false;

		// 튜토리얼 중이면 컴플리트 안나옴
		if (m_PlayStartChapterId == TutorialManager.st_nEventChapterId)
			return false;

		if (Singleton<Inventory>.Instance.IsCardCntOver || Singleton<SpiritStoneInventory>.Instance.IsSpiritStoneCntOver)
			return false;

        // The kind of the played match decides: CMatch or RMatch qualify, and an unknown
        // PlayMatchId returns false.
        Match matchData = DBManager.Instance.GetGameMatch(Singleton<MatchManager>.Instance.PlayMatchId);
        if(matchData == null)
        {
            return false;
        }

        if(matchData is CMatch || matchData is RMatch)
        {
            return true;
        }

        return false;
    }

    public bool IsDirectBattlePageByLeague()
    {
		if (TutorialManager.CreateInstance)
			return false;

        // 시작 컨텐츠와 챕터 타입이 모두 없으면 컴플리트 안나옴
        if (m_PlayStartContent == eCONTENT.NOTHING && m_PlayStartChapterType == eCHAPTER.NOTHING)
            return false;

		// 튜토리얼 중이면 컴플리트 안나옴
		if (m_PlayStartChapterId == TutorialManager.st_nEventChapterId)
			return false;

		if (Singleton<Inventory>.Instance.IsCardCntOver || Singleton<SpiritStoneInventory>.Instance.IsSpiritStoneCntOver)
			return false;

        // After the shared checks, only the PVP league flag decides.
        if (Singleton<MatchManager>.Instance.PlayPVPLeague == true)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Orders by m_nResult descending; on a tie the player entry comes first, and two non-players
    /// compare equal. For example, player 2 against teams 3 and 2 sorts as team 3, player, team 2.
    /// </summary>
    public static int RankSort(CMatchRank A, CMatchRank B)
    {
        if (A.m_nResult > B.m_nResult)
            return -1;
        else if (B.m_nResult > A.m_nResult)
            return 1;
        else // Result가 같은 경우
        {
            if (A.m_bIsPlayer == true && B.m_bIsPlayer == true)
                return 0;
            else if (A.m_bIsPlayer)
                return -1;
            else if (B.m_bIsPlayer)
                return 1;
        }

        return 0;
    }

    public void SortMatchRank(ref List<CMatchRank> MatchRankList, Chapter ChapterData)
    {
        // Rebuilds the list from scratch: first the player entry with id 1 and PlayerLeagueResult
        // (PlayerHLeagueResult for an HChapter), then one entry per chapter match id found in the
        // DB, then a RankSort. Positions that reach the result lookup must stay within the three
        // result slots.
        if (ChapterData is HChapter)
        {
            MatchRankList.Clear();

            // 리스트에 플레이어 리그 결과를 넣어줌
            // 리그 아이디는 고려하지 않음
            CMatchRank MyRank = new CMatchRank(1, Singleton<MatchManager>.Instance.PlayerHLeagueResult, true);
            MatchRankList.Add(MyRank);

            // 매칭 데이터에서 자신의 ID와 다른 ID를 비교하여 넣어줌
            int[] arMatchId = ChapterData.matchs;
            for (int i = 0; i < arMatchId.Length; ++i)
            {
                Match matchData = DBManager.Instance.GetGameMatch(arMatchId[i]);

                if (matchData == null)
                {
                    continue;
                }

                // Index i is the position in chapter.matchs, not a count of added entries, so a
                // skipped id leaves its slot unread.
                MyRank = new CMatchRank(arMatchId[i], Singleton<MatchManager>.Instance.arTeamHLeagueResult[i], false);
                MatchRankList.Add(MyRank);
            }

            MatchRankList.Sort(RankSort);
        }
        else
        {
            MatchRankList.Clear();

            // 리스트에 플레이어 리그 결과를 넣어줌
            // 리그 아이디는 고려하지 않음
            CMatchRank MyRank = new CMatchRank(1, Singleton<MatchManager>.Instance.PlayerLeagueResult, true);
            MatchRankList.Add(MyRank);

            // 매칭 데이터에서 자신의 ID와 다른 ID를 비교하여 넣어줌
            int[] arMatchId = ChapterData.matchs;
            for (int i = 0; i < arMatchId.Length; ++i)
            {
                Match matchData = DBManager.Instance.GetGameMatch(arMatchId[i]);

                if (matchData == null)
                {
                    continue;
                }

                MyRank = new CMatchRank(arMatchId[i], Singleton<MatchManager>.Instance.arTeamLeagueResult[i], false);
                MatchRankList.Add(MyRank);
            }

            MatchRankList.Sort(RankSort);
        }
    }

    public void SetSaveShowNewLeagueMC(int nChapterId)
    {
        // IsValidPlayMCNewLeague reads this back as the last league chapter already shown.
        PlayerPrefs.SetInt(c_SaveNewLeague, nChapterId);
    }

    public void SetSaveShowNewLeagueMCChallenge(int nChapterId)
    {
        PlayerPrefs.SetInt(c_SaveNewLeagueChallenge, nChapterId);
    }

    public bool IsValidPlayMCNewLeague()
    {
        // A league result already pending for the active mode means no new-league prompt.
        if (!IsChallengeMode &&
            PlayerLeagueResult != 0)
            return false;
        if (IsChallengeMode &&
            PlayerHLeagueResult != 0)
            return false;

        int lastChapterId = 0;
        if (!IsChallengeMode)
        {
            // PlayerPrefs.GetInt returns 0 for a key never saved, so any found chapter id above 0
            // counts as new.
            lastChapterId = PlayerPrefs.GetInt(c_SaveNewLeague);
        }
        else if (IsChallengeMode)
        {
            lastChapterId = PlayerPrefs.GetInt(c_SaveNewLeagueChallenge);
        }

        if (dicMatch.Count == 0)
            return false;

        List<int> matches = FilterAndSortMatchList();
        if (matches.Count == 0)
            return false;

        int returnChapterId = 0;
        // returnChapterId carries over between chapters; it is set when a chapter contains the top
        // match of the active kind.
        List<Chapter> leagueChapters = DBManager.Instance.GetGameChapterList(eCONTENT.NORMAL, IsChallengeMode);
        foreach (var chapter in leagueChapters)
        {
            var matchIds = chapter.matchs;

            for (int i = 0; i < matchIds.Length; ++i)
            {
                if (matches[0] == matchIds[i])
                {
                    returnChapterId = chapter.Key; // 챕터 선정했음
                }
            }

            // Chapters equal to the DB's last normal or last H chapter id are passed over before
            // the comparison.
            if (chapter.chapter_id == DBManager.Instance.LastChapterId || chapter.chapter_id == DBManager.Instance.LastHChapterId)
                continue;

            // For example, with 10 saved and the top match in chapter key 12 this returns true;
            // the same match in chapter 10 does not.
            if (returnChapterId > lastChapterId)
                return true;
        }

        return false;
    }

    bool FilterMatchFunc(int matchID, bool bChallenge)
    {
        Match match = DBManager.Instance.GetGameMatch(matchID);

        // Returns true when the match's kind differs from the requested one, so RemoveAll keeps
        // only H matches in challenge mode and only non-H matches otherwise; an id not in the DB
        // is kept in normal mode.
        return !(bChallenge == (match is HMatch));
    }

    List<int> FilterAndSortMatchList(bool? bChallenge = null)
    {
        bool _bChallenge = false;
        // A null argument means the current IsChallengeMode.
        if (bChallenge == null)
            _bChallenge = IsChallengeMode;
        else
            _bChallenge = bChallenge.Value;

        List<int> matches = dicMatch.Keys.ToList();
        matches.RemoveAll(id => FilterMatchFunc(id, _bChallenge));
        // Sorted descending, so matches[0] is the highest match id of the requested kind.
        matches.Sort(DescendingChapter);

        return matches;
    }

    public int GetLeagueChapterId(bool? bChallenge = null)
    {
        List<int> matches = FilterAndSortMatchList(bChallenge);
        
        if (matches.Count == 0)
            return 0;

        // If several chapters contain the top match, the last one in the list wins; the result is
        // 0 when none does or no match survives the filter.
        int matchChapterId = 0;
        List<Chapter> leagueChapters = DBManager.Instance.GetGameChapterList(eCONTENT.NORMAL, bChallenge);
        foreach (var chapter in leagueChapters)
        {
            var matchIds = chapter.matchs;

            for (int i = 0; i < matchIds.Length; ++i)
            {
                if (matches[0] == matchIds[i])
                {
                    matchChapterId = chapter.Key; // 챕터 선정했음
                }
            }
        }

        return matchChapterId;
    }

    public int GetLeagueChapterIndex(bool? bChallenge = null)
    {
        int chapterId = GetLeagueChapterId(bChallenge);
        // An id of 0 or a missing chapter yields index 0.
        Chapter chapter = DBManager.Instance.GetGameChapter(chapterId, eCONTENT.NORMAL, bChallenge);

        return (chapter == null) ? 0 : chapter.chapter_num;
    }

    int DescendingChapter(int a, int b)
    {
        return a > b ? -1 : 1;
    }

    public void InitializePlayStart()
    {
        // Leaves m_PlayBattle, PlayChapterId and PlayPVPLeague as they are.
        m_PlayStartContent = eCONTENT.NOTHING;
        m_PlayStartChapterType = eCHAPTER.NOTHING;
        m_PlayStartChapterId = 0;
        PlayMatchId = 0;
    }

    public int GetLeagueMyRank(Chapter ChapterData)
    {
        List<CMatchRank> MatchRank = new List<CMatchRank>();
        Singleton<MatchManager>.Instance.SortMatchRank(ref MatchRank, ChapterData);

        // Zero-based position of the player entry after sorting, so 0 is first place
        // (c_nSuccessRank). For example, player 2 against teams 3, 1 and 2 sorts as team 3,
        // player, team 2, team 1 and gives 1.
        int nMyRank = 0;
        for (int i = 0; i < MatchRank.Count; ++i)
        {
            if (MatchRank[i].m_bIsPlayer == true)
            {
                nMyRank = i;
            }
        }
        MatchRank = null;
        return nMyRank;
    }

    public void SaveLastPlayChapterId()
    {
        // GetLoadLastPlayChapterId reads this key back and returns 0 if nothing was saved.
        PlayerPrefs.SetInt(MatchManager.c_SavePlayChapterId, PlayChapterId);
    }

    public int GetLoadLastPlayChapterId()
    {
        return PlayerPrefs.GetInt(MatchManager.c_SavePlayChapterId);
    }

    public void InitSendFailCompleteMsg()
    {
        // An empty string makes SendCompleteFailMsg return without sending.
        PlayerPrefs.SetString(c_SaveSendFailMatch, String.Empty);
    }

    // Api 부른 이후 앱이 종료되면 Caching을 해놔서 다음 시작할 때 풀체킹하고 다시 보냄
    public void SendCompleteFailMsg()
    {
        string readMsg = PlayerPrefs.GetString(c_SaveSendFailMatch);
        if (String.IsNullOrEmpty(readMsg))
        {
            return;
        }

        // The saved text holds two hex digits per byte, as SaveFailMatchComplete writes it; an odd
        // trailing character is dropped by the integer division. For example, "0AFF" becomes "0A"
        // and "FF", then bytes 10 and 255.
        string[] byteStr = new string[readMsg.Length / 2];

        for (int i = 0; i < byteStr.Length; ++i)
        {
            byteStr[i] = readMsg.Substring(i * 2, 2);
        }

        byte[] retBytes = new byte[byteStr.Length];
        for (int i = 0; i < byteStr.Length; ++i)
        {
            retBytes[i] = Convert.ToByte(byteStr[i], 16);
        }

        // byte -> object 역직렬화
        MsgBase failMatchComplete = CNetConverter.ByteArrayToObject<MsgBase>(retBytes);
        // The bytes are first read as MsgBase only to learn the msg id, then read again as the
        // concrete type the network manager maps to that id, so the resent object carries all its
        // fields.
        Type failMatchType = NetworkManager.Instance.GetMsgType(failMatchComplete.msg);
        object sendMsg = CNetConverter.ByteArrayToObject(retBytes, failMatchType);
        // The saved string is left in place; InitSendFailCompleteMsg is what clears it.
        NetworkManager.Instance.ReqSendMsg(sendMsg);
    }

    // Api 부른 직후
    public void SaveFailMatchComplete(eFAILMATCH eMatchType, object FailMsg)
    {
        // object -> byte 직렬화
        byte[] addMatchInfo = CNetConverter.ObjectToByteArray(FailMsg);
        // BitConverter.ToString writes bytes as "0A-FF"; removing the dashes leaves "0AFF", the
        // form SendCompleteFailMsg parses. A new save overwrites any earlier one.
        string strAddMatchInfo = BitConverter.ToString(addMatchInfo);
        strAddMatchInfo = strAddMatchInfo.Replace("-", String.Empty);

        PlayerPrefs.SetString(c_SaveSendFailMatch, strAddMatchInfo);
    }
}
