using UnityEngine;

//---------------------------------------------------------
public class STEP_MISSION9 : TutorialState
{

}
