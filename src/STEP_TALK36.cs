using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK36 : TutorialState
{

}
