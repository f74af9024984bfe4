using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_7 : TutorialState
{
	
}
