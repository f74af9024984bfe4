using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_22 : TutorialState
{
	
}
