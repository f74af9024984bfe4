/*
 * Puts the touch-screen prefab under the tutorial parent once, then sets the SetPossibleBG area.
 * If the step has a delay, the 1140 by 640 area is set at once. Without a delay, the area is first
 * set to zero size and widened to 1140 by 640 after 0.3 seconds. Disabling this component also
 * restores the 1140 by 640 area.
 */
using System.Collections;
using UnityEngine;

public class TT_TouchScreen : TT_Common
{
	/// <summary>
	/// Seconds that the area stays at zero size when the step has no delay.
	/// </summary>
	const float c_fInputDelay = 0.3f;

	void OnDisable()
	{
		Vector3 CenterPos = new Vector3( 0, 0, -1 );
		TutorialManager.Instance.SetPossibleBG( CenterPos, 1140, 640 );
	}

	public override void StartScript()
	{
		m_strObjName = "TT_TouchScreen";
		GameObject objTouchPange = TutorialManager.Instance.GetObject( m_strObjName );
		if( objTouchPange != null)
		{
			SetExceptionPossible();
		}
		else
		{
			objTouchPange = Instantiate( Resources.Load( "Prefab/Tutorial/TP_TouchScreen" ) ) as GameObject;
			objTouchPange.transform.parent = TutorialManager.Instance.m_ParentCurObject.transform;
			objTouchPange.transform.localPosition = Vector3.back;
			objTouchPange.transform.localScale = Vector3.one;
			objTouchPange.name = m_strObjName;
			SetExceptionPossible();
		}
	}

	void SetExceptionPossible()
	{
		if( m_fDelayTime <= 0)
		{
			Vector3 CenterPoint2 = new Vector3( 0, 0, -1 );
			TutorialManager.Instance.SetPossibleBG( CenterPoint2, 0, 0 );
			StartCoroutine( InputDelayException() );
		}
		else
		{
			Vector3 CenterPoint = new Vector3( 0, 0, -1 );
			TutorialManager.Instance.SetPossibleBG( CenterPoint, 1140, 640 );
		}
	}

	IEnumerator InputDelayException()
	{
		yield return new WaitForSeconds( c_fInputDelay );
		Vector3 CenterPos = new Vector3( 0, 0, -1 );
		TutorialManager.Instance.SetPossibleBG( CenterPos, 1140, 640 );
	}
}
