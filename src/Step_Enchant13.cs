/*
 * On Awake, sets the tutorial step to 177 when the main scene is loaded.
 */
using UnityEngine;

public class STEP_ENCHANT13 : TutorialState 
{
	void Awake()
    {
        if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.MAIN)
            SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep( 177 );
	}
}
