using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH_3_9 : TutorialState
{
	//---------------------------------------------------------
	private void FixedUpdate()
	{
		// Keeps card timers and the round clock paused for every fixed step.
		CardPanelManager.Instance.SetStopAllCardATB();
		BattlePlayManager.Instance.SetRoundTick( false );
	}
}
