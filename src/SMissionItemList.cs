/*
 * Fills the inherited grid with mission rows for one sponsor mission id. Both builders first call
 * the base CreateMissionList, reset the draggable panel, add rows, then request a grid reposition
 * and start RefreshPanelPosition. CreateMissionList pairs the database mission definition with
 * SponsorManager progress, using the same slot index in both. CreateSmallMissionList shows three
 * scaled-down rows from the definition's numbered fields. Disabling the object clears the list.
 */
using UnityEngine;

public class SMissionItemList : MissionItemList
{
	private const float c_fSmallScale = 0.7f;
	
	#region Unity Event
	void OnDisable()
	{
		ClearMissionItemList();
	}
	#endregion
	
	#region Public Method
	/// <summary>
	/// Returns 1 when any shown slot has status 1 and 0 otherwise; an invalid id returns 0 right
	/// after the base call.
	/// </summary>
	public override int CreateMissionList(int SelectId)
	{
		base.CreateMissionList(SelectId);
		
		Mission charData = SingletonBehaviour<DBManager>.Instance.GetSMission(SelectId);
		SMission sData = charData as SMission;
		
		BasicSponsorMission sponsorMission = Singleton<SponsorManager>.Instance.GetSMission(SelectId);
		
		if (!IsValidMission(SelectId))
		{
			return 0;
		}
		
		m_GridParent.parent.GetComponent<UIDraggablePanel>().ResetPosition();
		int isSponsorMission = 0;
		GameObject item = null;
		// One index i addresses the definition arrays and the sponsor's status and val arrays, so
		// those need at least as many entries as arMissionType. NONE slots are skipped without a
		// row.
		for (int i = 0; i < sData.arMissionType.Length; i++)
		{
			if (sData.arMissionType[i] == eMissionType.NONE)
			{
				continue;
			}
			if (sponsorMission.status[i] == 1)
			{
				isSponsorMission = 1;
			}
			item = CreateMissionItemList();
			item.transform.parent = m_GridParent;
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = Vector3.back;
			item.GetComponent<CMissionListItem>().SetSMissonInfo(sData.arMissionType[i], sData.arMissionTarget[i], sData.arMissionRewardType[i], sData.arMissionRewardRate[i], sponsorMission.val[i], sponsorMission.sponsor_id, i, sponsorMission.status[i]);
			item.GetComponent<CMissionListItem>().SetMissionListStatus(sponsorMission.status[i], sData.mission_id, i);

			// Adds the component by its type name as a string.
			item.AddComponent("MissionRewardMsgSponsor");
		}

		// repositionNow asks UIGrid to lay out the new rows, and the coroutine then refreshes the
		// panel position.
		m_GridParent.GetComponent<UIGrid>().repositionNow = true;
		StartCoroutine (RefreshPanelPosition ());

		return isSponsorMission;
	}
	/// <summary>
	/// Only a null check guards this path, and it always builds exactly three rows from the
	/// numbered mission fields, whatever their types.
	/// </summary>
	public void CreateSmallMissionList(int SelectId)
	{
		base.CreateMissionList(SelectId);
		
		Mission sData = SingletonBehaviour<DBManager>.Instance.GetSMission(SelectId);
		
		if (sData == null)
		{
			return;
		}
		
		m_GridParent.parent.GetComponent<UIDraggablePanel>().ResetPosition();
		
		GameObject item = null;
		
		item = CreateSmallMissionItemList();
		item.transform.parent = m_GridParent;
		item.transform.localPosition = Vector3.back;
		// Rows shrink to 0.7 on x and y, while z stays at 1.
		item.transform.localScale = new Vector3(c_fSmallScale, c_fSmallScale, 1f);
		item.GetComponent<CSmallMissionListItem>().SetMissonInfo(sData.mission_type1, sData.mission_target1, sData.mission_reword1, sData.mission_rewordrate1);
		
		item = CreateSmallMissionItemList();
		item.transform.parent = m_GridParent;
		item.transform.localPosition = Vector3.back;
		item.transform.localScale = new Vector3(c_fSmallScale, c_fSmallScale, 1f);
		item.GetComponent<CSmallMissionListItem>().SetMissonInfo(sData.mission_type2, sData.mission_target2, sData.mission_reword2, sData.mission_rewordrate2);
		
		item = CreateSmallMissionItemList();
		item.transform.parent = m_GridParent;
		item.transform.localPosition = Vector3.back;
		item.transform.localScale = new Vector3(c_fSmallScale, c_fSmallScale, 1f);
		item.GetComponent<CSmallMissionListItem>().SetMissonInfo(sData.mission_type3, sData.mission_target3, sData.mission_reword3, sData.mission_rewordrate3);
		
		m_GridParent.GetComponent<UIGrid>().repositionNow = true;
		StartCoroutine (RefreshPanelPosition ());
	}
	#endregion
}
