/*
 * Drives the special-content game list. It shows either the base chapter list or, for a chosen
 * chapter, a header picked by special chapter type and a grid of match items created under
 * m_ParentGroupGrid. CreateItemList empties that grid first, then branches on FriendInfo,
 * ChapterInfo and MatchInfo as the normal list does. OnRefreshChapter resets to the chapter view,
 * and chapter end times come from MatchManager's dicChapterEndTimes.
 */
using System;
using UnityEngine;


public class GameListSPECIAL : GameList
{
    private const float c_fGridMoveTime = 0.25f;

    public Transform        m_ParentGroupSpecial;
    public Transform        m_ParentGroupGrid;

    private Vector3 m_GridOriginPos;
    public GameListSPECIAL()
        :
        base()
    { }

    void Awake()
    {
        m_transform = transform;
        
        m_PanelOriginPos        = PanelObject.transform.localPosition;
        m_PanelOriginClipRange  = PanelObject.GetComponent<UIPanel>().clipRange;

        m_ParentGroupSpecial.gameObject.SetActive(false);

        m_GridOriginPos = PanelObject.transform.Find("Grid").localPosition;
    }

    /// <summary>
    /// Registers for back-button handling after the base setup; ExcuteContentNothing removes it.
    /// </summary>
    public override void SetGameList(Chapter ChapterData, eCHAPTER eChapterType, bool bNewChapter)
    {
        base.SetGameList( ChapterData, eChapterType, bNewChapter );
        AppBackButtonManager.Instance.AddObject(this);
    }

    protected override eCONTENT ContentType 
    {
        get { return eCONTENT.SPECIAL; }
    }

	/// <summary>
	/// Returns the chapter's end time from MatchManager, or null when the chapter id has no entry.
	/// </summary>
	protected override DateTime? GetEndTime(int chpaterID)
	{
		DateTime date;
		if(Singleton<MatchManager>.Instance.dicChapterEndTimes.TryGetValue(chpaterID, out date))
		{
			return date;
		}
		return null;
	}

	/// <summary>
	/// Returns to the chapter list. If a friend list was open, it is closed, the object reactivated
	/// and the team formation view closed. Chapter and match are then cleared so CreateItemList
	/// takes the chapter branch.
	/// </summary>
	public void OnRefreshChapter()
	{
        if (FriendInfo != null)
        {
            DeleteItemList();
            gameObject.SetActive(true);
            FriendInfo = null;
            MenuMain.instance.teamformationView.setCloseSafe();
        }

        MatchInfo               = null;
        ChapterInfo             = null;
        CreateItemList();
        MenuMain.instance.SetShowParentBackGround(true);
        MenuMain.instance.subContentsMenuBg.SetActive(true);
	}

    public override void CreateItemList()
    {
        m_ParentGroupSpecial.gameObject.SetActive(false);

        ClearGroupGridItems();

        if (FriendInfo != null)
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

    void InvokeClearAndCreate()
    {
        ClearItemList(ListInsertSpecialMatchItem);
    }

    /// <summary>
    /// Destroys every child of the match grid. Unity defers Destroy to the end of the frame, so the
    /// loop over the children stays valid.
    /// </summary>
    void ClearGroupGridItems()
    {
        foreach (Transform obj in m_ParentGroupGrid)
        {
            Destroy( obj.gameObject );
        }
    }

    /// <summary>
    /// CreateItemList passes this method, so the base chapter list is built and the special match
    /// grid is emptied again.
    /// </summary>
    void ListInsertChapterItem(UITweener tween)
    {
        base.ListInsertChapterItem(tween);

        ClearGroupGridItems();
    }

    void ListInsertSpecialMatchItem(UITweener tween)
    {
        m_ParentGroupSpecial.gameObject.SetActive(true);

        ShowSpecialInfo(ChapterInfo);
        AppBackButtonManager.Instance.Waiting = false;

        DeleteItemList();

        // The count passed to each match item comes from the panel clip width: a width of 640
        // gives 640/100 = 6, plus 1, so 7.
        float grid_width    = PanelObject.GetComponent<UIPanel>().clipRange.w;
        int   match_count   = ((int)(grid_width / 100)) + 1;

        // Data SetUp
        Chapter chpterInfo      = ChapterInfo;
        int[]   matchIds        = chpterInfo.matchs;

        for (int i = 0; i < matchIds.Length; ++i)
        {
            Match match = SingletonBehaviour<DBManager>.Instance.GetGameMatch(matchIds[i]);

            if (match == null)
                continue;

            if (match.match_id == TutorialManager.st_nEventMatchId)
                continue;

            BasicMatch matchInfo   = Singleton<MatchManager>.Instance.GetMatchInfo(match.match_id);
            // Matches without MatchManager info are skipped, not shown disabled.
            if (matchInfo == null)
                continue;

            eCHAPTER eChapterType   = Singleton<MatchManager>.Instance.GetChapterType( matchInfo, ContentType );
            eNORMALMATCH eNorType   = Singleton<MatchManager>.Instance.GetNorMatchType(matchInfo);
            GameObject go           = CreateMatchItemObject(i, m_ParentGroupGrid, ContentType, chpterInfo, match, eChapterType, eNorType, match_count, matchInfo.MatchStatus);
        }
        
        // Asks UIGrid to lay out the new children.
        m_ParentGroupGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    private void ShowSpecialInfo(Chapter ChapterData)
    {
        // Expects the chapter to be an SChapter. The header child named after its chapter_type
        // enum is the only one left active, and its label shows the localized explanation.
        SChapter chapterInfo            = ChapterData as SChapter;
        Transform specialMatchInfo      = m_ParentGroupSpecial.Find("SpecialMatchInfo");
        foreach (Transform tr in specialMatchInfo)
        {
            tr.gameObject.SetActive(false);
        }
        Transform SpecialType           = specialMatchInfo.Find(string.Format("{0}", chapterInfo.chapter_type.ToString()));
        SpecialType.gameObject.SetActive(true);
        SpecialType.Find("LabelDesc").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText(chapterInfo.chapter_explanation);
    }

    protected override void ExcuteContentNothing()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    public void AppBackButtonClick()
    {
        MainBackBtnClick();
    }

}
