/*
 * Drives one entry of the match list. InitMatchListItem records the chapter and match and fills
 * the name, stamina cost and ace card image. For FREE chapters it lights one star per completed
 * mission, and it shows the child groups named after the chapter and match types. ItemClick checks
 * stamina and records the starting chapter in MatchManager. It then hands the item to a GameList
 * or, for FREE chapters, opens the mission popup. FixedUpdate blinks between the stars and a
 * reward marker while a reward is waiting.
 */
using UnityEngine;

public class MenuMatchListItem : MonoBehaviour
{
	/// <summary>
	/// Seconds in one blink cycle: the first half shows the reward marker and the second half shows
	/// the stars.
	/// </summary>
	public const float c_fOnOffTime = 1f;
	Transform m_transform;
	public Transform m_ParentStatus;
	public Transform m_ParentNormal;
	Transform m_ParentStar;
	Transform m_ParentValidReward;
	
	UILabel m_LabelName;
	UILabel m_LabelST;
	UITexture m_TexChar;
	
	public eCONTENT m_ContentTypeInfo { get; set; }
	public eCHAPTER m_ChapterTypeInfo { get; set; }
	public eNORMALMATCH m_MatchTypeInfo { get; set; }
	public Chapter m_ChapterInfo { get; set; }
	public Match m_MatchInfo { get; set; }
	public int m_Status { get; set; }
	
	void Awake()
	{
		m_transform = transform;
		
		// Both lookups need GroupStatus/FREE to hold StarGroup and ValidReward; otherwise Find
		// returns null and later calls throw.
		m_ParentStar = m_transform.Find("GroupStatus").Find("FREE").Find("StarGroup");
		m_ParentValidReward = m_transform.Find("GroupStatus").Find("FREE").Find("ValidReward");
		m_fLocalTime = 0;
	}
	
	public void InitMatchListItem(eCONTENT gameType, Chapter chapter, Match match, eCHAPTER ChapterType, eNORMALMATCH MatchType, int nStatus)
	{
		m_fLocalTime = 0;
		// A null match leaves every earlier field in place apart from the reset timer.
		if (match == null)
			return;
		
		m_ContentTypeInfo = gameType;
		m_ChapterInfo = chapter;
		m_MatchInfo = match;
		m_ChapterTypeInfo = ChapterType;
		m_MatchTypeInfo = MatchType;
		m_Status = nStatus;
		
		m_LabelName = m_transform.Find("LabelName").GetComponent<UILabel>();
		m_LabelName.text = SingletonBehaviour<DBManager>.Instance.GetText(m_MatchInfo.match_na_id_Symbol);
		
		m_LabelST = m_transform.Find("LabelST").GetComponent<UILabel>();
		m_LabelST.text = m_MatchInfo.match_req_st.ToString();
		
		m_TexChar = m_transform.Find("CharImage").GetComponent<UITexture>();
		m_TexChar.enabled = false;
		Character ace = SingletonBehaviour<DBManager>.Instance.GetCharacter(m_MatchInfo.match_player_ace);
		string bundleName = Singleton<ResourceManager>.Instance.GetCardImageCOName(ace);
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(m_TexChar.gameObject, bundleName,
		                                                                            typeof(UITexture), false);
		if (ChapterType == eCHAPTER.FREE)
		{
			// RefreshStars
			int CompleteCount = 0;
			BasicMatch info = Singleton<MatchManager>.Instance.GetMatchInfo(m_MatchInfo.match_id);
			if (info != null)
			{
				for (int i = 0; i < info.sMission.MissionStatus.Length; ++i)
				{
					// Counts statuses at or above COMPLETE; missing match progress leaves the
					// count at zero and every star off.
					if (info.sMission.MissionStatus[i] >= eACHIEVEMENT.COMPLETE)
						CompleteCount++;
				}
			}
			// Loop index 1 to 3 maps to Star0 to Star2, so a count of 2 shows Star0 and Star1 and
			// hides Star2.
			for (int i = 1; i <= 3; ++i)
			{
				if (i <= CompleteCount && CompleteCount > 0)
					m_ParentStar.Find(string.Format("Star{0}", i - 1)).gameObject.SetActive(true);
				else
					m_ParentStar.Find(string.Format("Star{0}", i - 1)).gameObject.SetActive(false);
			}
		}
		// Set Star
		m_ParentStar.gameObject.SetActive(true);
		m_ParentValidReward.gameObject.SetActive(false);

		SetShowGroupByChapterType();
		SetShowGroupByMatchType();
	}
	
