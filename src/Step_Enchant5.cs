/*
 * Tutorial step that, on each physics tick, calls SetPossibleBG at the origin with 0, 0 outside
 * the card-management scene and with 1140, 640 inside it.
 */
using UnityEngine;

public class STEP_ENCHANT5 : TutorialState
{
	void FixedUpdate()
	{
        if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene != eSCENE.MAIN_CARDMANAGE)
        {
            SingletonBehaviour<TutorialManager>.Instance.SetPossibleBG(Vector3.zero, 0.0f, 0.0f);
            return;
        }
        else
        {
            SingletonBehaviour<TutorialManager>.Instance.SetPossibleBG(Vector3.zero, 1140, 640);
        }
	}
}
