/*
 * Destroys the object named TT_SkipStep, which TT_SkipStepStart creates, if it exists.
 */
using UnityEngine;

public class TT_SkipStepEnd : TT_Common
{
	public override void StartScript()
	{
		m_strObjName = "TT_SkipStep";

		GameObject objSkip = TutorialManager.Instance.GetObject( m_strObjName );
		if( objSkip != null)
		{
			GameObject.Destroy( objSkip );
		}
	}
}
