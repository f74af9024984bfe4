/*
 * On waking in the battle scene, stops every card's ATB and the round tick once; outside battle,
 * it does nothing.
 */
using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH_4_11 : TutorialState
{
	//---------------------------------------------------------
	private void Awake()
	{
		if( SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.BATTLE )
		{
			CardPanelManager.Instance.SetStopAllCardATB();
			BattlePlayManager.Instance.SetRoundTick( false );
		}	
	}
}
