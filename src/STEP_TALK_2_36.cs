using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_36 : TutorialState
{
	
}
