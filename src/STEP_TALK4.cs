using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK4 : TutorialState
{

}
