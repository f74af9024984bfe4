using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK49 : TutorialState
{

}
