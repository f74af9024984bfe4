using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH6 : TutorialState
{

}
