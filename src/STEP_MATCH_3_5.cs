using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH_3_5 : TutorialState
{

}
