/*
 * Sets the left image from the step's first text value. It reuses the object named TT_ImgLeft if
 * present, or else creates its prefab at z -1 under the tutorial parent and sets it the same way.
 */
using UnityEngine;

public class TT_ImgLeft : TT_Common
{
	public override void StartScript()
	{
		m_strObjName = "TT_ImgLeft";

		GameObject objImgLeft = TutorialManager.Instance.GetObject( m_strObjName );
		if( objImgLeft != null)
		{
			objImgLeft.GetComponent<TP_ImgLeft>().SetImgLeft( m_TutorialData.TT_TValue1 );
			return;
		}

		objImgLeft = Instantiate( Resources.Load( "Prefab/Tutorial/TP_ImgLeft" ) ) as GameObject;
		objImgLeft.transform.parent = TutorialManager.Instance.m_ParentCurObject.transform;
		objImgLeft.transform.localPosition = Vector3.back * 1;
		objImgLeft.transform.localScale = Vector3.one;
		objImgLeft.name = m_strObjName;

		objImgLeft.GetComponent<TP_ImgLeft>().SetImgLeft( m_TutorialData.TT_TValue1 );
	}
}
