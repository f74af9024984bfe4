using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH_4_4 : TutorialState
{

}
