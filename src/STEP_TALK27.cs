using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK27 : TutorialState
{

}
