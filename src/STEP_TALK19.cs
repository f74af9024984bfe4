using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK19 : TutorialState
{

}
