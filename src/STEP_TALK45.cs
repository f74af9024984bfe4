using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK45 : TutorialState
{

}
