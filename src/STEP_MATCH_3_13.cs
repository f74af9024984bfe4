/*
 * On waking, only hides the tutorial manager's current object through ShowState(false).
 */
using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH_3_13 : TutorialState
{
	//---------------------------------------------------------
	private void Awake()
	{
		ShowState( false );
	}
}
