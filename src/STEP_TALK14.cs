using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK14 : TutorialState
{

}
