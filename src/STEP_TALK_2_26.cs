using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_26 : TutorialState
{
	
}
