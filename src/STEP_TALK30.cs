using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK30 : TutorialState
{

}
