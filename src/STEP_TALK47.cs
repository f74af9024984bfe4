using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK47 : TutorialState
{

}
