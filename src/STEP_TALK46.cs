using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK46 : TutorialState
{

}
