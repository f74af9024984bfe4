using UnityEngine;

//---------------------------------------------------------
public class STEP_MISSION16 : TutorialState
{

}
