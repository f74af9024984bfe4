/*
 * Wires the formation view and black panel into MenuMain and shares MenuMain's screen cover, then
 * runs a queued one-shot OpenFunc. The z offset sits inside the MenuMain check, so a load without
 * MenuMain leaves the position and flag unchanged and a later load applies the offset.
 */
using UnityEngine;

public class SubScene_TeamPreview : SubScene 
{
	public MainBattleTeamFormationView m_TeamFormationView;
	public GameObject m_BlackPanel;
	private bool m_IsScreenOffsetApplied = false;

	public static System.Action<MainBattleTeamFormationView> OpenFunc { get; set; }

	public override eSUBSCENE eSubScne { get { return eSUBSCENE.TEAM_PREVIEW; } }

	public override void OnLoad (GameObject hideSceneObj = null)
	{
		base.OnLoad(hideSceneObj);

		if(MenuMain.instance != null)
		{
			MenuMain.instance.teamformationView = m_TeamFormationView;
			MenuMain.instance.HideBlackPanel = m_BlackPanel;

			m_TeamFormationView.m_ScreenCover = MenuMain.instance.ScreenCover;

			// Moves the screen 3 units toward the camera, only once even when reopened from cache.
			if(!m_IsScreenOffsetApplied)
			{
				transform.localPosition += Vector3.back * 3.0f;
				m_IsScreenOffsetApplied = true;
			}
		}

		if(OpenFunc != null)
		{
			// Cleared before the call, so each queued action gets the view exactly once.
			System.Action<MainBattleTeamFormationView> openFunc = OpenFunc;
			OpenFunc = null;

			openFunc(m_TeamFormationView);
		}
	}
}
