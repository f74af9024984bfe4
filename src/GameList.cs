/*
 * Drives a menu list that drills down from chapters to a chapter's matches, then to friend
 * selection, then to the battle team-formation view, and a derived class does the same for
 * all-star rooms. Which stage is shown depends only on which of ChapterInfo, MatchInfo, FriendInfo
 * (and RoomInfo in the derived class) are null. CreateItemList slides the current items out with
 * ClearItemList, and the last item's tween-finish callback builds the next stage. The back button
 * clears the deepest non-null field and rebuilds. GameListALLSTAR.Awake records the panel's
 * starting position and clip range, and each list builder restores them.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class GameList : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// c_fStartPosX is how far to the right each item starts before sliding left to x offset 0.
	/// c_fGameItemSizeY is the vertical step between rows. c_fMoveDelay is the stagger between
	/// consecutive rows.
	/// </summary>
	protected const float c_fStartPosX = 660.0f,
		c_fGameItemSizeY = 100.0f,
		c_fFriendItemSizeY = 110.0f,
		c_fMoveDefaultDelay = 0.1f,
		c_fMoveDelay = 0.05f;
	protected Transform m_transform;
	public GameObject PanelObject;
	public GameObject GameListInfoObject;
	protected Chapter ChapterInfo;
	protected Match MatchInfo;
	protected FriendInfo FriendInfo;
	protected eCHAPTER ChapterType;
	protected eNORMALMATCH MatchType;
	protected bool NewChapter;
	public bool BackBtnClick = false;
	/// <summary>
	/// Holds every item instantiated for the current stage. DeleteItemList destroys them, so this
	/// list is their only owner.
	/// </summary>
	protected List<GameObject> m_ItemList = new List<GameObject>();
	/// <summary>
	/// Origin scroll position and clip range are captured once and written back after each rebuild,
	/// so a new list starts at the top.
	/// </summary>
	protected Vector3 m_PanelOriginPos;
	protected Vector4 m_PanelOriginClipRange;
	/// <summary>
	/// Selects which DB chapter set, chapter-type rules and item visuals are used; the all-star
	/// subclass overrides it.
	/// </summary>
	protected virtual eCONTENT ContentType
	{
		get { return eCONTENT.NORMAL; }
	}

	/// <summary>
	/// Unity's Destroy takes effect at the end of the frame, but the list is cleared at once, so
	/// later code never sees the old items.
	/// </summary>
	public virtual void DeleteItemList()
	{
		for (int i = 0; i < m_ItemList.Count; ++i)
		{
			Destroy(m_ItemList[i]);
		}
		m_ItemList.Clear();
	}

	public virtual void InitGameList()
	{
		ChapterInfo = null;
		MatchInfo = null;
		FriendInfo = null;
	}

	/// <summary>
	/// Only ChapterInfo is set here, so MatchInfo and FriendInfo, as left by earlier calls, still
	/// take part in choosing the stage in CreateItemList.
	/// </summary>
	public virtual void SetGameList(Chapter ChapterData, eCHAPTER eChapterType, bool bNewChapter = false)
	{
		ChapterInfo = ChapterData;
		ChapterType = eChapterType;
		NewChapter = bNewChapter;
		
		DeleteItemList();
		SetGameListInfo();
		CreateItemList();
	}

	/// <summary>
	/// Picks the stage from the most specific non-null field. With a friend chosen it goes straight
	/// to the battle view without waiting for a tween. Otherwise it slides items out and lets the
	/// finish callback insert chapters, insert matches, or open the friend list.
	/// </summary>
	public virtual void CreateItemList()
	{
		if (FriendInfo != null)
		{
			// ShowFriendList(false) reactivates this object and closes the friend panel, then
			// ShowBattleMatch deactivates it again while opening the team formation.
			ShowFriendList(false);
			ShowBattleMatch(null);
		}
		else if (ChapterInfo == null)
		{
			ClearItemList(ListInsertChapterItem, c_fGameItemSizeY);
		}
		else if (MatchInfo == null)
		{
			ClearItemList(ListInsertMatchItem, c_fGameItemSizeY);
		}
		else
		{
			ClearItemList((Tween) => { ShowFriendList(true); }, c_fGameItemSizeY);
		}
	}

	/// <summary>
	/// A match item carries both its chapter and its match, so setting both moves the list to the
	/// friend-selection branch.
	/// </summary>
	public virtual void ItemClick(MenuMatchListItem ListItem)
	{
		ChapterInfo = ListItem.m_ChapterInfo;
		MatchInfo = ListItem.m_MatchInfo;
		CreateItemList();
	}

	/// <summary>
	/// Clearing MatchInfo and recomputing ChapterType from the chapter sends CreateItemList to the
	/// match-list branch for this chapter.
	/// </summary>
	public virtual void ItemClick(MenuChapterListItem ListItem)
	{
		ChapterInfo = ListItem.m_ChapterInfo;
		MatchInfo = null;
		ChapterType = Singleton<MatchManager>.Instance.GetChapterType(ChapterInfo, ContentType);
		CreateItemList();
	}
	
	public virtual void FriendClick(MenuFriendListItem FriendItem)
	{
		FriendInfo = FriendItem.FriendInfo;

		CreateItemList();

		// The branches are exclusive, so at most one tutorial step is advanced per click, and only
		// when the tutorial is in one of these three steps.
		if (TutorialManager.CreateInstance && SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_MATCH7))
		{
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		}
		else if (TutorialManager.CreateInstance && SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_MATCH_3_6))
		{
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		}
		else if (TutorialManager.CreateInstance && SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_MATCH_4_3))
		{
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		}
	}

	/// <summary>
	/// The base returns null, so chapter items get no end time unless a subclass supplies one for
	/// the chapter ID.
	/// </summary>
	protected virtual System.Nullable<DateTime> GetEndTime(int chpaterID)
	{
		return null;
	}

	protected virtual void SetGameListInfo()
	{
		GameListInfoObject.GetComponent<GameListInfo>().SetGameListInfo(ContentType);
		TweenPosition tween = GameListInfoObject.GetComponent<TweenPosition>();
		tween.Play(true);
		tween.Reset();
	}

	/// <summary>
	/// Each branch undoes one drill-down level. Friend goes to the match and friend-list stage,
	/// match goes to the match list, and chapter goes to the chapter list. With nothing selected,
	/// the whole content is closed.
	/// </summary>
	public virtual void MainBackBtnClick()
	{
		BackBtnClick = true;

		// FriendInfo is cleared before CreateItemList so the rebuild lands in the friend-list
		// branch, because ChapterInfo and MatchInfo are still set.
		if (FriendInfo != null)
		{
			DeleteItemList();
			this.gameObject.SetActive(true);
			FriendInfo = null;
			MainBattleTeamFormationViewExt.setCloseSafe(MenuMain.instance.teamformationView);

			CreateItemList();

			MenuMain.instance.SetShowParentBackGround(true);
			MenuMain.instance.subContentsMenuBg.SetActive(true);
		}
		else if (MatchInfo != null)
		{
			DeleteItemList();
			// ShowFriendList(false) closes the friend panel and reactivates this object before
			// MatchInfo is cleared and the match list is rebuilt.
			ShowFriendList(false);
			MatchInfo = null;
			CreateItemList();
		}
		else if (ChapterInfo != null)
		{
			ChapterInfo = null;
			CreateItemList();
		}
		else
		{
			// With a null callback, ClearItemList only starts the slide-out tweens. The items are
			// then destroyed right after, and the main menu is restored.
			ClearItemList(null, c_fGameItemSizeY); // 리스트 클리어
			TweenPosition pos = GameListInfoObject.GetComponent<TweenPosition>();
			pos.Play(false);
			DeleteItemList();
			this.gameObject.SetActive(false);
			MenuMain.instance.eGameContent = eCONTENT.NOTHING;
			MenuMain.instance.subContentsMenuBg.GetComponent<SubContentsMenuBackground>().setClose();
			MenuMain.instance.eventBanner.GetComponent<EventBanner>().setClose();
			MenuMain.instance.gameContents.GetComponent<MenuContents>().init();
			MenuMain.instance.background.GetComponent<MainBackground>().isLock = false;
			MenuMain.instance.leftMenus.GetComponent<MainMenus>().setUp();
			ExcuteContentNothing();
			// Unregisters this list from back-button handling once the content is closed.
			AppBackButtonManager.Instance.RemoveObject(this);
		}
	}

	/// <summary>
	/// Used as the slide-out finish callback; the Tween argument is not read. It rebuilds the
	/// chapter list in descending chapter-ID order.
	/// </summary>
	protected virtual void ListInsertChapterItem(UITweener Tween)
	{
		AppBackButtonManager.Instance.Waiting = false;
		DeleteItemList();
		float fPanelSizeY = PanelObject.GetComponent<UIPanel>().clipRange.w;
		// Number of rows that fit in the clip height plus one partial row, for example w = 450
		// gives 450 / 100 = 4, plus 1, so 5. Rows past this count share the same maximum delay.
		int nMaxItemCountClippingRect = (int) (fPanelSizeY / c_fGameItemSizeY) + 1;
		
		List<int> sortedKeyList = DBManager.Instance.GetChapterDic(ContentType).Keys.ToList();
		sortedKeyList.Sort(DescendingChapter);

		int nIdx = 0;
		foreach (var key in sortedKeyList)
		{
			Chapter GameChapter = SingletonBehaviour<DBManager>.Instance.GetGameChapter(key, ContentType);

			// The tutorial event chapter and the two last-chapter IDs from the DB are never
			// listed.
			if (GameChapter.chapter_id == TutorialManager.st_nEventChapterId)
				continue;

			if (GameChapter.chapter_id == SingletonBehaviour<DBManager>.Instance.LastChapterId ||
				GameChapter.chapter_id == SingletonBehaviour<DBManager>.Instance.LastHChapterId)
				continue;

			// A match without local data leaves its status entry at 0. The chapter is listed only
			// if at least one of its matches has local data.
			bool SearchChapter = false;
			int[] matchStatus = GameChapter.matchs;
			int[] status = new int[matchStatus.Length];
			for (int idx = 0; idx < matchStatus.Length; ++idx)
			{
				BasicMatch match = Singleton<MatchManager>.Instance.GetMatchInfo(matchStatus[idx]);
				if (match != null)
				{
					status[idx] = match.MatchStatus;
					SearchChapter = true;
				}

			}

			eCHAPTER chapterStatus = Singleton<MatchManager>.Instance.GetChapterType(status, ContentType);

			if (SearchChapter)
			{
				GameObject BtnObject = CreateChapterItemObject(nIdx, PanelObject.transform.Find("Grid"), ContentType, chapterStatus, GameChapter, nMaxItemCountClippingRect, GetEndTime(key));
				m_ItemList.Add(BtnObject);
				// nIdx counts only listed chapters, so rows stay contiguous even when chapters are
				// skipped.
				++nIdx;
			}
		}

		//ScrollView 원래 있었던 곳으로
		PanelObject.transform.localPosition = m_PanelOriginPos;
		PanelObject.GetComponent<UIPanel>().clipRange = m_PanelOriginClipRange;

		//마지막에 했던 경기
		if (Singleton<MatchManager>.Instance.PlayChapterId != 0)
		{
			UpdatePanelLastPlayPosition();
		}
	}

	/// <summary>
	/// Slides every current item out to the right and hands DelegateEndMove to the last item's
	/// tween, so the next stage is built after the last one leaves.
	/// </summary>
	protected void ClearItemList(UITweener.OnFinished DelegateEndMove, float DelelteItemSizeY = c_fGameItemSizeY)
	{
		Bounds panelBounds = PanelObject.GetComponent<UIDraggablePanel>().bounds;
		// fRatio is the clip center's y distance relative to the panel bounds;
		// UIUtil.GetDragPanelIndex turns it into the count of rows scrolled above the view.
		float fRatio = Mathf.Abs(PanelObject.GetComponent<UIPanel>().clipRange.y) / Mathf.Abs(panelBounds.min.y + panelBounds.max.y);
		float fPanelSizeY = PanelObject.GetComponent<UIPanel>().clipRange.w;
		int nMaxItemCountClippingRect = (int) (fPanelSizeY / DelelteItemSizeY) + 1;
		int nUpItemCount = UIUtil.GetDragPanelIndex(panelBounds, fRatio, DelelteItemSizeY);
		nUpItemCount = Math.Max(0, nUpItemCount);
		// nTargetIdx is the last visible row. For example, 10 items, 2 rows scrolled up and 5
		// visible rows give min(10, 7) = 7.
		int nTargetIdx = Mathf.Min(m_ItemList.Count, nUpItemCount + nMaxItemCountClippingRect);

		for (int i = 0; i < m_ItemList.Count; ++i)
		{
			GameObject BtnObject = m_ItemList[i];
			TweenPosition tween = BtnObject.GetComponent<TweenPosition>();

			// Continuing that example, rows 0 to 2 get delay 0, rows 3 to 7 get (i - 2) * 0.05, so
			// 0.05 to 0.25, and rows 8 and 9 get 5 * 0.05 = 0.25. Visible rows leave top to
			// bottom, and hidden rows leave together.
			if (i <= nUpItemCount)
			{
				tween.delay = 0;
			}
			else if (i > nTargetIdx)
			{
				tween.delay = (nMaxItemCountClippingRect * c_fMoveDelay);
			}
			else
			{
				tween.delay = ((i - nUpItemCount) * c_fMoveDelay);
			}

			tween.Play(false);
			tween.Reset(); // 트윈 reset
			if (i == m_ItemList.Count - 1)
			{
				tween.onFinished = DelegateEndMove;
			}
		}
		// MatchInfo가 null이 아닌데 챕터의 경기 항목이 모두 지워질 때도 DelegateEndMove를 호출해줘야 한다.
		if (m_ItemList.Count == 0 && DelegateEndMove != null)
		{
			DelegateEndMove(null);
		}
	}

	/// <summary>
	/// Rebuilds the match rows for ChapterInfo, which must be non-null. Matches missing from the
	/// DB, the tutorial event match, and matches without local data are skipped.
	/// </summary>
	protected void ListInsertMatchItem(UITweener Tween)
	{
		AppBackButtonManager.Instance.Waiting = false;
		DeleteItemList();
		float fPanelSizeY = PanelObject.GetComponent<UIPanel>().clipRange.w;
		int nMaxItemCountClippingRect = (int) (fPanelSizeY / c_fGameItemSizeY) + 1;


		Chapter ChapterData = ChapterInfo;
		int[] matchs = ChapterData.matchs;
		for (int i = 0; i < matchs.Length; ++i)
		{
			Match match = SingletonBehaviour<DBManager>.Instance.GetGameMatch(matchs[i]);
			if (match == null)
				continue;

			if (match.match_id == TutorialManager.st_nEventMatchId)
				continue;
			
			BasicMatch matchLocalData = Singleton<MatchManager>.Instance.GetMatchInfo(match.match_id);
			if (matchLocalData == null)
			{
				continue;
			}
			eCHAPTER chapterType = Singleton<MatchManager>.Instance.GetChapterType(matchLocalData, ContentType);
			eNORMALMATCH MatchType = Singleton<MatchManager>.Instance.GetNorMatchType(matchLocalData);
			// Row position and name use the array index i rather than a count of shown rows, so a
			// skipped match leaves its row position empty.
			GameObject BtnObject = CreateMatchItemObject(i, PanelObject.transform.Find("Grid"), ContentType, ChapterData, match, chapterType, MatchType, nMaxItemCountClippingRect, matchLocalData.MatchStatus);

			m_ItemList.Add(BtnObject);

		}
		//ScrollView 원래 있었던 곳으로
		PanelObject.transform.localPosition = m_PanelOriginPos;
		PanelObject.GetComponent<UIPanel>().clipRange = m_PanelOriginClipRange;
		
	}

	/// <summary>
	/// Passes the whole selection to the team-formation view and hides the list.
	/// </summary>
	protected virtual void ShowBattleMatch(UITweener Tween)
	{
		MainBattleTeamFormationViewExt.SetViewSafe(
			MenuMain.instance.teamformationView, ContentType, ChapterType, ChapterInfo, MatchInfo, FriendInfo);

		this.gameObject.SetActive(false);
	}
	/// <summary>
	/// true hides the info panel, the top user info and this object, closes the banner and opens
	/// the friend panel once the friend list reply arrives. false reverses each of those and closes
	/// the friend panel at once.
	/// </summary>
	protected void ShowFriendList(bool flag)
	{
		AppBackButtonManager.Instance.Waiting = false;
		DeleteItemList();
		GameListInfoObject.GetComponent<TweenPosition>().Play(!flag);
		EventBanner Banner = MenuMain.instance.eventBanner.GetComponent<EventBanner>();
		if (flag)
		{
			Banner.setClose();
			Singleton<FriendListManager>.Instance.ReqFriendList(true, () =>
			{
				FriendListPanelExt.OpenSafe(
					MenuMain.instance.FriendListPanel, true,
					FriendListPanel.FriendListState.SELECTION, FriendListPanel.FriendListSubState.NONE);
			});
		}
		else
		{
			Banner.setOpen();
			FriendListPanelExt.OpenSafe(
				MenuMain.instance.FriendListPanel, false,
				FriendListPanel.FriendListState.SELECTION, FriendListPanel.FriendListSubState.NONE);
		}

		MenuMain.instance.MainTopUserInfo.GetComponent<TweenPosition>().Play(!flag);
		this.gameObject.SetActive(!flag);
	}

	/// <summary>
	/// Each item starts c_fStartPosX to the right of its row and slides left to x offset 0. For
	/// example, idx 3 goes from (660, -300) to (0, -300) with delay 3 * 0.05 = 0.15, and rows past
	/// the visible count all use the maximum delay.
	/// </summary>
	protected GameObject CreateChapterItemObject(int idx, Transform parent, eCONTENT ContentType, eCHAPTER ChapterType, Chapter chapter, int nMaxItemCountClippingRect, System.Nullable<DateTime> endTime = null)
	{
		GameObject magicObject = Instantiate(MenuMain.instance.GameChapterListItem) as GameObject;
		magicObject.transform.parent = parent;
		magicObject.name = "ChapterItem_" + idx;
		Vector3 pos = Vector3.right * c_fStartPosX + Vector3.down * (float)idx * c_fGameItemSizeY;
		magicObject.transform.localScale = Vector3.one;

		MenuChapterListItem ChapterListItem = magicObject.GetComponent<MenuChapterListItem>();
		ChapterListItem.InitChapterListItem(ContentType, ChapterType, chapter, endTime);

		TweenPosition tween = magicObject.GetComponent<TweenPosition>();

		if (idx < nMaxItemCountClippingRect)
			tween.delay = idx * c_fMoveDelay;
		else
			tween.delay = nMaxItemCountClippingRect * c_fMoveDelay;
		tween.from = pos;
		tween.to = pos + Vector3.left * c_fStartPosX;
		tween.enabled = true;

		return magicObject;
	}

	/// <summary>
	/// Same layout as CreateChapterItemObject, but the item is placed directly at its final
	/// position and its tween is not enabled, so it appears without sliding in.
	/// </summary>
	protected GameObject CreateNewChapterItemObject(int idx, Transform Parent,eCONTENT ContentType, eCHAPTER ChapterType, Chapter chapter, System.Nullable<DateTime> endTime = null)
	{
		GameObject magicObject = Instantiate(MenuMain.instance.GameChapterListItem) as GameObject;
		magicObject.transform.parent = Parent;
		magicObject.name = "ChapterItem_" + idx;
		Vector3 pos = Vector3.right * c_fStartPosX + Vector3.down * (float)idx * c_fGameItemSizeY;
		magicObject.transform.localScale = Vector3.one;

		MenuChapterListItem ChapterListItem = magicObject.GetComponent<MenuChapterListItem>();
		ChapterListItem.InitChapterListItem(ContentType, ChapterType, chapter, endTime);

		TweenPosition tween = magicObject.GetComponent<TweenPosition>();

		tween.from = pos;
		tween.to = pos + Vector3.left * c_fStartPosX;
		magicObject.transform.localPosition = tween.to;

		return magicObject;
	}

	public GameObject CreateMatchItemObject(int idx, Transform parent, eCONTENT ContentType, Chapter chapter, Match match, eCHAPTER ChapterType, eNORMALMATCH MatchType, int nMaxItemCountClippingRect, int nStatus)
	{
		GameObject magicObject = Instantiate(MenuMain.instance.GameMatchListItem) as GameObject;
		magicObject.transform.parent = parent;
		magicObject.name = "MatchItem_" + idx;
		Vector3 pos = Vector3.right * c_fStartPosX + Vector3.down * (float)idx * c_fGameItemSizeY;
		magicObject.transform.localScale = Vector3.one;

		MenuMatchListItem matchListItem = magicObject.GetComponent<MenuMatchListItem>();
		matchListItem.InitMatchListItem(ContentType, chapter, match, ChapterType, MatchType, nStatus);

		TweenPosition tween = magicObject.GetComponent<TweenPosition>();

		if (idx < nMaxItemCountClippingRect)
			tween.delay = idx * c_fMoveDelay;
		else
			tween.delay = nMaxItemCountClippingRect * c_fMoveDelay;
		tween.from = pos;
		tween.to = pos + Vector3.left * c_fStartPosX;
		tween.enabled = true;
		return magicObject;
	}

	/// <summary>
	/// Returns -1 when a is larger and 1 otherwise, so higher chapter IDs sort first.
	/// </summary>
	protected int DescendingChapter(int a, int b)
	{
		return a > b ? -1 : 1;
	}

	public int GetChapterId()
	{
		// ChapterInfo must be set, or this throws a NullReferenceException.
		return ChapterInfo.Key;
	}

	/// <summary>
	/// Hook run when the content is closed; the base does nothing.
	/// </summary>
	protected virtual void ExcuteContentNothing()
	{
	}

	/// <summary>
	/// Finds the row whose chapter matches the last played chapter and scrolls so that row is at
	/// the top, limited so the last page still fills the view. Every item must carry a
	/// MenuChapterListItem.
	/// </summary>
	private void UpdatePanelLastPlayPosition()
	{
		int LoadChapterId = Singleton<MatchManager>.Instance.GetLoadLastPlayChapterId();
		int MatchIndex = 0;
		for (int i = 0; i < m_ItemList.Count; ++i)
		{
			MenuChapterListItem ChapterItem = m_ItemList[i].GetComponent<MenuChapterListItem>();
			if (ChapterItem.m_ChapterInfo.chapter_id == LoadChapterId)
				MatchIndex = i;
		}

		float CellHeight = PanelObject.transform.Find("Grid").GetComponent<UIGrid>().cellHeight;
		float PanelHeight = m_PanelOriginClipRange.w;
		int ItemCount = (int)(PanelHeight / CellHeight);
		// For example, cell height 100, clip height 450 and 10 rows give 4 rows per page, so index
		// 8 is clamped to 10 - 4 = 6.
		int ScrollCount = Mathf.Clamp(MatchIndex, 0, Mathf.Max(0, m_ItemList.Count - ItemCount));
		float PanelPositionY = ScrollCount * CellHeight + m_PanelOriginPos.y;

		// The panel moves up by ScrollCount * CellHeight, 600 in the example, and the clip center
		// moves down by the same amount, -600. That keeps the clip window fixed on screen while
		// revealing lower rows.
		float RangeY = -PanelPositionY + m_PanelOriginPos.y;
		Debug.Log(PanelPositionY);
		Debug.Log(RangeY);
		PanelObject.transform.localPosition = new Vector3(
			PanelObject.transform.localPosition.x, 
			PanelPositionY,
			PanelObject.transform.localPosition.z);

		Vector4 ClipRange = new Vector4(
			m_PanelOriginClipRange.x, 
			RangeY, 
			m_PanelOriginClipRange.z,
			m_PanelOriginClipRange.w);
		PanelObject.GetComponent<UIPanel>().clipRange = ClipRange;
	}
}

/// <summary>
/// All-star variant with two stages, a room list and then the battle view. RoomInfo marks a chosen
/// room, and MatchInfo is filled from the server's enter-room reply.
/// </summary>
public class GameListALLSTAR : GameList
{
	private TeamFormation TeamInfo;

	private void Awake()
	{
		m_transform = transform;
		m_PanelOriginPos = PanelObject.transform.localPosition;
		m_PanelOriginClipRange = PanelObject.GetComponent<UIPanel>().clipRange;
	}

	protected override eCONTENT ContentType
	{
		get { return eCONTENT.ALLSTAR; }
	}

	public BasicAllStarRoomInfo RoomInfo { get; private set; }

	/// <summary>
	/// The arguments are ignored; every call starts at the room list and registers for back-button
	/// handling.
	/// </summary>
	public override void SetGameList(Chapter ChapterData, eCHAPTER eChapterType, bool bNewChapter = false)
	{
		RoomInfo = null;
		MatchInfo = null;
		FriendInfo = null;

		DeleteItemList();
		SetGameListInfo();
		CreateItemList();

		AppBackButtonManager.Instance.AddObject(this);
	}

	/// <summary>
	/// A match from an entered room goes to battle, a chosen room opens the room panel, and
	/// otherwise the room list is rebuilt. Each stage is reached only after the slide-out finishes.
	/// </summary>
	public override void CreateItemList()
	{
		if (MatchInfo != null)
		{
			ClearItemList(ShowBattleMatch, 100.0f);
		}
		else if (RoomInfo != null)
		{
			ClearItemList(tw => { ShowRoom(true); }, 100.0f);
		}
		else
		{
			ClearItemList(ListInsertRoomItem, 100.0f);
		}
	}

	public void RefreshGameListInfo()
	{
		GameListInfoObject.GetComponent<GameListInfo>().SetGameListInfo(ContentType);
		AppBackButtonManager.Instance.Waiting = false;
	}

	/// <summary>
	/// Same show and hide pattern as ShowFriendList, but for the all-star room panel, which opens
	/// to join RoomInfo.
	/// </summary>
	private void ShowRoom(bool flag)
	{
		AppBackButtonManager.Instance.Waiting = false;
		DeleteItemList();
		GameListInfoObject.GetComponent<TweenPosition>().Play(!flag);
		EventBanner Banner = MenuMain.instance.eventBanner.GetComponent<EventBanner>();
		if (flag)
		{
			Banner.setClose();
			MenuMain.instance.AllStarRoomPanel.OpenForJoinRoomSafe(RoomInfo);
		}
		else
		{
			Banner.setOpen();
			MenuMain.instance.AllStarRoomPanel.Close();
		}

		MenuMain.instance.MainTopUserInfo.GetComponent<TweenPosition>().Play(!flag);
		this.gameObject.SetActive(!flag);
	}

	/// <summary>
	/// The chapter is passed as null, and TeamInfo carries the slot cards parsed from the
	/// enter-room reply.
	/// </summary>
	protected override void ShowBattleMatch(UITweener Tween)
	{
		AppBackButtonManager.Instance.Waiting = false;
		DeleteItemList();

		MainBattleTeamFormationViewExt.SetViewSafe(
			MenuMain.instance.teamformationView, ContentType, ChapterType, null, MatchInfo, FriendInfo, TeamInfo);

		this.gameObject.SetActive(false);
	}

	public GameObject CreateRoomItemObject(int idx, Transform parent, BasicAllStarRoomInfo roomInfo, int nMaxItemCountClippingRect)
	{
		GameObject magicObject = Instantiate(MenuMain.instance.AllStarRoomListItem) as GameObject;
		magicObject.transform.parent = parent;
		magicObject.name = "RoomItem_" + idx;
		Vector3 pos = Vector3.right * c_fStartPosX + Vector3.down * (float)idx * c_fGameItemSizeY;
		magicObject.transform.localScale = Vector3.one;

		MenuAllStarRoomListItem roomListItem = magicObject.GetComponent<MenuAllStarRoomListItem>();
		roomListItem.Init(roomInfo);

		TweenPosition tween = magicObject.GetComponent<TweenPosition>();

		if (idx < nMaxItemCountClippingRect)
			tween.delay = idx * c_fMoveDelay;
		else
			tween.delay = nMaxItemCountClippingRect * c_fMoveDelay;
		tween.from = pos;
		tween.to = pos + Vector3.left * c_fStartPosX;
		tween.enabled = true;
		return magicObject;
	}

	private void ListInsertRoomItem(UITweener Tween)
	{
		AppBackButtonManager.Instance.Waiting = false;
		DeleteItemList();
		float fPanelSizeY = PanelObject.GetComponent<UIPanel>().clipRange.w;
		int nMaxItemCountClippingRect = (int) (fPanelSizeY / c_fGameItemSizeY) + 1;
		int idx = 0;
		// Rooms are listed in the dictionary's enumeration order, with idx counting each created
		// row.
		foreach (BasicAllStarRoomInfo roomInfo in Singleton<MatchManager>.Instance.dicAllStarRoomInfo.Values)
		{
			GameObject BtnObject = CreateRoomItemObject(
				idx++, PanelObject.transform.Find("Grid"), roomInfo, nMaxItemCountClippingRect);
			m_ItemList.Add(BtnObject);
		}

		//ScrollView 원래 있었던 곳으로
		PanelObject.transform.localPosition = m_PanelOriginPos;
		PanelObject.GetComponent<UIPanel>().clipRange = m_PanelOriginClipRange;
	}

	/// <summary>
	/// Only rooms in the NONE_JOIN state open the room panel; joined, finished and cancelled rooms
	/// do nothing on click.
	/// </summary>
	public void ItemClick(MenuAllStarRoomListItem listItem)
	{
		switch (listItem.CurState)
		{
			case MenuAllStarRoomListItem.RoomState.JOIN_COMPLETE:
				break;
			case MenuAllStarRoomListItem.RoomState.WIN:
			case MenuAllStarRoomListItem.RoomState.LOSE:
			case MenuAllStarRoomListItem.RoomState.CANCEL:
				break;
			case MenuAllStarRoomListItem.RoomState.NONE_JOIN:
				RoomInfo = listItem.RoomInfo;
				CreateItemList();
				break;
		}
	}

	public void OnClickMatchBtn()
	{
		// The receiver is registered before sending, so the SC_ENTER_ROOM reply is routed to
		// OnRecv_SC_EnterRoom. The request's flag 1 is matched in the handler.
		if (Singleton<MatchManager>.Instance.MyAllStarRoomInfo.IsExist)
		{ // 이미 내가 생성/참가한 방이 존재한다면 재참가
			SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_ENTER_ROOM, this);
			
			CS_EnterRoom req = new CS_EnterRoom();
			req.room_sid = Singleton<MatchManager>.Instance.MyAllStarRoomInfo.SID;
			req.flag = 1;
			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(req);
		}
		else
		{ // 존재하지 않으면 참가 가능한 보스레이드 선택 창
			// Without the flag manager's powerful-enemy state, the create-room panel is not
			// opened.
			if (Singleton<FlagManager>.Instance.IsAppearPowerfulEnemy == false)
				return;
			AllStarRoomPanelExt.OpenForCreateRoomSafe(MenuMain.instance.AllStarRoomPanel, Singleton<FlagManager>.Instance.PowerfulEnemyMatchID, Singleton<FlagManager>.Instance.RaidLevel, Singleton<FlagManager>.Instance.IsEntryHero);
		}
	}

	/// <summary>
	/// Replies with any other flag return before deregistering, so the receiver stays registered
	/// for a later reply.
	/// </summary>
	private void OnRecv_SC_EnterRoom(SC_EnterRoom msg, int attachedInfoStartOffset)
	{
		if (msg.flag != 1)
			return;

		TeamInfo = new TeamFormation();
		int nSize = CNetConverter.GetSize<BasicAllStarSlotInfo>();
		// Slot records of nSize bytes are read one after another from the receive buffer. For
		// example, with nSize 20 and offset 40 they start at 40, 60, 80 and so on, up to msg.count
		// records.
		for (int i = 0; i < msg.count; ++i)
		{
			BasicAllStarSlotInfo allStarSlotInfo = CNetConverter.ByteArrayToObject<BasicAllStarSlotInfo>(SingletonBehaviour<NetworkManager>.Instance.RecvBuf, attachedInfoStartOffset + i * nSize);
			TeamInfo.SetCardFromBasicAllStarSlotInfo(allStarSlotInfo);
		}

		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_ENTER_ROOM, this);

		ushort raidLevel = msg.raid_level;
		bool isHeroOpen = ((int)msg.hero_open == 1);

		MatchInfo = SingletonBehaviour<DBManager>.Instance.GetGameMatch(msg.match_id);
		RMatch raid = MatchInfo as RMatch;
		// A match that is not a raid leaves MatchInfo null, so the list stays at its current
		// stage.
		if (raid == null)
		{
			MatchInfo = null;
			return;
		}
		raid.SetRaidLv(msg.raid_level);

		// A virtual card built from the raid's hero or supporter at the raid level stands in as
		// the friend. Because MatchInfo is now set, CreateItemList goes to the battle view.
		InvenCard card = new InvenCard(0, isHeroOpen ? raid.match_hero : raid.match_supporter, raidLevel);
		this.FriendInfo = new FriendInfo(card, isHeroOpen ? global::FriendInfo.FriendState.VIRTUAL_HERO : global::FriendInfo.FriendState.VIRTUAL_NORMAL);
		CreateItemList();

		AppBackButtonManager.Instance.Waiting = false;
	}

	public void OnRefreshRoom()
	{
		RoomInfo = null;
		CreateItemList();
		RefreshGameListInfo();
	}

	/// <summary>
	/// Steps back one level: battle to the room or room list, room to the room list plus a fresh
	/// room-list request, or full close at the top level.
	/// </summary>
	public override void MainBackBtnClick()
	{
		if (MatchInfo != null)
		{ // match목록 단계
			this.gameObject.SetActive(true);
			MatchInfo = null;
			FriendInfo = null;
			MainBattleTeamFormationViewExt.setCloseSafe(MenuMain.instance.teamformationView);

			// RoomInfo is not cleared here, so if a room was chosen, the rebuild reopens the room
			// panel.
			CreateItemList();
		}
		else if (RoomInfo != null)
		{ // room 목록으로 
			ShowRoom(false);
			RoomInfo = null;

			SingletonBehaviour<NetworkManager>.Instance.ReqAllStarList();
		}
		else
		{   // 최초 입장
			ClearItemList(null, 100.0f);
			TweenPosition pos = GameListInfoObject.GetComponent<TweenPosition>();
			pos.Play(false);
			DeleteItemList();
			this.gameObject.SetActive(false);
			MenuMain.instance.eGameContent = eCONTENT.NOTHING;
			MenuMain.instance.subContentsMenuBg.GetComponent<SubContentsMenuBackground>().setClose();
			MenuMain.instance.eventBanner.GetComponent<EventBanner>().setClose();
			MenuMain.instance.gameContents.GetComponent<MenuContents>().init();
			MenuMain.instance.background.GetComponent<MainBackground>().isLock = false;
			MenuMain.instance.leftMenus.GetComponent<MainMenus>().setUp();
			ExcuteContentNothing();
		}
	}

	/// <summary>
	/// Closing the all-star content removes it from back-button handling, matching the AddObject in
	/// SetGameList.
	/// </summary>
	protected override void ExcuteContentNothing()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
	}

	/// <summary>
	/// Called through back-button handling, and behaves like the on-screen back button.
	/// </summary>
	public void AppBackButtonClick()
	{
		MainBackBtnClick();
	}
}
