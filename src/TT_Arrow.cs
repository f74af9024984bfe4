/*
 * Places the shared tutorial arrow for a step. It parses x, y and z-rotation from the step's first
 * three text values, reuses an existing arrow or creates the arrow prefab under the tutorial
 * parent, and shows the black mask panel until this component is disabled.
 */
using UnityEngine;

public class TT_Arrow : TT_Common
{
	public override void StartScript()
	{
		m_strObjName = "TT_Arrow";
		Vector3 CenterPos;

		//ここのデータ宣言は別にファンクションにしなくても直入すればいい
		float fPosX = float.Parse(m_TutorialData.TT_TValue1.ToString() );
		float fPosY = float.Parse(m_TutorialData.TT_TValue2.ToString() );
		float fRotZ = float.Parse(m_TutorialData.TT_TValue3.ToString() );

		GameObject objArrow = TutorialManager.Instance.GetObject( m_strObjName );
		if( objArrow != null)
		{
			CenterPos = new Vector3(fPosX, fPosY, -100);
			objArrow.GetComponent<TP_Arrow>().SetPosAndRot(CenterPos, fRotZ );
			TutorialManager.Instance.SetShowBlackMaskPanel(true);
		}
		else
		{
			// The arrow is named with m_strObjName, so a later step looking up the same name finds
			// and reuses it.
			objArrow = Instantiate( Resources.Load( "Prefab/Tutorial/TP_Arrow" ) ) as GameObject;
			objArrow.transform.parent = TutorialManager.Instance.m_ParentCurObject.transform;
			objArrow.transform.localPosition = Vector3.back * 6;
			objArrow.transform.localScale = Vector3.one;
			objArrow.name = m_strObjName;

			CenterPos = new Vector3( fPosX, fPosY, -100 );
			objArrow.GetComponent<TP_Arrow>().SetPosAndRot( CenterPos, fRotZ );
			TutorialManager.Instance.SetShowBlackMaskPanel( true );
		}
	}

	void OnDisable()
	{
		TutorialManager.Instance.SetShowBlackMaskPanel( false );
	}
}
