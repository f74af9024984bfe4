using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_2 : TutorialState
{
	
}
