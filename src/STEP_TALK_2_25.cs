using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_25 : TutorialState
{
	
}
