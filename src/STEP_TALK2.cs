using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK2 : TutorialState
{

}
