using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_3 : TutorialState
{
	
}
