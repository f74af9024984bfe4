using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK39 : TutorialState
{

}
