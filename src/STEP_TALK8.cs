using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK8 : TutorialState
{

}
