using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH_3_4 : TutorialState
{

}
