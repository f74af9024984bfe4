using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK18 : TutorialState
{

}
