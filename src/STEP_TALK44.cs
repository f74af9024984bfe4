using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK44 : TutorialState
{

}
