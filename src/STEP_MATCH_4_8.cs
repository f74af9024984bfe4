/*
 * In the battle scene, each FixedUpdate stops all card ATB and the round tick again, keeping the
 * freeze while this step's component is enabled.
 */
using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH_4_8 : TutorialState
{
	//---------------------------------------------------------
	private void FixedUpdate()
	{
		if( SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.BATTLE )
		{
			CardPanelManager.Instance.SetStopAllCardATB();
			BattlePlayManager.Instance.SetRoundTick( false );
		}	
	}
}
