using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_23 : TutorialState
{
	
}
