using UnityEngine;

//---------------------------------------------------------
public class STEP_MISSION2 : TutorialState
{

}
