using UnityEngine;

//---------------------------------------------------------
public class STEP_TALK1 : TutorialState
{
	//---------------------------------------------------------
	private void Awake()
	{

	}
}
