/*
 * On waking, turns FindActionOrder back on for the turn-start state if that state exists. It then
 * shows or hides the current tutorial object to match whether the command parent is active.
 */
using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH_4_13 : TutorialState
{
	//---------------------------------------------------------
	private void Awake()
	{
		if( BattleSceneManager.Instance.GetComponent<BattleState_TurnStart>() != null )
			BattleSceneManager.Instance.GetComponent<BattleState_TurnStart>().FindActionOrder = true;

		if( CommandPanelManager.Instance.ParentCommand.gameObject.activeSelf == true )
			ShowState( true );
		else
			ShowState( false );
	}
}
