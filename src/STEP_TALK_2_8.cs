using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_8 : TutorialState
{
	
}
