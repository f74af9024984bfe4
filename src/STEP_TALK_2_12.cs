using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_12 : TutorialState
{
	
}
