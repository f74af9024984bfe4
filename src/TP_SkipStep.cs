/*
 * Button handler that asks TutorialManager to skip the current tutorial step.
 */
using UnityEngine;

public class TP_SkipStep : MonoBehaviour
{
	void SkipBtnClick()
	{
		SingletonBehaviour<TutorialManager>.Instance.SetSkipStep();
	}
}
