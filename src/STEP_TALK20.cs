using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK20 : TutorialState
{

}
