using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_42 : TutorialState
{
	
}
