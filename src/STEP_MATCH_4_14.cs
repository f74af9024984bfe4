/*
 * On waking, only hides the tutorial manager's current object.
 */
using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH_4_14 : TutorialState
{
	//---------------------------------------------------------	
	private void Awake()
	{
		ShowState( false );
	}
}
