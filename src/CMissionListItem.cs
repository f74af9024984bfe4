using UnityEngine;

/// <summary>
/// A single mission row. It switches between Complete and NotComplete, and, inside Complete,
/// between Receive and NotReceive.
/// </summary>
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
		ParentReceive = ParentComplete.Find("Receive");
		ParentNotReceive = ParentComplete.Find("NotReceive");
	}
	
	/// <summary>
	/// Any status above NONE counts as complete, and only BONUS_RECEIVE counts as claimed.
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

	/// <summary>
	/// Match id 0 marks a mission tied to no match. The receive handler passes it on unchanged.
	/// </summary>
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
		// Needs a MissionRewardMsg component on the same object. The popup adds one for each row.
		transform.GetComponent<MissionRewardMsg>().SendRewardMsg(m_nMatchId, m_nMissionId, m_nMissionIndex);
	}
}
