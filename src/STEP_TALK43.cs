using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK43 : TutorialState
{

}
