using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH_3_6 : TutorialState
{

}
