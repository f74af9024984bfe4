using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH_4_1 : TutorialState
{

}
