/*
 * Tutorial step that, on Awake, instantiates its prefab under TutorialManager's current-object
 * parent at local z -5 and unit scale.
 */
using UnityEngine;

public class STEP_CHARACTER_SEL : TutorialState
{
	void Awake()
	{
		GameObject obj = Instantiate(Resources.Load("Prefab/Tutorial/STEP_CHARACTER_SEL")) as GameObject;

		obj.transform.parent = SingletonBehaviour<TutorialManager>.Instance.m_ParentCurObject.transform;
		obj.transform.localPosition = Vector3.back * 5.0f;
		obj.transform.localScale = Vector3.one;
	}
}
