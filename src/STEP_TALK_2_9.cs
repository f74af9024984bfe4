using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_9 : TutorialState
{
	
}
