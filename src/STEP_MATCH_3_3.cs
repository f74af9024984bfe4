/*
 * If the main menu exists, disables the UIDragPanelContents component on its ContentButton_0
 * child; otherwise, it does nothing.
 */
using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH_3_3 : TutorialState
{
	//---------------------------------------------------------
	private void Awake()
	{
		if( MenuMain.instance != null )
		{
			GameObject go = MenuMain.instance.gameContents.transform.Find( "ContentButton_0" ).gameObject;
			go.GetComponent<UIDragPanelContents>().enabled = false;
		}
	}
}
