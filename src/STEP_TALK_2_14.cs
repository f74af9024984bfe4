using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_14 : TutorialState
{
	
}
