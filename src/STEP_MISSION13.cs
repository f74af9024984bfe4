using UnityEngine;

//---------------------------------------------------------
public class STEP_MISSION13 : TutorialState
{

}
