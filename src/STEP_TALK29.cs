using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK29 : TutorialState
{

}
