using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_19 : TutorialState
{
	
}
