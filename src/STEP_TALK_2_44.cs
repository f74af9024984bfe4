using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_44 : TutorialState
{
	
}
