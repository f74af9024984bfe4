using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_28 : TutorialState
{
	
}
