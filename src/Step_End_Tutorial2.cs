/*
 * Tutorial step class adding nothing to what TutorialState already provides.
 */
using UnityEngine;

public class STEP_END_TUTORIAL2 : TutorialState
{
}
