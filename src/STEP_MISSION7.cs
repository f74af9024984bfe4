using UnityEngine;

//---------------------------------------------------------
public class STEP_MISSION7 : TutorialState
{

}
