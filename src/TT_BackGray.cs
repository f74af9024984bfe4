/*
 * Creates the gray backdrop prefab under the tutorial parent at zero local offset, only if no
 * object named TT_BackGray exists yet; a later run finds it and does nothing.
 */
using UnityEngine;

public class TT_BackGray : TT_Common
{
	public override void StartScript()
	{
		m_strObjName = "TT_BackGray";

		GameObject objBackGray = TutorialManager.Instance.GetObject( m_strObjName );
		if( objBackGray != null)
		{
			return;
		}

		objBackGray = Instantiate( Resources.Load( "Prefab/Tutorial/TP_BackGray" ) ) as GameObject;
		objBackGray.transform.parent = TutorialManager.Instance.m_ParentCurObject.transform;
		objBackGray.transform.localPosition = Vector3.zero;
		objBackGray.transform.localScale = Vector3.one;
		objBackGray.name = m_strObjName;
	}
}
