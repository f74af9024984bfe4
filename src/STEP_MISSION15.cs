using UnityEngine;

//---------------------------------------------------------
public class STEP_MISSION15 : TutorialState
{

}
