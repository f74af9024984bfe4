using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_40 : TutorialState
{
	
}
