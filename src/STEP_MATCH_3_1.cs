using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH_3_1 : TutorialState
{

}
