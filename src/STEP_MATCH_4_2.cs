using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH_4_2 : TutorialState
{

}
