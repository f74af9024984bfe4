/*
 * In the main scene, redirects the tutorial to step 248 when match 10201 info exists, otherwise to
 * 227; other scenes are left unchanged.
 */
using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH_4_19 : TutorialState
{
	//---------------------------------------------------------
	private void Awake()
	{
		if( SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.MAIN )
		{
			if( Singleton<MatchManager>.Instance.GetMatchInfo( 10201 ) != null )
				SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep( 248 );
			else
				SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep( 227 );
		}	
	}

	//---------------------------------------------------------
	public override void ExecuteException()
	{
		// The exception path advances the tutorial by one step.
		SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
	}
}
