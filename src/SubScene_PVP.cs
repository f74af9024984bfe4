/*
 * Holds the PVP league info view and forwards calls to it, and OnLoad adds nothing beyond the base
 * behaviour. Each popup method first queues its popup on the league view, then asks the
 * CPVPPopListManager singleton to process the next queued popup.
 */
using UnityEngine;

public class SubScene_PVP : SubScene 
{
	public Transform ParentTitleBar;
	public GameListLEAGUEInfo PVPLeagueInfo;

	public static System.Action<MsgBoxPurchasePackage> OpenFunc { get; set; }

	public override eSUBSCENE eSubScne { get { return eSUBSCENE.PVP; } }

	public override void OnLoad (GameObject hideSceneObj = null)
	{
		base.OnLoad(hideSceneObj);
	}



	public void SetPVPLeagueInfoScene(MonoBehaviour _ParentMono)
	{
		PVPLeagueInfo.SetPVPLeagueInfoScene(_ParentMono);
	}

	public void SetShowLeagueRewardPopup()
	{
		PVPLeagueInfo.AddLeagueRewardPopup();
		// Runs after the reward popup is added, so it is available when the next popup is
		// processed.
		Singleton<CPVPPopListManager>.Instance.ProcNextPopup();
	}

	public void SetShowAwayWinPopup()
	{
		PVPLeagueInfo.AddAwayWinPopup();
		Singleton<CPVPPopListManager>.Instance.ProcNextPopup();
	}

	public void UpdatePVPLeagueInfo()
	{
		PVPLeagueInfo.UpdatePVPLeagueInfo();
	}
}
