using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_16 : TutorialState
{
	
}
