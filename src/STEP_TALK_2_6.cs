using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_6 : TutorialState
{
	
}
