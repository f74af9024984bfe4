using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_24 : TutorialState
{
	
}
