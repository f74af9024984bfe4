/*
 * On waking in the main scene, redirects the tutorial to step 163 when MatchManager has info for
 * match 10102, otherwise to step 132; other scenes are left alone.
 */
using UnityEngine;


//---------------------------------------------------------
public class STEP_MATCH14 : TutorialState
{
	//---------------------------------------------------------
	private void Awake()
	{
		if( SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.MAIN )
		{
			if( Singleton<MatchManager>.Instance.GetMatchInfo( 10102 ) != null )
				SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep( 163 );
			else
				SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep( 132 );
		}
	}
}
