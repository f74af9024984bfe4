/*
 * Shows the left description panel with the step's first two text values. It reuses the panel
 * already found under the name TT_DescLeft, or else creates the prefab at z -5 under the tutorial
 * parent and fills it the same way.
 */
using UnityEngine;

public class TT_DescLeft : TT_Common
{
	public override void StartScript()
	{
		m_strObjName = "TT_DescLeft";

		GameObject objDescLeft = TutorialManager.Instance.GetObject( m_strObjName );
		if( objDescLeft != null)
		{
			objDescLeft.GetComponent<TP_DescLeft>().SetDescLeft( m_TutorialData.TT_TValue1, m_TutorialData.TT_TValue2 );
			return;
		}


		objDescLeft = Instantiate( Resources.Load( "Prefab/Tutorial/TP_DescLeft" ) ) as GameObject;
		objDescLeft.transform.parent = TutorialManager.Instance.m_ParentCurObject.transform;
		objDescLeft.transform.localPosition = Vector3.back * 5;
		objDescLeft.transform.localScale = Vector3.one;
		objDescLeft.name = m_strObjName;

		objDescLeft.GetComponent<TP_DescLeft>().SetDescLeft( m_TutorialData.TT_TValue1, m_TutorialData.TT_TValue2 );
	}
}
