using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK16 : TutorialState
{

}
