/*
 * Runs a timed achievement banner. SetAchievementPopup fills the text for an evolution, a CMission
 * or an SMission and slides the flag in. When the flag arrives, a sound plays and the title scales
 * in, then fades in. FixedUpdate slides the flag back out after three seconds, and a tap through
 * TouchScreenClick starts that exit early. When the exit ends, the object is destroyed and the
 * caller's callback runs.
 */
using UnityEngine;
using System;

public class AchievementPopup : MonoBehaviour
{
	public const string c_strTypeTitle 		= "mm_na_";
	/// <summary>
	/// Prefix for description keys built by GetDesc; a type GOAL gives the key mm_sc_goal.
	/// </summary>
	public const string c_strTypeDesc 		= "mm_sc_";
	public const float c_fTotalShowTime 	= 3f;
	public const float c_fShowRewardTime 	= 0.5f;
	
	protected Transform m_transform;
	public Transform m_ParentGroupFlag;
	
	public UILabel m_LabelDesc;
	public UISprite m_SprBack;
	public UILocalizeSprite m_SprText;
	public TweenPosition m_TwPosText;
	public TweenScale m_TwScaleText;
	public TweenAlpha m_TwAlphaText;
	
	bool m_bShowReward;
	/// <summary>
	/// Set once the exit tween has started, whether by the timer or by a tap, so the exit starts
	/// only once.
	/// </summary>
	bool m_bEnableTouch;

	System.Action m_ActionUpdateShow;
	float m_fShowTime;
	
	public void SetAchievementPopup(int nMissionId, int nMissionIndex, byte Evolution, System.Action UpdateAndShow)
	{
		m_transform = transform;

		// ShowRewardAction
		m_ActionUpdateShow = UpdateAndShow;
		
		// Show 초기화
		m_bShowReward = false;
		m_bEnableTouch = false;

		// Evolution 1 uses the blue background and the second title sprites; any other value shows
		// mission text.
		if(Evolution == 1)
		{
			SetEvolution();
			m_SprBack.spriteName = "results_layerPopupBg_blue";
			m_SprText.spriteName = "results_title2";
			m_TwPosText.GetComponent<UILocalizeSprite>().spriteName = "results_title2_EF_01";
		}
		else
		{
			// An id that is in neither mission table writes no description, so the labels keep
			// their previous text.
			eMission missionType = GetMission(nMissionId);
			if (missionType == eMission.CMISSION)
			{
				SetCMission(nMissionId, nMissionIndex);
			}
			else if (missionType == eMission.SMISSION || missionType == eMission.SMISSION_SEASON)
			{
				SetSMission(nMissionId, nMissionIndex);
			}
			m_SprBack.spriteName = "results_layerPopupBg";
			m_SprText.spriteName = "results_title";
			m_TwPosText.GetComponent<UILocalizeSprite>().spriteName = "results_title_EF_01";
		}
		
		// Both title sprites stay hidden until the flag has moved in; EndMoveFlg and EndScaleText
		// turn them on.
		m_SprText.gameObject.SetActive(false);
		m_TwPosText.gameObject.SetActive(false);

		// Flag 이동.
		m_ParentGroupFlag.GetComponent<TweenPosition>().Play(true);
		// Reset after Play rewinds the tween to the start of the chosen direction, so it runs in
		// full.
		m_ParentGroupFlag.GetComponent<TweenPosition>().Reset();
		m_ParentGroupFlag.GetComponent<TweenPosition>().onFinished = EndMoveFlg;
	}
	
	void FixedUpdate()
	{
		m_fShowTime += Time.fixedDeltaTime;
		
		// The flag check stops the exit from restarting on later frames or after a tap has already
		// started it.
		if (m_fShowTime > c_fTotalShowTime && m_bEnableTouch == false)
		{
			// Item Show Time
			m_bEnableTouch = true;
			
			// Flag 이동.
			m_ParentGroupFlag.GetComponent<TweenPosition>().Play(false);
			m_ParentGroupFlag.GetComponent<TweenPosition>().Reset();
			m_ParentGroupFlag.GetComponent<TweenPosition>().onFinished = EndMoveOutFlag;
		}
	}
	
