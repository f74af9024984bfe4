using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK25 : TutorialState
{

}
