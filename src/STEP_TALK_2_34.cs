using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_34 : TutorialState
{
	
}
