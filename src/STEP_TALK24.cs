using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK24 : TutorialState
{

}
