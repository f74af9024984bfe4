using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK5 : TutorialState
{

}
