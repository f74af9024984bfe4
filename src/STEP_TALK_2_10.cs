using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_10 : TutorialState
{
	
}
