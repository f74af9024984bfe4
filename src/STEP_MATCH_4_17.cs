/*
 * On waking, shows the current tutorial object only while the command parent's object is active,
 * and hides it otherwise.
 */
using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH_4_17 : TutorialState
{
	//---------------------------------------------------------
	private void Awake()
	{
		if( CommandPanelManager.Instance.ParentCommand.gameObject.activeSelf == true )
			ShowState( true );
		else
			ShowState( false );
	}
}
