using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH_3_14 : TutorialState
{

}
