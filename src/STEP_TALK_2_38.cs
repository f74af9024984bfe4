using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_38 : TutorialState
{
	
}
