using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_11 : TutorialState
{
	
}
