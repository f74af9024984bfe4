using UnityEngine;

//---------------------------------------------------------
public class STEP_MISSION10 : TutorialState
{

}
