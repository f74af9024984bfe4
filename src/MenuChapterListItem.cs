/*
 * Shows one chapter entry in a match menu list. InitChapterListItem stores the content type,
 * chapter type, chapter and optional end time, then fills in the name and remaining-time labels
 * and shows the status group for the chapter type. FixedUpdate keeps the remaining-time text
 * current while an end time is set. For free chapters a finished mission count blinks between the
 * count and "CLEAR" through a TweenAlpha callback. A click passes the item to the matching
 * GameList and can advance the tutorial.
 */
using UnityEngine;
using System;

public class MenuChapterListItem : MonoBehaviour
{
	/// <summary>
	/// Cached in Awake; InitChapterListItem and later lookups depend on Awake having run first.
	/// </summary>
	private Transform	m_transform;
	private UILabel		m_LabelName;
	private UILabel		m_LabelRemainTime;
	/// <summary>
	/// Keeps the formatted mission count so the blink callback can switch back to it.
	/// </summary>
	private string		m_MissionCntText	= string.Empty;
	private string		m_MissionClearText	= "CLEAR";
	/// <summary>
	/// Picks which text the next ping-pong writes: false writes "CLEAR", true writes the count.
	/// </summary>
	private bool		m_PingPongFlag;
	
	public Transform	m_ParentStatus;
	
	public eCONTENT m_ContentTypeInfo { get; set; }
	public eCHAPTER m_ChapterTypeInfo { get; set; }
	public Chapter m_ChapterInfo { get; set; }
	/// <summary>
	/// Null means no deadline; the remaining-time label then stays hidden and is never updated.
	/// </summary>
	private DateTime? m_EndTime { get; set; }

	void Awake()
	{
		m_transform		= base.transform;
	}
	
	/// <summary>
	/// Refreshes the countdown text on every physics step while an end time exists.
	/// </summary>
	void FixedUpdate()
	{
		UpdateEndTime();
	}
	
	public void InitChapterListItem(eCONTENT eContentType, eCHAPTER ChapterType, Chapter chapter, DateTime? endTime = null)
	{
		m_ContentTypeInfo	= eContentType;
		m_ChapterTypeInfo	= ChapterType;
		m_ChapterInfo		= chapter;
		m_EndTime			= endTime;
		
		m_LabelName = m_transform.Find("LabelName").GetComponent<UILabel>();
		m_LabelName.text = DBManager.Instance.GetText(m_ChapterInfo.chapter_na_id);
		
		m_LabelRemainTime	= m_transform.Find("LabelRemainTime").GetComponent<UILabel>();
		// The label is shown only when an end time was given, but the CSwitchOnOff2 on it is
		// enabled in both cases.
		m_LabelRemainTime.gameObject.SetActive(endTime.HasValue);
		m_LabelRemainTime.GetComponent<CSwitchOnOff2>().enabled = true;
		UpdateEndTime();
		
		SetShowGroupByChapterType();
	}
	
	private void UpdateEndTime()
	{
		if(m_EndTime.HasValue == false)
			return;
		
		m_LabelRemainTime.text = UIUtil.ConvertToRemainTimeForMatch(m_EndTime.Value);
	}
	
