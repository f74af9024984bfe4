using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK33 : TutorialState
{

}
