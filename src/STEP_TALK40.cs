using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK40 : TutorialState
{

}
