using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH5 : TutorialState
{
	
}
