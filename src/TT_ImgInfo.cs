/*
 * Records TT_ImgInfo as the object name and looks that object up through TutorialManager.
 */
using UnityEngine;

public class TT_ImgInfo : TT_Common
{
	public override void StartScript()
	{
		m_strObjName = "TT_ImgInfo";

		GameObject objImgInfo = TutorialManager.Instance.GetObject( m_strObjName );
		if( objImgInfo != null)
		{
			return;
		}
	}
}
