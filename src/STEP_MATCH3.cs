using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH3 : TutorialState
{
	
}
