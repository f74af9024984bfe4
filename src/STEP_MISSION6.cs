using UnityEngine;

//---------------------------------------------------------
public class STEP_MISSION6 : TutorialState
{

}
