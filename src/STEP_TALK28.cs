using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK28 : TutorialState
{

}
