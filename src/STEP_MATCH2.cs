using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH2 : TutorialState
{
	
}
