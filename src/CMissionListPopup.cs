/*
 * Fills three mission rows for one match by pairing each slot's DB definition (type, target,
 * reward, rate) with the live progress and status that MatchManager holds. The popup registers
 * with AppBackButtonManager while it is enabled. Continue checks stamina and starts the match
 * through the NORMAL game list. All-receive requests every completed reward in one message.
 * RefreshMission refills the rows and keeps the remembered list item.
 */
using UnityEngine;

/// <summary>
/// 매치 미션 3개의 배열 첨자.
/// </summary>
public enum eConstant
{
	ARRAY_0 = 0,
	ARRAY_1,
	ARRAY_2,
}

public class CMissionListPopup : MonoBehaviour
{
	Transform m_transform;
	/// <summary>
	/// Exactly three rows are expected, indexed by eConstant, and the match's progress arrays must
	/// hold at least three entries.
	/// </summary>
	public CMissionListItem[] arMission = new CMissionListItem[3];
	int m_nMatchId;
	
	// UI를 ON될 때
	void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject(this);
	}
	// UI를 OFF될 때
	void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
	}
	
	MenuMatchListItem m_MatchListItem;

	void Awake()
	{
		m_transform = transform;
		
		// Local
		UILabel LabelTitle = m_transform.Find("LabelTitle").GetComponent<UILabel>();
		LabelTitle.text = SingletonBehaviour<DBManager>.Instance.GetText("ms_ui_mission");
		
		UILabel LabelAllReceive = m_transform.Find("BtnAllReceive").Find("Label").GetComponent<UILabel>();
		LabelAllReceive.text = SingletonBehaviour<DBManager>.Instance.GetText("ms_ui_takeall");
		
		UILabel LabelContinue = m_transform.Find("BtnContinue").Find("Label").GetComponent<UILabel>();
		LabelContinue.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_match_ui_continue");
	}
	
	// Call Mission은 Button으로 존제함.
	public void SetMissionListPopup(int nMatchId, MenuMatchListItem Item)
	{
		// A null item keeps the one remembered before, so RefreshMission can refill the rows
		// without losing the Continue target.
		if (Item != null)
			m_MatchListItem = Item;
		
		// Info에서 Match정보를 가져온다.
		BasicMatch info = Singleton<MatchManager>.Instance.GetMatchInfo(nMatchId);
		// With no match progress or no DB row, the popup hides itself and m_nMatchId keeps its
		// earlier value.
		if (info == null)
		{
			gameObject.SetActive(false);
			return;
		}
		
		Mission DBInfo = SingletonBehaviour<DBManager>.Instance.GetMission(nMatchId);
		if (DBInfo == null)
		{
			gameObject.SetActive(false);
			return;
		}
		
		m_nMatchId = nMatchId;
		
		// 정보채우기
		arMission[(int)eConstant.ARRAY_0].SetMissonInfo(DBInfo.mission_type1, DBInfo.mission_target1, DBInfo.mission_reword1, DBInfo.mission_rewordrate1, 
		                                                info.sMission.Value[(int)eConstant.ARRAY_0], info.sMission.MissionStatus[(int)eConstant.ARRAY_0]);
		arMission[(int)eConstant.ARRAY_1].SetMissonInfo(DBInfo.mission_type2, DBInfo.mission_target2, DBInfo.mission_reword2, DBInfo.mission_rewordrate2, 
		                                                info.sMission.Value[(int)eConstant.ARRAY_1], info.sMission.MissionStatus[(int)eConstant.ARRAY_1]);
		arMission[(int)eConstant.ARRAY_2].SetMissonInfo(DBInfo.mission_type3, DBInfo.mission_target3, DBInfo.mission_reword3, DBInfo.mission_rewordrate3, 
		                                                info.sMission.Value[(int)eConstant.ARRAY_2], info.sMission.MissionStatus[(int)eConstant.ARRAY_2]);
		
		// 미션달성상태 채우기
		arMission[(int)eConstant.ARRAY_0].SetMissionListStatus(info.MatchId, info.sMission.MissionId, info.sMission.MissionStatus[(int)eConstant.ARRAY_0], (int)eConstant.ARRAY_0);
		arMission[(int)eConstant.ARRAY_1].SetMissionListStatus(info.MatchId, info.sMission.MissionId, info.sMission.MissionStatus[(int)eConstant.ARRAY_1], (int)eConstant.ARRAY_1);
		arMission[(int)eConstant.ARRAY_2].SetMissionListStatus(info.MatchId, info.sMission.MissionId, info.sMission.MissionStatus[(int)eConstant.ARRAY_2], (int)eConstant.ARRAY_2);
		
		arMission[(int)eConstant.ARRAY_0].transform.gameObject.AddComponent<MissionRewardMsgNormal>();
		arMission[(int)eConstant.ARRAY_1].transform.gameObject.AddComponent<MissionRewardMsgNormal>();
		arMission[(int)eConstant.ARRAY_2].transform.gameObject.AddComponent<MissionRewardMsgNormal>();
	}

	/// <summary>
	/// Relies on m_MatchListItem having been set by an earlier SetMissionListPopup call with a
	/// non-null item.
	/// </summary>
	void ContinueBtnClick()
	{
		// ST체크
		if (m_MatchListItem.m_MatchInfo.match_req_st > SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Stamina)
		{				
			// If stamina is below match_req_st, say 8 held against 10 needed, a notice opens whose
			// button leads to the stamina shop through MsgBoxShopST.
			MsgBoxManager.Instance.MsgBoxNotice.Open(MsgBoxShopST,
			                                         "ui_n_error_shortage_st_title",
			                                         "ui_n_error_req_st");
			return;
		}
		
		// PopupClose
		gameObject.SetActive(false);
		// The popup is hidden first, then the remembered item goes to the NORMAL game list, the
		// content that FREE matches record.
		MenuMain.instance.gameList.transform.Find(string.Format(eCONTENT.NORMAL.ToString())).
			GetComponent<GameList>().ItemClick(m_MatchListItem);
	}
	
	void AllReceiveBtnClick()
	{
		BasicMatch info = Singleton<MatchManager>.Instance.GetMatchInfo(m_nMatchId);
		if (info == null)
			return;
		
		bool bAchiv = false;
		// Statuses BONUS_RECEIVE, COMPLETE, PROGRESS send the request; if no status is exactly
		// COMPLETE, nothing is sent.
		for (int i = 0; i < info.sMission.MissionStatus.Length; ++i)
		{
			if (info.sMission.MissionStatus[i] == eACHIEVEMENT.COMPLETE)
			{
				bAchiv = true;
			}
		}
		
		if (!bAchiv)
			return;
		
		CS_MissionRewardAll sendMsg = new CS_MissionRewardAll();
		sendMsg.match_id = m_nMatchId;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(sendMsg);
	}
	
	void CloseBtnClick()
	{
		// PopupClose
		gameObject.SetActive(false);
		
		// Mission15에서는 Mission을 강제로 다시 볼 수 없기 때문에 Mission Click을 못함.
		if (TutorialManager.CreateInstance && SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_MISSION15))
		{			
			// CreateInstance is tested first, so the tutorial singleton is read only when it is
			// true; the step advances only at STEP_MISSION15.
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		}
	}
	
	void MsgBoxShopST()
	{
		MsgBoxManager.Instance.MsgBoxYN_Shop.OpenBuyOther(eShopCategory.ST);
	}

	// 외부 갱신 체크
	public void RefreshMission(int nMatchId)
	{
		SetMissionListPopup(nMatchId, null);
	}
	
	// 앱상의 백버튼처리
	public void AppBackButtonClick()
	{
		// The back button takes the same path as the close button, including the tutorial step.
		CloseBtnClick();
	}
}
