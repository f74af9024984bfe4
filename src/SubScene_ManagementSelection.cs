/*
 * Injects MenuMain's screen cover and background into the selection view and registers the view
 * with ManagementMain. Then, as the other sub-scenes do, it runs a queued one-shot OpenFunc with
 * the view.
 */
using UnityEngine;

public class SubScene_ManagementSelection : SubScene 
{
	public ManagementSelection m_ManagementSelection;

	public static System.Action<ManagementSelection> OpenFunc { get; set; }

	public override eSUBSCENE eSubScne { get { return eSUBSCENE.MANAGEMENT_SELECTION; } }

	public override void OnLoad (GameObject hideSceneObj = null)
	{
		base.OnLoad(hideSceneObj);

		if(MenuMain.instance != null)
		{
			// The same cover object goes both to the selection view and to its card-manage popup.
			m_ManagementSelection.m_ScreenCover = MenuMain.instance.ScreenCover;
			m_ManagementSelection.MainBackground = MenuMain.instance.background.GetComponent<MainBackground>();
			m_ManagementSelection.m_CardManagePopupUI.m_ScreenCoverObj = MenuMain.instance.ScreenCover;
		}

		// Registration depends on ManagementMain.Instance existing at load time, and otherwise is
		// skipped.
		if(ManagementMain.Instance != null)
		{
			ManagementMain.Instance.ManagementSelection = m_ManagementSelection;
		}

		if(OpenFunc != null)
		{
			System.Action<ManagementSelection> openFunc = OpenFunc;
			OpenFunc = null;

			openFunc(m_ManagementSelection);
		}
	}
}