	/// <summary>
	/// Hides every child of m_ParentStatus and shows the one named after the chapter type. A
	/// SPECIAL chapter also shows its child named after chapter_type, so m_ChapterInfo must then be
	/// an SChapter.
	/// </summary>
	void SetShowGroupByChapterType()
	{
		// Unable All Child
		foreach (Transform trm in m_ParentStatus)
		{
			trm.gameObject.SetActive(false);
		}
		
		Transform Parent = m_ParentStatus.Find(string.Format(m_ChapterTypeInfo.ToString()));
		Parent.gameObject.SetActive(true);
		
		if (m_ChapterTypeInfo == eCHAPTER.SPECIAL)
		{
			SChapter info = m_ChapterInfo as SChapter;
			
			// Unable All Child
			foreach (Transform trm in Parent)
			{
				trm.gameObject.SetActive(false);
			}
			
			Transform Child = Parent.Find(string.Format(info.chapter_type.ToString()));
			Child.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Uses the same scheme for m_ParentNormal, keyed by match type; a COMPLETE match also shows
	/// its result.
	/// </summary>
	void SetShowGroupByMatchType()
	{
		// Unable All Child
		foreach (Transform trm in m_ParentNormal)
		{
			trm.gameObject.SetActive(false);
		}
		
		Transform Parent = m_ParentNormal.Find(string.Format(m_MatchTypeInfo.ToString()));
		Parent.gameObject.SetActive(true);
		
		if (m_MatchTypeInfo == eNORMALMATCH.COMPLETE)
		{
			SetShowChildByMatchResult(Parent);
		}
	}
	
	void SetShowChildByMatchResult(Transform Parent)
	{
		Transform trmWin = Parent.Find("WIN");
		Transform trmDraw = Parent.Find("DRAW");
		Transform trmLoss = Parent.Find("LOSE");
		
		trmWin.gameObject.SetActive(false);
		trmDraw.gameObject.SetActive(false);
		trmLoss.gameObject.SetActive(false);
		
		// An m_Status of 4, 5 or 6 shows WIN, DRAW or LOSE; any other value leaves all three
		// hidden.
		if (m_Status == eACHIEVEMENT.WIN)
			trmWin.gameObject.SetActive(true);
		else if (m_Status == eACHIEVEMENT.DRAW)
			trmDraw.gameObject.SetActive(true);
		else if (m_Status == eACHIEVEMENT.LOSE)
			trmLoss.gameObject.SetActive(true);
	}
	
	void ItemClick()
	{
		// NORMALMATCH로 게임실행 못 함, 체크
		if (m_MatchTypeInfo == eNORMALMATCH.DISABLE)
			return;

		// 노말 + 이전해설을 누를시 건너뛰기/넘어가기 처리
		if (m_ChapterTypeInfo == eCHAPTER.NORMAL && m_MatchTypeInfo == eNORMALMATCH.COMPLETE)
			return;

		// FREE chapters skip the check here; CMissionListPopup.ContinueBtnClick checks stamina
		// before the match starts.
		if (m_ChapterTypeInfo != eCHAPTER.FREE)
		{
			// ST체크
			if (m_MatchInfo.match_req_st > SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Stamina)
			{				
				// With match_req_st 5 and Stamina 4, the notice opens and nothing is recorded in
				// MatchManager.
				MsgBoxManager.Instance.MsgBoxNotice.Open(MsgBoxShopST,
				                                         "ui_n_error_shortage_st_title",
				                                         "ui_n_error_req_st");
				return;
			}
		}

		if (m_ChapterTypeInfo == eCHAPTER.NORMAL)
		{
			Singleton<MatchManager>.Instance.m_PlayStartChapterType = eCHAPTER.NORMAL;
			Singleton<MatchManager>.Instance.m_PlayStartContent = eCONTENT.NORMAL;
			Singleton<MatchManager>.Instance.m_PlayStartChapterId = m_ChapterInfo.Key;
			// The game list is found by the content type's name, whereas SPECIAL below always uses
			// the SPECIAL list.
			MenuMain.instance.gameList.transform.Find(string.Format(m_ContentTypeInfo.ToString()))
				.GetComponent<GameList>().ItemClick(this);
		}
		else if (m_ChapterTypeInfo == eCHAPTER.SPECIAL)
		{
			Singleton<MatchManager>.Instance.m_PlayStartChapterType = eCHAPTER.SPECIAL;
			Singleton<MatchManager>.Instance.m_PlayStartContent = eCONTENT.SPECIAL;
			Singleton<MatchManager>.Instance.m_PlayStartChapterId = m_ChapterInfo.Key;

			MenuMain.instance.gameList.transform.Find(string.Format(eCONTENT.SPECIAL.ToString()))
				.GetComponent<GameList>().ItemClick(this);
		}
		else
		{
			Singleton<MatchManager>.Instance.m_PlayStartChapterType = eCHAPTER.FREE;
			// FREE records NORMAL content, the same list CMissionListPopup uses on Continue.
			Singleton<MatchManager>.Instance.m_PlayStartContent = eCONTENT.NORMAL;
			Singleton<MatchManager>.Instance.m_PlayStartChapterId = m_ChapterInfo.Key;

			ShowMissionListUI();
		}

		// The else-if chain advances at most one tutorial step per click, and it runs for every
		// chapter type that passed the checks above.
		if (TutorialManager.CreateInstance
			&& SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_MATCH6))
		{			
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		}
		else if (TutorialManager.CreateInstance && SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_MATCH_3_5))
		{
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		}
		else if (TutorialManager.CreateInstance && SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_MATCH_4_2))
		{
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		}		
		else if (TutorialManager.CreateInstance && SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_MISSION8))
		{
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		}	
	}
	
	void ShowMissionListUI()
	{
		// Make Active, Position flat
		MenuMain.instance.MissionListPopup.SetActive(true);
		// Enabling and resetting the tween replays the popup's entry movement from its start.
		TweenPosition tw = MenuMain.instance.MissionListPopup.GetComponent<TweenPosition>();
		tw.enabled = true;
		tw.Reset();
		
		CMissionListPopup MissionListPopup = MenuMain.instance.MissionListPopup.GetComponent<CMissionListPopup>();
		// Passing this item makes it the target of the popup's Continue button.
		MissionListPopup.SetMissionListPopup(m_MatchInfo.match_id, this);
	}
	
	float m_fLocalTime;
	void FixedUpdate()
	{
		// Stars are the default on each step; the branch below overrides them only while a reward
		// is waiting.
		m_ParentStar.gameObject.SetActive(true);
		m_ParentValidReward.gameObject.SetActive(false);
		
		if (IsValidReceiveReward())
		{
			m_fLocalTime += Time.fixedDeltaTime;
			// On a 1 s cycle the marker shows at 0.3 and the stars at 0.7; on reaching 1.0 the
			// timer returns to 0 with the stars left on.
			if (m_fLocalTime >= c_fOnOffTime)
			{
				m_fLocalTime = 0; 
			}
			else if (m_fLocalTime >= c_fOnOffTime / 2)
			{
				m_ParentStar.gameObject.SetActive(true);
				m_ParentValidReward.gameObject.SetActive(false);
			}
			else
			{
				m_ParentStar.gameObject.SetActive(false);
				m_ParentValidReward.gameObject.SetActive(true);
			}
		}
	}
	
	bool IsValidReceiveReward()
	{
		BasicMatch info = Singleton<MatchManager>.Instance.GetMatchInfo(m_MatchInfo.match_id);
		if (info == null)
			return false;
		
		foreach (byte val in info.sMission.MissionStatus)
		{
			// Only an exact COMPLETE counts, so a BONUS_RECEIVE status does not make the entry
			// blink.
			if (val == eACHIEVEMENT.COMPLETE)
				return true;
		}
		
		return false;
	}
	
	void MsgBoxShopST()
	{
		MsgBoxManager.Instance.MsgBoxYN_Shop.OpenBuyOther(eShopCategory.ST);
	}
}
