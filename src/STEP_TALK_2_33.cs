using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_33 : TutorialState
{
	
}
