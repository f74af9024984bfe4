using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK35 : TutorialState
{

}
