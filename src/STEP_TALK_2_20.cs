using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_20 : TutorialState
{
	
}
