using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_35 : TutorialState
{
	
}
