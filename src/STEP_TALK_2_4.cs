using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_4 : TutorialState
{
	
}
