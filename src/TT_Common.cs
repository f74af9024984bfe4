/*
 * Base for the tutorial step actions. SetTutorialData must run before StartComponent, since it
 * stores the step record and derives the delay. StartComponent then calls the overridden
 * StartScript at once, or later through Invoke, and NextStep requests step TT_Step + 1.
 */
using UnityEngine;

public class TT_Common : MonoBehaviour
{
	protected const float c_fCommandWidth = 120;
	protected const float c_fCommandHeight = 120;

	protected Tutorial m_TutorialData;
	protected float m_fDelayTime;

	protected string m_strObjName;

	public Tutorial TutorialData
	{
		get{ return m_TutorialData; }
	}


	public void SetTutorialData(Tutorial TutorialData)
	{
		m_TutorialData = TutorialData;
		// TT_Delay is taken as milliseconds: 1500 becomes 1.5 seconds, and zero or less runs
		// StartScript at once.
		m_fDelayTime = m_TutorialData.TT_Delay * 0.001f;
	}

	public void StartComponent()
	{
		if( m_fDelayTime <= 0)
		{
			StartScript();
		}
		else
		{
			Invoke( "StartScript", m_fDelayTime );
		}
	}


	public virtual void StartScript()
	{
	}

	public virtual void EndTutorial()
	{
	}


	public virtual void NextStep()
	{
		TutorialManager.Instance.SetTutorialStep( m_TutorialData.TT_Step + 1);
	}
}
