/*
 * Sets the gray right image from the step's first text value on the object named TT_ImgRightGray.
 * When that object is missing, the prefab is created under the tutorial parent at z -2, against -1
 * for TT_ImgRight.
 */
using UnityEngine;

public class TT_ImgRightGray : TT_Common
{
	public override void StartScript()
	{
		m_strObjName = "TT_ImgRightGray";

		GameObject objImgRightGray = TutorialManager.Instance.GetObject( m_strObjName );
		if( objImgRightGray != null)
		{
			objImgRightGray.GetComponent<TP_ImgRightGray>().SetImgRightGray( m_TutorialData.TT_TValue1 );
			return;
		}

		objImgRightGray = Instantiate( Resources.Load( "Prefab/Tutorial/TP_ImgRightGray" ) ) as GameObject;
		objImgRightGray.transform.parent = TutorialManager.Instance.m_ParentCurObject.transform;
		objImgRightGray.transform.localPosition = Vector3.back * 2;
		objImgRightGray.transform.localScale = Vector3.one;
		objImgRightGray.name = m_strObjName;

		objImgRightGray.GetComponent<TP_ImgRightGray>().SetImgRightGray( m_TutorialData.TT_TValue1 );
	}
}
