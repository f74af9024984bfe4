/*
 * Main-scene waking jumps to step 199 or 178 depending on whether match 10103 info exists.
 * Battle-scene waking stops card ATB and the round tick, and Update reapplies that stop every
 * frame.
 */
using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH_3_18 : TutorialState
{
	//---------------------------------------------------------
	private void Awake()
	{
		if( SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.MAIN )
		{
			if( Singleton<MatchManager>.Instance.GetMatchInfo( 10103 ) != null )
				SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep( 199 );
			else
				SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep( 178 );
		}
		else if( SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.BATTLE  )
		{
			CardPanelManager.Instance.SetStopAllCardATB();
			BattlePlayManager.Instance.SetRoundTick( false );
		}
	}

	//---------------------------------------------------------
	private void Update()
	{
		if( SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene != eSCENE.BATTLE )
			return;
		CardPanelManager.Instance.SetStopAllCardATB();
		BattlePlayManager.Instance.SetRoundTick( false );
		// FindActionOrder is forced false on the turn-start state only when that component exists
		// on the battle scene manager.
		if( BattleSceneManager.Instance.GetComponent<BattleState_TurnStart>() != null )
			BattleSceneManager.Instance.GetComponent<BattleState_TurnStart>().FindActionOrder = false;
	}
}
