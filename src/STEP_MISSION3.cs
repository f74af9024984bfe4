using UnityEngine;

//---------------------------------------------------------
public class STEP_MISSION3 : TutorialState
{

}
