using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK6 : TutorialState
{

}
