using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_21 : TutorialState
{
	
}
