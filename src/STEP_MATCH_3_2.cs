using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH_3_2 : TutorialState
{

}
