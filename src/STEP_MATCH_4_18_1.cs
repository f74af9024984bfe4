/*
 * In the main scene, redirects the tutorial to step 248 if match 10201 info exists, or to 227
 * otherwise; in any other scene, it hides the current object.
 */
using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH_4_18_1 : TutorialState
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
		else
			ShowState( false );
	}

	//---------------------------------------------------------
	public override void ExecuteException()
	{
		// The exception path advances the tutorial by one step instead of redirecting.
		SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
	}
}
