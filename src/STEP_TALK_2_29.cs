using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_29 : TutorialState
{
	
}
