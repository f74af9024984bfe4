using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH7 : TutorialState
{

}