	private void SetShowGroupByChapterType()
	{
		// Hides every status group first, so only the one matching this chapter type stays
		// visible.
		foreach(Transform child in m_ParentStatus) { child.gameObject.SetActive(false); }
		
		// The child is found by the enum value's name, for example "FREE", so the hierarchy must
		// have a child with that exact name for each type.
		Transform oChapterInfoObject = m_ParentStatus.Find(string.Format("{0}", m_ChapterTypeInfo));
		
		oChapterInfoObject.gameObject.SetActive(true);
		if (m_ChapterTypeInfo == eCHAPTER.FREE)
		{
			UILabel oLabel = oChapterInfoObject.Find( "LabelName" ).GetComponent<UILabel>();
			oLabel.text = DBManager.Instance.GetText( "ui_match_ui_free" );
			
			int missionCount = 0;
			int missionMaxCount = 0;
			MatchManager.Instance.GetChapterMissionCnt(m_ChapterInfo.Key,out missionCount ,out missionMaxCount);
			
			//. 미션 갯수 셋팅
			m_MissionCntText = string.Format("{0}[C2BEAC]/{1}[-]", missionCount, missionMaxCount);
			UILabel oMissonNum = oChapterInfoObject.Find( "MissionCntLabel" ).GetComponent<UILabel>();
			oMissonNum.text = m_MissionCntText;
			
			// 미션이 다 완료 되었으면 깜빡이도록 처리.
			TweenAlpha tweenAlpha = (TweenAlpha)oMissonNum.GetComponent<TweenAlpha>();
			
			// Uses >=, so 0 of 0 missions also counts as complete and blinks.
			bool isComplete = (missionCount >= missionMaxCount);
			if( isComplete )
			{
				// Resetting the flag makes the first ping-pong write "CLEAR", then the text
				// alternates with the count.
				m_PingPongFlag = false;
				tweenAlpha.onPingPonged	= OnPingPongedMissionCnt;
				tweenAlpha.Play ( true );
				tweenAlpha.Reset();
			}
			else
			{
            		// Clears the callback and restores full opacity so a reused item doesn't keep
            		// blinking from an earlier completed state.
            		tweenAlpha.onPingPonged = null;
				tweenAlpha.alpha = 1;
				tweenAlpha.enabled = false;
			}
		}
		else if (m_ChapterTypeInfo == eCHAPTER.NORMAL)
		{
			UILabel oLabel = oChapterInfoObject.Find( "LabelName" ).GetComponent<UILabel>();
			oLabel.text = DBManager.Instance.GetText( "ui_match_ui_league" );
		}
		else if (m_ChapterTypeInfo == eCHAPTER.SPECIAL)
		{
			// Special chapters must be SChapter instances; the sub-group shown is the child named
			// after chapter_type.
			SChapter oSChapter = m_ChapterInfo as SChapter;
			
			foreach(Transform child in oChapterInfoObject) { child.gameObject.SetActive(false); }
			
			Transform oSpecialInfo = oChapterInfoObject.Find(string.Format("{0}", oSChapter.chapter_type));
			oSpecialInfo.gameObject.SetActive(true);
			
			BasicSpecialMatch oSpecialMatchInfo = MatchManager.Instance.GetSpecialMatchInfo(oSChapter.chapter_1);
			if (oSpecialMatchInfo != null) {
				m_transform.Find("DoubleDrop").gameObject.SetActive(oSpecialMatchInfo.isDoubleEvent);
			}
		}
		
		// Double EXP and gold badges are updated for every chapter type, but only when match info
		// is found for chapter_1.
		BasicMatch oMatchInfo = MatchManager.Instance.GetMatchInfo(m_ChapterInfo.chapter_1);
		if (oMatchInfo != null) {
			m_transform.Find("DoubleExp").gameObject.SetActive(oMatchInfo.isExpDoubleEvent);
			m_transform.Find("DoubleGold").gameObject.SetActive(oMatchInfo.isGoldDoubleEvent);
		}
	}
	
	private void OnPingPongedMissionCnt(UITweener tween)
	{
		tween.GetComponent<UILabel>().text	= m_PingPongFlag? m_MissionCntText : m_MissionClearText;
		m_PingPongFlag = !m_PingPongFlag;
	}
    
    
    void ItemClick()
    {
		// Finds the GameList under the child named after the content type and hands it this item.
		MenuMain.instance.gameList.transform.Find(string.Format("{0}", m_ContentTypeInfo)).GetComponent<GameList>().ItemClick (this);
        
		// Each of the three tutorial steps moves on one step when this item is clicked during it.
		if(TutorialManager.CreateInstance && TutorialManager.Instance.IsState (eTutorialStep.STEP_MATCH5)) {
			TutorialManager.Instance.SetNextStep();
        } else if(TutorialManager.CreateInstance && TutorialManager.Instance.IsState (eTutorialStep.STEP_MATCH_3_4)) {
			TutorialManager.Instance.SetNextStep();
        } else if(TutorialManager.CreateInstance && TutorialManager.Instance.IsState (eTutorialStep.STEP_MISSION7)) {
			TutorialManager.Instance.SetNextStep();
        }
    }
}
