using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK23 : TutorialState
{

}
