using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK41 : TutorialState
{

}
