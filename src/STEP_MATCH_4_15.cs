using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH_4_15 : TutorialState
{

}
