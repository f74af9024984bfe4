/*
 * In battle, turns FindActionOrder back on for the turn-start state. It also restarts card ATB and
 * the round tick once the user player stands at POS_DF. In the main scene, it redirects to step
 * 199 or 178 depending on match 10103 info.
 */
using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH_3_19 : TutorialState
{
	/// <summary>
	/// Set once ATB has been restarted, so the restart runs at most once across Awake and Update.
	/// </summary>
	private bool StartATBCheck = false;
	
	private void Awake()
	{
		if( SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.BATTLE  )
		{
			if( BattleSceneManager.Instance.GetComponent<BattleState_TurnStart>() != null )
				BattleSceneManager.Instance.GetComponent<BattleState_TurnStart>().FindActionOrder = true;
			
			if( StartATBCheck == false &&
			   Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_DF  )
			{
				CardPanelManager.Instance.SetStartAllCardATB();
				BattlePlayManager.Instance.SetRoundTick( true );
				StartATBCheck = true;
			} 
		}
		
		if( SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.MAIN )
		{
			if( Singleton<MatchManager>.Instance.GetMatchInfo( 10103 ) != null )
				SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep( 199 );
			else
				SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep( 178 );
		}
	}
	
	private void Update()
	{
		if( SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene != eSCENE.BATTLE )
			return;
		// Update keeps checking the position because the user may reach POS_DF only after Awake
		// has run.
		if( StartATBCheck == false &&
		   Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_DF  )
		{
			CardPanelManager.Instance.SetStartAllCardATB();
			BattlePlayManager.Instance.SetRoundTick( true );
			StartATBCheck = true;
		} 
	}
	
	/// <summary>
	/// The exception path advances the tutorial by one step.
	/// </summary>
	public override void ExecuteException()
	{
		SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
	}	
}
