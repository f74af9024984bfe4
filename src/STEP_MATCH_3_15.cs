using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH_3_15 : TutorialState
{

}
