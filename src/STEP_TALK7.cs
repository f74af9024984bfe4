using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK7 : TutorialState
{

}
