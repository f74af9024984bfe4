using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_41 : TutorialState
{
	
}
