using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH_4_16 : TutorialState
{

}
