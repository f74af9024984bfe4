/*
 * Registers the sponsor mission UI with MenuMain when present and shows it on every load,
 * including reuse from cache.
 */
using UnityEngine;

public class SubScene_Sponsor : SubScene 
{
	public SponsorMissionUI m_SponsorMissionUI;

	public override eSUBSCENE eSubScne { get { return eSUBSCENE.SPONSOR; } }

	public override void OnLoad (GameObject hideSceneObj = null)
	{
		base.OnLoad(hideSceneObj);

		if(MenuMain.instance != null)
		{
			MenuMain.instance.SponsorMissionObjectUI = m_SponsorMissionUI;
		}

		m_SponsorMissionUI.Show(true);
	}
}
