/*
 * Hands the friend list panel to MenuMain on each load, then runs a queued one-shot OpenFunc with
 * it.
 */
using UnityEngine;

public class SubScene_Friend : SubScene 
{
	public FriendListPanel m_FriendListPanel;

	public static System.Action<FriendListPanel> OpenFunc { get; set; }

	public override eSUBSCENE eSubScne { get { return eSUBSCENE.FRIEND; } }

	public override void OnLoad (GameObject hideSceneObj = null)
	{
		base.OnLoad(hideSceneObj);

		if(MenuMain.instance != null)
		{
			MenuMain.instance.FriendListPanel = m_FriendListPanel;
		}

		if(OpenFunc != null)
		{
			// Cleared before the call so that the callback fires only once.
			System.Action<FriendListPanel> openFunc = OpenFunc;
			OpenFunc = null;

			openFunc(m_FriendListPanel);
		}
	}
}
