using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK48 : TutorialState
{

}
