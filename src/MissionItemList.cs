using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DorteTo;

public class MissionItemList : MonoBehaviour
{
	protected const float		c_fRefreshTime			= 0.02f;

	protected Transform			m_transform;
	public	Transform			m_GridParent;


	void Awake()
	{
		m_transform						= transform;
	}

	public virtual int CreateMissionList( int SelectId )
	{
		ClearMissionItemList();
		return 0;
	}

	protected void ClearMissionItemList()
	{
		// 미션 컨테이너를 불러온다.
		m_GridParent					= m_transform.Find("Grid");

		// 미션 Grid 하위에 있는 MissionList 를 삭제한다.
		for (int i = m_GridParent.childCount - 1; i >= 0; --i)
		{
			// DestroyImmediate is used because the list is refilled in the same frame, and Destroy
			// would leave the old children under the grid until the end of the frame.
			DestroyImmediate(m_GridParent.GetChild(i).gameObject);
		}
	}

	protected GameObject CreateMissionItemList()
	{ 
		// Returns null if the prefab is missing, so callers must check before use.
		return Instantiate(Resources.Load("Prefab/Main/MissionListItem")) as GameObject;
	}

	protected GameObject CreateSmallMissionItemList()
	{
		return Instantiate(Resources.Load("Prefab/Main/SmallMissionListItem")) as GameObject;
	}


	protected bool IsValidMission(int nMissionId)
	{
		// 존재하지 않는 미션은 계산하지 않음
		if (SingletonBehaviour<DBManager>.Instance.GetSMission(nMissionId) == null)
			return false;

		// 현재 진행중인 스폰서의 미션이 아니면 출력하지 않음
		if (Singleton<SponsorManager>.Instance.GetSMission(nMissionId) == null)
			return false;

		return true;
	}

	// 한 프레임 기다린 후 컨테이너의 포지션을 재조정한다.
	protected IEnumerator RefreshPanelPosition()
	{
		// Waits one frame so that the grid has laid out the new items before the panel position is
		// reset.
		yield return null;

		m_GridParent.parent.GetComponent<UIDraggablePanel>().ResetPosition();
	}
}
