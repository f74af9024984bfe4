/*
 * Creates the description image prefab under the tutorial parent at z -4, only if no object named
 * TT_DescImg exists yet; a second run does nothing.
 */
using UnityEngine;

public class TT_DescImg : TT_Common
{
	public override void StartScript()
	{
		m_strObjName = "TT_DescImg";

		GameObject objDescImg = TutorialManager.Instance.GetObject( m_strObjName );
		if( objDescImg != null)
		{
			return;
		}

		objDescImg = Instantiate( Resources.Load( "Prefab/Tutorial/TP_DescImg" ) ) as GameObject;
		objDescImg.transform.parent = TutorialManager.Instance.m_ParentCurObject.transform;
		objDescImg.transform.localPosition = Vector3.back * 4;
		objDescImg.transform.localScale = Vector3.one;
		objDescImg.name = m_strObjName;
	}
}
