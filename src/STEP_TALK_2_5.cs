using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_5 : TutorialState
{
	
}
