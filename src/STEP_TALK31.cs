using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK31 : TutorialState
{

}
