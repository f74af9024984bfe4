using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK15 : TutorialState
{

}
