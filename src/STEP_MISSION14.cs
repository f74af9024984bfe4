using UnityEngine;

//---------------------------------------------------------
public class STEP_MISSION14 : TutorialState
{

}
