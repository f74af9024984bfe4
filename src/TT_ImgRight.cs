/*
 * Sets the right image from the step's first text value. It reuses the object named TT_ImgRight if
 * present, or else creates its prefab at z -1 under the tutorial parent and sets it the same way.
 */
using UnityEngine;

public class TT_ImgRight : TT_Common
{
	public override void StartScript()
	{
		m_strObjName = "TT_ImgRight";

		GameObject objImgRight = TutorialManager.Instance.GetObject( m_strObjName );
		if( objImgRight != null)
		{
			objImgRight.GetComponent<TP_ImgRight>().SetImgRight( m_TutorialData.TT_TValue1 );
			return;
		}

		objImgRight = Instantiate( Resources.Load( "Prefab/Tutorial/TP_ImgRight" ) ) as GameObject;
		objImgRight.transform.parent = TutorialManager.Instance.m_ParentCurObject.transform;
		objImgRight.transform.localPosition = Vector3.back * 1;
		objImgRight.transform.localScale = Vector3.one;
		objImgRight.name = m_strObjName;

		objImgRight.GetComponent<TP_ImgRight>().SetImgRight( m_TutorialData.TT_TValue1 );
	}
}
