/*
 * When its script starts, asks TutorialManager to clear the current tutorial object.
 */
using UnityEngine;

//---------------------------------------------------------
public class TT_AllDestroy : TT_Common
{
	//---------------------------------------------------------
	public override void StartScript()
	{		
		SingletonBehaviour<TutorialManager>.Instance.ClearCurrentObject();
	}	
}
