/*
 * On waking, hides the current object and restarts card ATB and the round tick. In battle, each
 * physics step then keeps FindActionOrder cleared on the turn-start state when it exists.
 */
using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH_4_7 : TutorialState
{
	//---------------------------------------------------------
	private void Awake()
	{
		ShowState( false );
		CardPanelManager.Instance.SetStartAllCardATB();
		BattlePlayManager.Instance.SetRoundTick( true );
	}

	//---------------------------------------------------------
	private void FixedUpdate()
	{
		if( SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene != eSCENE.BATTLE )
			return;
		if( BattleSceneManager.Instance.GetComponent<BattleState_TurnStart>() != null )
			BattleSceneManager.Instance.GetComponent<BattleState_TurnStart>().FindActionOrder = false;
	}
}
