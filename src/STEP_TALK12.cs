using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK12 : TutorialState
{

}
