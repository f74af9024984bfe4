using UnityEngine;

//---------------------------------------------------------
public class STEP_MISSION8 : TutorialState
{

}