	public eMission GetMission(int nMissionId)
	{
		// The CMission table is checked first, so an id found in both tables counts as CMISSION.
		if (SingletonBehaviour<DBManager>.Instance.GetCMission(nMissionId) != null)
			return eMission.CMISSION;
		
		SMission info = SingletonBehaviour<DBManager>.Instance.GetSMission(nMissionId);
		if (info != null)
		{
			if (info.mission_start_day != 0)
				return eMission.SMISSION_SEASON;
			
			return eMission.SMISSION;
		}
		
		return eMission.MISSION;
	}
	
	void SetEvolution()
	{
		UILabel LabelInfo = m_ParentGroupFlag.Find("LabelInfo").GetComponent<UILabel>();
		LabelInfo.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_evol_awakening_information");
		string title = string.Format("[A7F703]{0} [-]", SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_evol_awakening_title"));
		string desc = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_evol_awakening");
		m_LabelDesc.text = title + desc;
	}

	void SetCMission(int missionid, int missionindex)
	{
		UILabel LabelInfo = m_ParentGroupFlag.Find("LabelInfo").GetComponent<UILabel>();
		LabelInfo.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_sp_match_information");
		
		CMission info = SingletonBehaviour<DBManager>.Instance.GetCMission(missionid);
		string addtype = info.cmission_type1.ToString();
		string title = string.Format("[ACFA00]{0} [-]", SingletonBehaviour<DBManager>.Instance.GetText(info.cmission_na_id1_Symbol));
		string desc = GetDesc(addtype, info.cmission_target1);
		
		m_LabelDesc.text = title + desc;
	}
	
	void SetSMission(int missionid, int missionindex)
	{
		UILabel LabelInfo = m_ParentGroupFlag.Find("LabelInfo").GetComponent<UILabel>();
		LabelInfo.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_sp_match_information");
		
		SMission info = SingletonBehaviour<DBManager>.Instance.GetSMission(missionid);
		string addtype = info.arMissionType[missionindex].ToString();
		int addtarget = info.arMissionTarget[missionindex];
		// The title key is ma_tt_ followed by missionid*100 + missionindex + 1, so mission 12 with
		// index 0 gives ma_tt_1201.
		string title = string.Format("[ACFA00]{0} [-]", SingletonBehaviour<DBManager>.Instance.GetText(string.Format("ma_tt_{0}", missionid * 100 + missionindex + 1)));
		string desc = GetDesc(addtype, addtarget);

		m_LabelDesc.text = title + desc;
	}
	
	string GetSTitle(string addType)
	{
		string strKey = c_strTypeTitle + addType;
		strKey = strKey.ToLower();
		return SingletonBehaviour<DBManager>.Instance.GetText(strKey);
	}

	string GetDesc(string addType, int target)
	{
		string strKey = c_strTypeDesc + addType;
		// The text that is looked up serves as a format string with the target as {0}, so 'Score
		// {0}' with target 3 gives 'Score 3'.
		return string.Format(SingletonBehaviour<DBManager>.Instance.GetText(strKey.ToLower()), target);
	}
	
	void EndMoveFlg(UITweener tween)
	{
		// Clears the handler so this callback does not run again before a new handler is set.
		tween.onFinished = null;
		
		// Sound
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlaySoundAssetLoad
			(CSoundManager.Instance.GetDefaultSource(), "snd_achievement", typeof(AudioClip));
		
		m_TwPosText.gameObject.SetActive(true);
		m_TwPosText.Play(true);
		m_TwPosText.Reset();
		
		m_TwScaleText.Play(true);
		m_TwScaleText.Reset();
		m_TwScaleText.onFinished = EndScaleText;
	}
	
	void EndScaleText(UITweener tween)
	{
		m_SprText.gameObject.SetActive(true);
		m_TwAlphaText.Play(true);
		m_TwAlphaText.Reset();
	}
	
	void EndMoveOutFlag(UITweener tween)
	{
		// Destroy takes effect at the end of the frame, so the callback below still runs in this
		// call.
		Destroy(gameObject);
		
		// Reward Window를 열어줌.
		if (m_ActionUpdateShow != null)
		{
			m_ActionUpdateShow();
		}
	}
	
	void TouchScreenClick()
	{
		// Ignored once the exit has started, whether by this tap or by the timer.
		if (m_bEnableTouch == true)
			return;

		m_bEnableTouch = true;
		
		// Flag 이동.
		m_ParentGroupFlag.GetComponent<TweenPosition>().Play(false);
		m_ParentGroupFlag.GetComponent<TweenPosition>().Reset();
		m_ParentGroupFlag.GetComponent<TweenPosition>().onFinished = EndMoveOutFlag;
	}
}
