/*
 * While enabled in the battle scene, each physics tick stops every card's ATB, halts the round
 * tick and disables the CommandPass button's collider.
 */
using UnityEngine;


//---------------------------------------------------------
public class STEP_MATCH9 : TutorialState
{
	private void FixedUpdate()
	{
		if( SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene != eSCENE.BATTLE )
			return;
		CardPanelManager.Instance.SetStopAllCardATB();
		BattlePlayManager.Instance.SetRoundTick( false );

		// The button is reached only once the command parent exists. Before that, only ATB and the
		// round tick are frozen.
		if( CommandPanelManager.Instance.ParentCommand != null )
		{
			GameObject container3		= CommandPanelManager.Instance.ParentCommand.Find( "CommandPass" ).Find( "BattleCommandBtn" ).gameObject;
			BoxCollider collider3		= container3.GetComponent<BoxCollider>();			
			collider3.enabled			= false;
		}
	}
}
