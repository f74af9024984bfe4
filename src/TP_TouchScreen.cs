/*
 * Touch handler that advances the tutorial through TutorialManager.SetNextStep.
 */
using UnityEngine;

public class TP_TouchScreen : MonoBehaviour
{
	void ScreenTouch()
	{
		SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
	}
}
