using UnityEngine;

//---------------------------------------------------------
public class STEP_MISSION11 : TutorialState
{

}
