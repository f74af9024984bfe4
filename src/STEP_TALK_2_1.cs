using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_1 : TutorialState
{
	
}
