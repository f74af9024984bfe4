/*
 * Sets the gray left image from the step's first text value on the object named TT_ImgLeftGray.
 * When that object is missing, the prefab is created under the tutorial parent at z -2, against -1
 * for TT_ImgLeft.
 */
using UnityEngine;

public class TT_ImgLeftGray : TT_Common
{
	public override void StartScript()
	{
		m_strObjName = "TT_ImgLeftGray";

		GameObject objImgLeftGray = TutorialManager.Instance.GetObject( m_strObjName );
		if( objImgLeftGray != null)
		{
			objImgLeftGray.GetComponent<TP_ImgLeftGray>().SetImgLeftGray( m_TutorialData.TT_TValue1 );
			return;
		}

		objImgLeftGray = Instantiate( Resources.Load( "Prefab/Tutorial/TP_ImgLeftGray" ) ) as GameObject;
		objImgLeftGray.transform.parent = TutorialManager.Instance.m_ParentCurObject.transform;
		objImgLeftGray.transform.localPosition = Vector3.back * 2;
		objImgLeftGray.transform.localScale = Vector3.one;
		objImgLeftGray.name = m_strObjName;

		objImgLeftGray.GetComponent<TP_ImgLeftGray>().SetImgLeftGray( m_TutorialData.TT_TValue1 );
	}
}
