using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK17 : TutorialState
{

}
