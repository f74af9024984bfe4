/*
 * Tutorial step class adding nothing to what TutorialState already provides.
 */
using UnityEngine;


public class STEP_ENDMATCH_3_5 : TutorialState 
{
 
}
