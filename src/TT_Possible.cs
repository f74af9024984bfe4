/*
 * Passes SetPossibleBG a centre and size parsed from the step's four text values, taken as x, y,
 * width and height, with z fixed at -1.
 */
using UnityEngine;

public class TT_Possible : TT_Common
{
public override void StartScript()
	{
		//ここのデータ宣言は別にファンクションにしなくても直入すればいい
		float fPosX = float.Parse(m_TutorialData.TT_TValue1.ToString() );
		float fPosY = float.Parse(m_TutorialData.TT_TValue2.ToString() );
		float fWidth = float.Parse(m_TutorialData.TT_TValue3.ToString() );
		float fHeight = float.Parse(m_TutorialData.TT_TValue4.ToString() );

		Vector3 CenterPos = new Vector3( fPosX, fPosY, -1 );
		TutorialManager.Instance.SetPossibleBG( CenterPos, fWidth, fHeight );
	}
}
