using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH_3_7 : TutorialState
{
}
