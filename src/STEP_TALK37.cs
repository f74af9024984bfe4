using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK37 : TutorialState
{

}
