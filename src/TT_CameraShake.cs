/*
 * Makes sure the tutorial parent carries a CCameraShake component, adding one by name if absent,
 * then enables it and starts a shake.
 */
using UnityEngine;

public class TT_CameraShake : TT_Common
{
	public override void StartScript()
	{
		CCameraShake components = TutorialManager.Instance.m_ParentCurObject.GetComponent<CCameraShake>();
		if( components == null)
		{
			TutorialManager.Instance.m_ParentCurObject.AddComponent( "CCameraShake" );
		}
		TutorialManager.Instance.m_ParentCurObject.GetComponent<CCameraShake>().enabled = true;
		TutorialManager.Instance.m_ParentCurObject.GetComponent<CCameraShake>().Shake( false );
	}
}
