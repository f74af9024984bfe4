using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK11 : TutorialState
{

}
