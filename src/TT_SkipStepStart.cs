/*
 * Creates the skip-step prefab once under the tutorial parent, named TT_SkipStep so that
 * TT_SkipStepEnd can find and remove it.
 */
using UnityEngine;

public class TT_SkipStepStart : TT_Common
{
public override void StartScript()
	{
		m_strObjName = "TT_SkipStep";

		GameObject objSkip = TutorialManager.Instance.GetObject( m_strObjName );
		if( objSkip != null)
		{
			return;
		}
		objSkip = Instantiate( Resources.Load( "Prefab/Tutorial/TP_SkipStep" ) ) as GameObject;
		objSkip.transform.parent = TutorialManager.Instance.m_ParentCurObject.transform;
		// Works out to the local position (460, 280, -1).
		objSkip.transform.localPosition = Vector3.right * (480-20) + Vector3.up * (330-50) + Vector3.back;
		objSkip.transform.localScale = Vector3.one;
		objSkip.name = m_strObjName;
	}
}
