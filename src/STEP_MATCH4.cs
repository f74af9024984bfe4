/*
 * When the main menu exists, turns off the UIDragPanelContents component on its ContentButton_0
 * child; without a menu, nothing happens.
 */
using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH4 : TutorialState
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
