using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK13 : TutorialState
{

}
