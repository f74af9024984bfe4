using UnityEngine;

//---------------------------------------------------------
public class STEP_MISSION4 : TutorialState
{

}
