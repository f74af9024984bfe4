using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK3 : TutorialState
{

}
