using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK34 : TutorialState
{

}
