using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH_4_3 : TutorialState
{

}
