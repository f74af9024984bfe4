using UnityEngine;
using System.Collections.Generic;

public class MissionRewardManager : Singleton<MissionRewardManager>
{
    //미션 완료시 달성업적 팝업창을 띄우기 위해서 미션 ID를 리스트로 가지고 있는다.
	public List< AchievementClear > MissionIdList = new List<AchievementClear>();
	public bool Alive = false;
	
	/// <summary>
	/// 미션 보상 팝업을 띄운다 .
	/// </summary>
	public void ShowMissionRewardPopup()
	{
		// Pop-ups are suppressed while the tutorial instance exists; queued entries stay for a
		// later call.
		if( MissionIdList.Count == 0 ) return;
		if( TutorialManager.CreateInstance )return;
		
		GameObject MissonRewardPopup = Object.Instantiate( Resources.Load("Prefab/Main/AchievementPopup" ) ) as GameObject;
		
		//업적 팝업의 경우 메인에서 MissonRewardManager.Instance.ShowMissionRewardPopup(); 함수를 호출하면 -219의 depth를 가져서
		//UI캠에 표시되지 않는다.
		//MainUI 밑에 AchievementPopup을 차일드로 추가해서 depth를 조정한다.
		AttachNGUIAnchor( MissonRewardPopup );
		
		// The queue is first-in, first-out; the pop-up receives this method as its callback, so
		// closing one shows the next until the list is empty.
		AchievementClear Ac = MissionIdList[0];
		
		MissonRewardPopup.GetComponent<AchievementPopup>().SetAchievementPopup( Ac.MissionId , Ac.MissionIndex , Ac.Evolution ,new System.Action(ShowMissionRewardPopup));
		
		// The entry is removed after the pop-up is set up, so the callback sees the remaining
		// queue.
		MissionIdList.RemoveAt( 0 );
		
		Ac = null;
	}
	
	/// <summary>
	/// NGUI Anchor에 오브젝트 를 추가한다 .
	/// </summary>
	/// <param name="AttachObject">추가할 오브젝트</param>
	private void AttachNGUIAnchor( GameObject AttachObject )
	{
		UIAnchor[] uiAnchs = NGUITools.FindActive<UIAnchor>();
		
		// With no active anchor the pop-up stays unparented and may not appear on the UI camera.
		if( uiAnchs.Length > 0 )
		{
			AttachObject.transform.parent = uiAnchs[0].transform;
			// Pulled 200 units toward the camera so it draws above the anchor's other widgets.
			AttachObject.transform.localPosition = Vector3.back * 200;
			AttachObject.transform.localScale = Vector3.one;
		}
	}
}

public class AchievementClear 
{ 
	public int MissionId = 0; 
	public int MissionIndex = 0; 
	public byte Evolution = 0; 
}
