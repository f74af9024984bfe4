using UnityEngine;

//---------------------------------------------------------
public class STEP_MISSION12 : TutorialState
{

}
