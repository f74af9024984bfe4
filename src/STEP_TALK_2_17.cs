using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_17 : TutorialState
{
	
}
