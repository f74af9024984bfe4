/*
 * Hands the AllStar room panel to MenuMain on every load or reuse, then runs a queued one-shot
 * OpenFunc with it.
 */
using UnityEngine;

public class SubScene_AllStar : SubScene 
{
	public AllStarRoomPanel m_AllStarRoomPanel;

	public static System.Action<AllStarRoomPanel> OpenFunc { get; set; }

	public override eSUBSCENE eSubScne { get { return eSUBSCENE.ALLSTAR; } }

	public override void OnLoad (GameObject hideSceneObj = null)
	{
		base.OnLoad(hideSceneObj);

		if(MenuMain.instance != null)
		{
			MenuMain.instance.AllStarRoomPanel = m_AllStarRoomPanel;
		}

		if(OpenFunc != null)
		{
			// OpenFunc is cleared before the call, so it fires once and the callback can queue a
			// new one.
			System.Action<AllStarRoomPanel> openFunc = OpenFunc;
			OpenFunc = null;

			openFunc(m_AllStarRoomPanel);
		}
	}
}
