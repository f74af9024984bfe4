using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH_4_18 : TutorialState
{

}
