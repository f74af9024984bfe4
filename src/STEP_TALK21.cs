using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK21 : TutorialState
{

}
