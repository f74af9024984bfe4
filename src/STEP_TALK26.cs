using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK26 : TutorialState
{

}
