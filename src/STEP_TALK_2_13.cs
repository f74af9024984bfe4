using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_13 : TutorialState
{
	
}
