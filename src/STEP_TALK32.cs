using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK32 : TutorialState
{

}
