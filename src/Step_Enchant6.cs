/*
 * Tutorial step that hides itself through ShowState(false) on any physics tick where the
 * card-management subscene is missing.
 */
using UnityEngine;

public class STEP_ENCHANT6 : TutorialState
{
	void FixedUpdate()
	{
        Transform parent = SingletonBehaviour<TutorialManager>.Instance.transform.parent;
        Transform getScene = parent.Find("SubScene_CardManage");
        if (getScene == null)
		{
			ShowState(false);
			return;
		}
	}
}
