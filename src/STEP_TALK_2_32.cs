using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_32 : TutorialState
{
	
}
