/*
 * Fills a scrollable grid with one list item per mission held by the sponsor manager, and clears
 * the list whenever the object is disabled.
 */
using UnityEngine;

public class CMissionItemList : MissionItemList
{
	void OnDisable()
	{
		ClearMissionItemList();
	}
	
	public override int CreateMissionList(int SelectId)
	{
		base.CreateMissionList (SelectId);
		// The panel scrolls back to its start before the new items are added.
		m_GridParent.parent.GetComponent<UIDraggablePanel>().ResetPosition();
		
		// Set to 1 if any mission has status 1, otherwise left at 0, and returned to the caller.
		int unselected = 0;
		
		for(int i = 0; i < Singleton<SponsorManager>.Instance.CMissionList.Count; ++i)
		{
			if(Singleton<SponsorManager>.Instance.CMissionList[i].status == 1) unselected = 1;
			
			GameObject obj = Instantiate(Resources.Load("Prefab/Main/MissionListItem")) as GameObject;			
			obj.transform.parent = m_GridParent;			
			obj.transform.localScale = Vector3.one;			
			obj.transform.localPosition = new Vector3 (0, 0, -1);
			
			// Static data is found by the entry's mission_id, and the entry's val is passed to the
			// item as its progress.
			CMission cMissionStatic = SingletonBehaviour<DBManager>.Instance.GetCMission(Singleton<SponsorManager>.Instance.CMissionList[i].mission_id);
			
			int progress = Singleton<SponsorManager>.Instance.CMissionList[i].val;
			
			obj.GetComponent<CMissionListItem>().SetCMissionInfo(cMissionStatic.cmission_type1
															, cMissionStatic.cmission_target1
															, cMissionStatic.cmission_reword1
															, cMissionStatic.cmission_rewordrate1
															, progress
															, Singleton<SponsorManager>.Instance.CMissionList[i].status
															, cMissionStatic.cmission_na_id1_Symbol);
			
			obj.GetComponent<CMissionListItem>().SetMissionListStatus(Singleton<SponsorManager>.Instance.CMissionList[i].status 
																	  ,cMissionStatic.cmission_id 
																	  ,i );
			
			obj.AddComponent("MissionRewardMsgChain");
		}
		
		// The grid lays out its new children on its next update, and the coroutine then refreshes
		// the panel position.
		m_GridParent.GetComponent<UIGrid>().repositionNow = true;        
		StartCoroutine(RefreshPanelPosition());
		
		return unselected;
	}
}
