/*
 * Shows the right description panel with the step's first two text values. It reuses the panel
 * already found under the name TT_DescRight, or else creates the prefab at z -5 under the tutorial
 * parent and fills it the same way.
 */
using UnityEngine;

public class TT_DescRight : TT_Common
{
	public override void StartScript()
	{
		m_strObjName = "TT_DescRight";

		GameObject objDescRight = TutorialManager.Instance.GetObject( m_strObjName );
		if( objDescRight != null)
		{
			objDescRight.GetComponent<TP_DescRight>().SetDescRight( m_TutorialData.TT_TValue1, m_TutorialData.TT_TValue2 );
			return;
		}

		objDescRight = Instantiate( Resources.Load( "Prefab/Tutorial/TP_DescRight" ) ) as GameObject;
		objDescRight.transform.parent = TutorialManager.Instance.m_ParentCurObject.transform;
		objDescRight.transform.localPosition = Vector3.back * 5;
		objDescRight.transform.localScale = Vector3.one;
		objDescRight.name = m_strObjName;

		objDescRight.GetComponent<TP_DescRight>().SetDescRight( m_TutorialData.TT_TValue1, m_TutorialData.TT_TValue2 );
	}
}
