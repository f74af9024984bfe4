/*
 * On waking, restarts every card's ATB and the round tick without any scene check, then hides the
 * tutorial's current object.
 */
using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH_3_12 : TutorialState
{
	//---------------------------------------------------------
	private void Awake()
	{
		CardPanelManager.Instance.SetStartAllCardATB();
		BattlePlayManager.Instance.SetRoundTick( true );
		ShowState( false );
	}
}
