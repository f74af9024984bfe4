/*
 * Drives the normal-content game list screen: a chapter list that can play a new-league MC, and a
 * three-slot match list for the chosen chapter, shown with either a normal or a free header.
 * SetGameList stores the chapter and type, then rebuilds through CreateItemList. CreateItemList
 * picks a branch from FriendInfo, ChapterInfo and MatchInfo, and clears the old list with a
 * callback that builds the next view. During the MC the grid is pushed up one cell and its first
 * item hidden. MoveGridByMCNewLeague and ShowNewChapterByMCNewLeague undo those two changes, and
 * EndMCNewLeague ends the sequence.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class GameListNORMAL : GameList
{
    /// <summary>
    /// Number of match slots filled by CreateNormalMatchItemList; it reads the first three ids of
    /// chapter.matchs, so each chapter shown here needs at least that many.
    /// </summary>
    private const int   c_nMaxListItemCount = 3;
    /// <summary>
    /// Seconds the grid takes to slide back to its origin in MoveGridByMCNewLeague.
    /// </summary>
    private const float c_fGridMoveTime = 0.25f;

    /// <summary>
    /// Root of the match view: its NormalMatchInfo child holds the Free and Normal headers, and
    /// ListPanel/Grid holds the MatchListItem slots.
    /// </summary>
    public Transform m_ParentGroupMatch;

    /// <summary>
    /// Grid position recorded in Awake; it is the tween target after ListInsertChapterItem shifts
    /// the grid up a cell.
    /// </summary>
    private Vector3 m_GridOriginPos;

    public GameListNORMAL()
        :
        base()
    { }

    protected override eCONTENT ContentType
    {
        get { return eCONTENT.NORMAL; }
    }

    void Awake()
    {
        m_transform = transform;
        
        // Panel position and clip range are saved so ListInsertChapterItem can reset any scrolling
        // before the MC plays.
        m_PanelOriginPos        = PanelObject.transform.localPosition;
        m_PanelOriginClipRange  = PanelObject.GetComponent<UIPanel>().clipRange;

        SetStaticTextNormalMatchInfo();

        // The match view starts hidden; only the match-list builders turn it on.
        m_ParentGroupMatch.gameObject.SetActive(false);

        // 그리드 움직이는 연출을 위한 그리드 오리지널 포지션 초기화
        m_GridOriginPos = PanelObject.transform.Find("Grid").localPosition;
    }

    /// <summary>
    /// Fills the header label texts that never change, once, from Awake.
    /// </summary>
    private void SetStaticTextNormalMatchInfo()
    {
        Transform parentFree = m_ParentGroupMatch.Find("NormalMatchInfo").Find("Free");
        parentFree.Find("LabelDesc").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_match_ui_free_description");

        Transform parentNormal = m_ParentGroupMatch.Find("NormalMatchInfo").Find("Normal");
        parentNormal.Find("BtnRank").Find("LabelRank").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_match_ui_ranking_view");
    }

    /// <summary>
    /// Order matters: the fields are set first because DeleteItemList, SetGameListInfo and
    /// CreateItemList read them. The list then registers for back-button handling, and
    /// ExcuteContentNothing removes it again.
    /// </summary>
    public override void SetGameList( Chapter ChapterData, eCHAPTER eChapterType, bool bNewChapter = false )
    {
        ChapterInfo = ChapterData;
        ChapterType = eChapterType;
        NewChapter  = bNewChapter;

        DeleteItemList();
        SetGameListInfo();
        CreateItemList();

        AppBackButtonManager.Instance.AddObject(this);
    }

    /// <summary>
    /// Chooses the view. A set FriendInfo gives a friend list with no battle match; no chapter
    /// gives the chapter list; a chapter with no match gives the match list; otherwise the friend
    /// list is shown after clearing.
    /// </summary>
    public override void CreateItemList()
    {
        m_ParentGroupMatch.gameObject.SetActive(false);

        if ( FriendInfo != null )
        {
            ShowFriendList(false);
            ShowBattleMatch(null);
        }
        else if (ChapterInfo == null)
        {
            ClearItemList(ListInsertChapterItem);
        }
        else if (MatchInfo == null)
        {
            if (m_ItemList.Count == 0)
            {
                // An empty item list delays the build by 0.2 s; otherwise the build is invoked
                // with no delay.
                Invoke("InvokeClearAndCreate", 0.2f);
            }
            else
            {
                Invoke("InvokeClearAndCreate", 0f);
            }
        }
        else
        {
            ClearItemList(delegate(UITweener tween)
            {
                ShowFriendList(true);
            }
            );
        }
    }

    /// <summary>
    /// Falls back to the base chapter list unless MatchManager says the new-league MC should play.
    /// NewChapter is refreshed from that check and reset to false at the end.
    /// </summary>
    protected override void ListInsertChapterItem(UITweener Tween)
    {
        AppBackButtonManager.Instance.Waiting = false;

        NewChapter = Singleton<MatchManager>.Instance.IsValidPlayMCNewLeague();

        if (!NewChapter)
        {
            base.ListInsertChapterItem(Tween);
            return;
        }

        DeleteItemList();

        // Chapters come from the DB dictionary for this content and are ordered with
        // DescendingChapter before items are created.
        List<int> ChapterIDList = SingletonBehaviour<DBManager>.Instance.GetChapterDic(ContentType).Keys.ToList<int>();
        ChapterIDList.Sort(DescendingChapter);

        Transform Grid = PanelObject.transform.Find("Grid");

        int nShowChapterID = 0;
        Chapter chapter;
        // Create New Chapter List Item Object
        int nIndex = 0;
        foreach (int eID in ChapterIDList)
        {
            chapter = SingletonBehaviour<DBManager>.Instance.GetGameChapter(eID, ContentType);

            // The tutorial event chapter and both last chapter ids are never listed.
            if ( chapter.chapter_id == TutorialManager.st_nEventChapterId )
                continue;

            if (chapter.chapter_id == SingletonBehaviour<DBManager>.Instance.LastChapterId
                || chapter.chapter_id == SingletonBehaviour<DBManager>.Instance.LastHChapterId)
                continue;

            // A chapter is listed only if at least one of its matches has MatchManager info.
            // Matches without info keep status 0 in nMatchStatus when the chapter type is worked
            // out.
            bool bMatchInfoValid = false;
            int[] matchIds = chapter.matchs;
            int[] nMatchStatus = new int[matchIds.Length];
            for (int nMatchIndex = 0; nMatchIndex < matchIds.Length; ++nMatchIndex)
            {
                BasicMatch matchInfo             = Singleton<MatchManager>.Instance.GetMatchInfo(matchIds[nMatchIndex]);
                if (matchInfo != null)
                {
                    nMatchStatus[nMatchIndex]   = matchInfo.MatchStatus;
                    bMatchInfoValid             = true;
                }
            }

            eCHAPTER chapterType        = Singleton<MatchManager>.Instance.GetChapterType(nMatchStatus, ContentType);

            if ( bMatchInfoValid )
            {
                GameObject go               = CreateNewChapterItemObject(nIndex, Grid, ContentType, chapterType, chapter);
                m_ItemList.Add(go);
                ++nIndex;

                // nShowChapterID keeps the first NORMAL chapter met in the sorted order. It stays
                // 0 when none was found, and then no show record is saved below.
                if (chapterType == eCHAPTER.NORMAL && nShowChapterID == 0)
                {
                    nShowChapterID = chapter.Key;
                }
            }
        }

        // Resets scroll position and clipping to the values stored in Awake.
        PanelObject.transform.localPosition = m_PanelOriginPos;
        PanelObject.GetComponent<UIPanel>().clipRange = m_PanelOriginClipRange;

        float grid_height = Grid.GetComponent<UIGrid>().cellHeight;

        // Shifts the grid up by one cell and hides ChapterItem_0 for the MC. With a cell height of
        // 100, the grid moves up 100 units until MoveGridByMCNewLeague tweens it back to
        // m_GridOriginPos and ShowNewChapterByMCNewLeague shows the item again.
        Grid.transform.localPosition += Vector3.up * grid_height;
        Grid.Find("ChapterItem_0").gameObject.SetActive(false);

        {//MC NewLeague
            MainSWFManager.Instance.PlayMCNewLeague(EndMCNewLeague,nShowChapterID);
            // Back-button handling waits while the MC plays; EndMCNewLeague clears this flag.
            AppBackButtonManager.Instance.Waiting = true;
        }

        // The shown chapter is saved to the normal record or the challenge record, according to
        // IsChallengeMode.
        if (nShowChapterID != 0 && !Singleton<MatchManager>.Instance.IsChallengeMode)
        {
            Singleton<MatchManager>.Instance.SetSaveShowNewLeagueMC(nShowChapterID);
        }
        else if (nShowChapterID != 0 && Singleton<MatchManager>.Instance.IsChallengeMode)
        {
            Singleton<MatchManager>.Instance.SetSaveShowNewLeagueMCChallenge(nShowChapterID);
        }

        // Clears the pending play-start content and chapter type, then covers the screen;
        // EndMCNewLeague removes the cover.
        Singleton<MatchManager>.Instance.m_PlayStartContent = eCONTENT.NOTHING;
        Singleton<MatchManager>.Instance.m_PlayStartChapterType = eCHAPTER.NOTHING;
        MenuMain.instance.SetScreenCover(true);
        NewChapter = false;
    }

    private void InvokeClearAndCreate()
    {
        // NORMAL chapters get the normal header with reward info; any other chapter type gets the
        // free header.
        if (ChapterType == eCHAPTER.NORMAL)
        {
            ClearItemList(ListInsertNormalMatchItem);
        }
        else
        {
            ClearItemList(ListInsertFreeMatchItem);
        }
    }

    private void ListInsertNormalMatchItem(UITweener tween)
    {
        AppBackButtonManager.Instance.Waiting = false;
        // The ranking popup is considered only outside the tutorial or at its direct battle page
        // step. It opens when the back button was not used, the chapter is NORMAL, and the current
        // mode's league result is not MATCH_RESULT_NONE: PlayerLeagueResult normally,
        // PlayerHLeagueResult in challenge mode.
        if ((!TutorialManager.CreateInstance) || (TutorialManager.CreateInstance && Singleton<MatchManager>.Instance.IsDirectBattlePageTutorialStep()))
        {
            if((MenuMain.instance != null) && BackBtnClick == false && ChapterType == eCHAPTER.NORMAL 
                && Singleton<MatchManager>.Instance.IsChallengeMode == false && Singleton<MatchManager>.Instance.PlayerLeagueResult != eUserMatchResult.MATCH_RESULT_NONE)
            {
                MenuMain.instance.ShowMatchRankingPopup(ChapterInfo);
            }
            else if ((MenuMain.instance != null) && BackBtnClick == false && ChapterType == eCHAPTER.NORMAL
                && Singleton<MatchManager>.Instance.IsChallengeMode && Singleton<MatchManager>.Instance.PlayerHLeagueResult != eUserMatchResult.MATCH_RESULT_NONE)
            {
                MenuMain.instance.ShowMatchRankingPopup(ChapterInfo);
            }
        }

        DeleteItemList();

        m_ParentGroupMatch.gameObject.SetActive(true);
        m_ParentGroupMatch.Find("NormalMatchInfo").Find("Free").gameObject.SetActive(false);
        m_ParentGroupMatch.Find("NormalMatchInfo").Find("Normal").gameObject.SetActive(true);

        Transform topInfoParent = m_ParentGroupMatch.Find("NormalMatchInfo").Find("Normal");
        // The header text describes the chapter win reward, built by GetLeagueWinRewardString.
        topInfoParent.Find("LabelDesc").GetComponent<UILabel>().text = GetLeagueWinRewardString(ChapterInfo.chapter_reword, ChapterInfo.chapter_rewordrate);
        
        CreateNormalMatchItemList();
        
        Transform winRewardTrans = topInfoParent.Find("WinReward").Find("Type");

        // Every Type child is hidden, then the one named Type plus the reward enum's integer value
        // is shown; for example, a reward value of 2 shows Type2. A card reward also gets the
        // character thumbnail.
        int nRewardType = (int)ChapterInfo.chapter_reword;
        foreach (Transform type in winRewardTrans)
        {
            type.gameObject.SetActive(false);
        }

        winRewardTrans.Find(string.Format("Type{0}", nRewardType)).gameObject.SetActive(true);
        if (ChapterInfo.chapter_reword == eMissionRewardType.CARD)
        {
            UISprite sprCard = winRewardTrans.Find(string.Format("Type{0}", nRewardType)).Find("Card").GetComponent<UISprite>();
            Character character =   SingletonBehaviour<DBManager>.Instance.
                                    GetCharacter(ChapterInfo.chapter_rewordrate);
            Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(sprCard, character);
        }

        // Cleared so the ranking popup can show on the next build that the back button did not
        // trigger.
        BackBtnClick = false;
    }

    private void ListInsertFreeMatchItem(UITweener tween)
    {
        AppBackButtonManager.Instance.Waiting = false;

        DeleteItemList();

        m_ParentGroupMatch.gameObject.SetActive(true);
        m_ParentGroupMatch.Find("NormalMatchInfo").Find("Free").gameObject.SetActive(true);
        m_ParentGroupMatch.Find("NormalMatchInfo").Find("Normal").gameObject.SetActive(false);

        CreateNormalMatchItemList();
    }

    private void CreateNormalMatchItemList()
    {
        // Fills the existing MatchListItem0..2 children rather than creating objects. A slot whose
        // match is missing, or is the tutorial event match, is left untouched.
        Transform Grid          = m_ParentGroupMatch.Find("ListPanel").Find("Grid");
        GameObject item         = null;
        Chapter chapter         = ChapterInfo;
        int[] matchIds = chapter.matchs;
        for (int n = 0; n < c_nMaxListItemCount; ++n)
        {
            Match match = SingletonBehaviour<DBManager>.Instance.GetGameMatch(matchIds[n]);
            if (match == null)
                continue;

            if (match.match_id == TutorialManager.st_nEventMatchId)
                continue;

            BasicMatch matchInfo             = Singleton<MatchManager>.Instance.GetMatchInfo(match.match_id);
            // Matches with no MatchManager info are shown as NORMAL and DISABLE.
            if (matchInfo == null)
            {
                item                = Grid.Find(string.Format("MatchListItem{0}", n)).gameObject;
                item.GetComponent<MenuMatchListItem>().InitMatchListItem(ContentType, chapter, match, eCHAPTER.NORMAL, eNORMALMATCH.DISABLE, c_nMaxListItemCount);
            }
            else
            {
                eCHAPTER matchChapterType   = Singleton<MatchManager>.Instance.GetChapterType(matchInfo, ContentType);
                eNORMALMATCH nrmMatchType   = Singleton<MatchManager>.Instance.GetNorMatchType(matchInfo);
                item                = Grid.Find( string.Format("MatchListItem{0}", n ) ).gameObject;
                item.GetComponent<MenuMatchListItem>().InitMatchListItem( ContentType, chapter, match, matchChapterType, nrmMatchType, matchInfo.MatchStatus );
            }
        }
    }

    void RankBtnClick()
    {
        if (MenuMain.instance != null)
        {
            MenuMain.instance.ShowMatchRankingPopup(ChapterInfo);
        }
    }

    // New Chapter MC 에서 Grid 를 움직일 때 호출 합니다.
    public void MoveGridByMCNewLeague()
    {
        Transform Grid = PanelObject.transform.Find("Grid");

        // TweenPosition.Begin moves the grid from its shifted position back to the origin over
        // c_fGridMoveTime.
        TweenPosition tween = TweenPosition.Begin(Grid.gameObject, c_fGridMoveTime, m_GridOriginPos);
        tween.onFinished = EndGridMove;
    }

    private void EndGridMove( UITweener tween )
    {
        // Removes the tween component once it finishes.
        Destroy(tween);
    }

    //MC가 페이드되면서 Show 하기 위해서 만든 함수 입니다.
    public void ShowNewChapterByMCNewLeague()
    {
        Transform Grid = PanelObject.transform.Find("Grid");

        // Reveals the item hidden in ListInsertChapterItem.
        Grid.Find("ChapterItem_0").gameObject.SetActive( true );
    }

    /// <summary>
    /// MC completion callback: stops the MC and lifts the screen cover and back-button wait set in
    /// ListInsertChapterItem.
    /// </summary>
    private void EndMCNewLeague(pumpkin.events.CEvent e)
    {
        MainSWFManager.Instance.StopMCNewLeague();
        MenuMain.instance.SetScreenCover(false);
        AppBackButtonManager.Instance.Waiting = false;

        int nChapterIdx = Singleton<MatchManager>.Instance.GetLeagueChapterIndex(false);

        // When GetLeagueChapterIndex returns 30, the challenge-open notice is shown, but only
        // while the ShowHLeaguePopup preference is still 0. The preference is then set to 1, so
        // the notice appears once for the stored preferences.
        if (nChapterIdx == 30)
        {
            if (PlayerPrefs.GetInt("ShowHLeaguePopup") == 0)
            {
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_match_ui_challenge_open_title", "ui_match_ui_challenge_open");
            }
            PlayerPrefs.SetInt("ShowHLeaguePopup", 1);
        }
    }

    /// <summary>
    /// Builds the reward line. A card reward inserts the localized character name into
    /// league_reward_card, CRY and GOLD insert rewardRate as the amount, and a type not listed
    /// returns null.
    /// </summary>
    private string GetLeagueWinRewardString(eMissionRewardType rewardType, int rewardRate)
    {
        switch (rewardType)
        {
            case eMissionRewardType.CARD:
                Character charInfo = SingletonBehaviour<DBManager>.Instance.GetCharacter(rewardRate);
                string cardName = SingletonBehaviour<DBManager>.Instance.GetText(charInfo.Ch_Name_ID_Symbol);
                return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("league_reward_card"), cardName);
            case eMissionRewardType.FP:
                return SingletonBehaviour<DBManager>.Instance.GetText(string.Empty);
            case eMissionRewardType.CRY:
                return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("league_reward_stone"), rewardRate);
            case eMissionRewardType.GOLD:
                return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("league_reward_gold"), rewardRate);
            case eMissionRewardType.EXP:
                return SingletonBehaviour<DBManager>.Instance.GetText(string.Empty);
            case eMissionRewardType.BP:
                return SingletonBehaviour<DBManager>.Instance.GetText(string.Empty);
        }
        return null;
    }

    protected override void ExcuteContentNothing()
    {
        // Undoes the AddObject made in SetGameList.
        AppBackButtonManager.Instance.RemoveObject(this);
    }


    /// <summary>
    /// Back-button entry point; routes to MainBackBtnClick.
    /// </summary>
    public void AppBackButtonClick()
    {
        MainBackBtnClick();
    }

}
