/*
 * Hands the profile info popup to MenuMain on every load, then runs a queued one-shot OpenFunc
 * with it.
 */
using UnityEngine;

public class SubScene_Profile : SubScene 
{
	public ProfileInfoPopup m_ProfileInfoPopup;

	public static System.Action<ProfileInfoPopup> OpenFunc { get; set; }

	public override eSUBSCENE eSubScne { get { return eSUBSCENE.PROFILE; } }

	public override void OnLoad (GameObject hideSceneObj = null)
	{
		base.OnLoad(hideSceneObj);

		if(MenuMain.instance != null)
		{
			MenuMain.instance.ProfileInfoPopup = m_ProfileInfoPopup;
		}

		if(OpenFunc != null)
		{
			// Taken and cleared before the call, so it does not run again on a later reuse.
			System.Action<ProfileInfoPopup> openFunc = OpenFunc;
			OpenFunc = null;

			openFunc(m_ProfileInfoPopup);
		}
	}
}
