using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK9 : TutorialState
{

}
