using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_37 : TutorialState
{
	
}
