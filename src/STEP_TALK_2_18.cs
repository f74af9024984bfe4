using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_18 : TutorialState
{
	
}
