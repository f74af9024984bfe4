using UnityEngine;

//---------------------------------------------------------
public class STEP_MISSION5 : TutorialState
{

}
