/*
 * Each FixedUpdate in the battle scene stops all card ATB and the round tick again, keeping the
 * freeze for as long as the component is enabled.
 */
using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH_4_10 : TutorialState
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
