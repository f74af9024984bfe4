using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK22 : TutorialState
{

}
