using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK42 : TutorialState
{

}
