using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_15 : TutorialState
{
	
}
