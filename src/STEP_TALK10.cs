using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK10 : TutorialState
{

}
