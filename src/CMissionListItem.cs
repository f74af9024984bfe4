/*
 * Shows one mission row's achievement state and requests its reward. Each SetMissionListStatus
 * overload stores the ids for the reward request and maps the status byte onto the
 * Complete/NotComplete and Receive/NotReceive groups. The click handler passes those ids to a
 * MissionRewardMsg component on the same object.
 */
using UnityEngine;

/// <summary>
/// 달성 상태 값 (byte/int로 바로 비교). 미션: NONE, COMPLETE, BONUS_RECEIVE는 eMissionStatus와 같은 값.
/// 매치(BasicMatch.MatchStatus): WIN, DRAW, LOSE는 결과가 난 매치 (MatchManager.GetNorMatchType의 4~6).
/// </summary>
public static class eACHIEVEMENT
{
	public const int NONE = (int)eMissionStatus.PROGRESS;
	public const int COMPLETE = (int)eMissionStatus.COMPLTE;
	public const int BONUS_RECEIVE = (int)eMissionStatus.COMPLTE_RECEIVE;

	public const int WIN = 4;
	public const int DRAW = 5;
	public const int LOSE = 6;
}

public class CMissionListItem : MissionListItem
{
	int m_nMatchId;
	int m_nMissionId;
	int m_nMissionIndex;

	Transform ParentComplete;
	Transform ParentNotComplete;
	Transform ParentReceive;
	Transform ParentNotReceive;

	protected override void Awake()
	{
		base.Awake();
		m_transform = transform;
		ParentComplete = m_transform.Find("Complete");
		ParentNotComplete = m_transform.Find("NotComplete");
		// Receive and NotReceive sit under Complete, so they are visible only when the mission
		// counts as complete.
		ParentReceive = ParentComplete.Find("Receive");
		ParentNotReceive = ParentComplete.Find("NotReceive");
	}
	
	/// <summary>
	/// Any status above NONE counts as complete; only an exact BONUS_RECEIVE counts as received.
	/// </summary>
	public bool IsMissionComplete(byte Status) { return (Status > eACHIEVEMENT.NONE) ? true : false; }
	public bool IsMissionReceive(byte Status) { return (Status == eACHIEVEMENT.BONUS_RECEIVE) ? true : false; }
	
	/**
	 * @brief		전체 보상받기시 QuickReward가 운영되기 때문에 별도의 함수를 만들어줌
	 */
	public void SetMissionListStatus(int nMatchId, int nMissionId, byte Status, int nMissionIdx)
	{
		m_nMatchId = nMatchId;
		m_nMissionId = nMissionId;
		m_nMissionIndex = nMissionIdx;

		bool bComplete = IsMissionComplete(Status);
		bool bReceive = IsMissionReceive(Status);
		
		ParentComplete.gameObject.SetActive(bComplete);
		ParentNotComplete.gameObject.SetActive(!bComplete);
		
		ParentReceive.gameObject.SetActive(bReceive);
		ParentNotReceive.gameObject.SetActive(!bReceive);
	}

	public void SetMissionListStatus(byte Status, int nMissionId, int nMissionIdx)
	{
		// Scouting Mission은 Match 기준이 아니기때문에
		m_nMatchId = 0;
		m_nMissionId = nMissionId;
		m_nMissionIndex = nMissionIdx;

		bool bComplete = IsMissionComplete(Status);
		bool bReceive = IsMissionReceive(Status);
		
		ParentComplete.gameObject.SetActive(bComplete);
		ParentNotComplete.gameObject.SetActive(!bComplete);
		
		ParentReceive.gameObject.SetActive(bReceive);
		ParentNotReceive.gameObject.SetActive(!bReceive);
	}
	
	public override void ReceiveBtnClick(GameObject SendObject)
	{
		// Without a MissionRewardMsg component on this object, GetComponent returns null and this
		// call throws.
		transform.GetComponent<MissionRewardMsg>().SendRewardMsg(m_nMatchId, m_nMissionId, m_nMissionIndex);
	}
}
