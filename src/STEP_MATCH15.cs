using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH15 : TutorialState
{
	
}
