/*
 * In battle, every physics step reapplies the stop on all card ATB and on the round tick; in other
 * scenes it returns at once.
 */
using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH_3_11 : TutorialState
{
	//---------------------------------------------------------
	private void FixedUpdate()
	{
		if( SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene != eSCENE.BATTLE )
			return;
		CardPanelManager.Instance.SetStopAllCardATB();
		BattlePlayManager.Instance.SetRoundTick( false );
	}
}
