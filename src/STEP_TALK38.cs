using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK38 : TutorialState
{

}
