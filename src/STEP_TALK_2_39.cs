using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_39 : TutorialState
{
	
}
