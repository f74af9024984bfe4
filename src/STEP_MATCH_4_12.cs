/*
 * Hides the current tutorial object, then restarts the round tick and card ATB. If the ball-owning
 * card belongs to the user, the restart happens only when bPressKickOff is true.
 */
using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH_4_12 : TutorialState
{
	private void Awake()
	{
		ShowState( false );

		if( ((User)BattlePlayManager.Instance.BallOwnCard.m_Owner) == Singleton<BattleInfo>.Instance.UserPlayer )
		{
			if( CommandPanelManager.Instance.bPressKickOff == true )
			{
				BattlePlayManager.Instance.SetRoundTick( true );
				CardPanelManager.Instance.SetStartAllCardATB();
			}
		}
		else
		{
			BattlePlayManager.Instance.SetRoundTick( true );
			CardPanelManager.Instance.SetStartAllCardATB();
		}
	}
}
