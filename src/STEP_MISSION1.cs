/*
 * When m_PlayStartChapterType is 0 or the start content is NOTHING, clears the tutorial's current
 * object and jumps to step 264; otherwise, nothing happens.
 */
using UnityEngine;

//---------------------------------------------------------
public class STEP_MISSION1 : TutorialState
{
	//---------------------------------------------------------
	private void Awake()
	{
		//튜토리얼
		if( Singleton<MatchManager>.Instance.m_PlayStartChapterType == 0 ||
		    Singleton<MatchManager>.Instance.m_PlayStartContent == eCONTENT.NOTHING )
		{
			SingletonBehaviour<TutorialManager>.Instance.ClearCurrentObject();
			SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep( 264 );
		}
	}
}
