using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK_2_43 : TutorialState
{
	
}
