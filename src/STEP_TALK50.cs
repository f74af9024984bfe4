using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK50 : TutorialState
{

}
