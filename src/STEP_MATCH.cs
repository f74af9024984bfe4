/*
 * Tutorial steps for the first regular matches. Battle steps pause play by stopping all card ATB
 * and the round tick, either on every fixed step or once in Awake; STEP_MATCH11_4 and
 * STEP_MATCH11_15 resume play and hide the step. STEP_MATCH10 and STEP_MATCH10_1 also switch the
 * battle command button's collider off and back on. The routing steps query MatchManager for match
 * info and jump with SetTutorialStep.
 */
using UnityEngine;
using EZUnitySWF;
using DataTable;

[System.ComponentModel.DescriptionAttribute("경기 1 첫번째스텝")]
public class STEP_MATCH1 : TutorialState
{	
	/// <summary>
	/// Jumps to step 163 only when info for match 10101 exists and its MatchStatus is not 0. With
	/// no info, or with status 0, the tutorial carries on from this step.
	/// </summary>
	void Awake()
	{		
		// 첫번째 경기를 완전히 끝낸게 아니면 무조건 진행한다.
		BasicMatch first_match = Singleton<MatchManager>.Instance.GetMatchInfo( 10101 );
		if ( first_match != null && first_match.MatchStatus != 0 )
		{
			TutorialManager.Instance.SetTutorialStep ( 163 );
		}
	}
}

[System.ComponentModel.DescriptionAttribute("경기단계설명 - 커맨드에 대한 설명")]
public class STEP_MATCH10 : TutorialState
{
	/// <summary>
	/// Runs on each fixed step in the battle scene, so the command button stays disabled for the
	/// whole step. ParentCommand is null-checked, but the CommandPass and BattleCommandBtn children
	/// must exist once it is set.
	/// </summary>
	void FixedUpdate()
	{
		if ( (int)LoadSceneManager.Instance.eLoadScene != (int)eSCENE.BATTLE )
			return;
		CardPanelManager.Instance.SetStopAllCardATB ( );
		BattlePlayManager.Instance.SetRoundTick( false );

		if( CommandPanelManager.Instance.ParentCommand != null )
		{
			CommandPanelManager.Instance.ParentCommand.FindChild ( "CommandPass" ).FindChild ( "BattleCommandBtn" ).GetComponent<BoxCollider>().enabled = false;
		}
	}
}
[System.ComponentModel.DescriptionAttribute("경기단계설명 - 커맨드에 대한 설명")]
public class STEP_MATCH10_1 : TutorialState
{	
	/// <summary>
	/// The same pause as STEP_MATCH10, but it turns the battle command button's collider back on.
	/// </summary>
	void FixedUpdate()
	{
		if ( (int)LoadSceneManager.Instance.eLoadScene != (int)eSCENE.BATTLE )
			return;
		CardPanelManager.Instance.SetStopAllCardATB ( );
		BattlePlayManager.Instance.SetRoundTick( false );

		if( CommandPanelManager.Instance.ParentCommand != null )
		{
			CommandPanelManager.Instance.ParentCommand.FindChild ( "CommandPass" ).FindChild ( "BattleCommandBtn" ).GetComponent<BoxCollider>().enabled = true;
		}
	}
}

[System.ComponentModel.DescriptionAttribute("경기단계설명 - ")]
public class STEP_MATCH11 : TutorialState
{	
	void Awake()
	{		
		ShowState( false );
	}
}

[System.ComponentModel.DescriptionAttribute("경기단계설명 - ")]
public class STEP_MATCH11_1 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("경기단계설명 -")]
public class STEP_MATCH11_10 : TutorialState
{
	void Awake()
	{		
		ShowState( false );
	}
}

[System.ComponentModel.DescriptionAttribute("경기단계설명 -")]
public class STEP_MATCH11_11 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("경기단계설명 -")]
public class STEP_MATCH11_12 : TutorialState
{	
	void Awake()
	{		
		ShowState( true );
	}
}


[System.ComponentModel.DescriptionAttribute("경기단계설명 -")]
public class STEP_MATCH11_14 : TutorialState
{
	void FixedUpdate()
	{
		if ( (int)LoadSceneManager.Instance.eLoadScene != (int)eSCENE.BATTLE )
			return;
		CardPanelManager.Instance.SetStopAllCardATB ( );
		BattlePlayManager.Instance.SetRoundTick( false );
	}
}

[System.ComponentModel.DescriptionAttribute("경기단계설명 - ")]
public class STEP_MATCH11_15 : TutorialState
{
	/// <summary>
	/// Resumes play in whatever scene is loaded and hides the step. Unlike the pause steps, it does
	/// not check for the battle scene.
	/// </summary>
	void Awake()
	{
		CardPanelManager.Instance.SetStartAllCardATB ( );
		BattlePlayManager.Instance.SetRoundTick( true );
		
		ShowState( false );
	}	
}

[System.ComponentModel.DescriptionAttribute("경기단계설명 -")]
public class STEP_MATCH11_2 : TutorialState
{	
}

[System.ComponentModel.DescriptionAttribute("경기단계설명 -")]
public class STEP_MATCH11_3 : TutorialState
{	
	/// <summary>
	/// Keeps play paused on every fixed step while the battle scene is loaded, like
	/// STEP_MATCH11_14.
	/// </summary>
	void FixedUpdate()
	{
		if ( (int)LoadSceneManager.Instance.eLoadScene != (int)eSCENE.BATTLE )
			return;
		CardPanelManager.Instance.SetStopAllCardATB ( );
		BattlePlayManager.Instance.SetRoundTick( false );
	}
	
}

[System.ComponentModel.DescriptionAttribute("경기단계설명 -")]
public class STEP_MATCH11_4 : TutorialState
{
	void Awake()
	{
		CardPanelManager.Instance.SetStartAllCardATB ( );
		BattlePlayManager.Instance.SetRoundTick( true );
		
		ShowState( false );
	}	
}

[System.ComponentModel.DescriptionAttribute("경기단계설명 -")]
public class STEP_MATCH11_5 : TutorialState
{	
	void Awake()
	{
		// Pauses once on wake without checking the scene. Unlike STEP_MATCH11_3, it does not
		// repeat the pause on later fixed steps.
		CardPanelManager.Instance.SetStopAllCardATB ( );
		BattlePlayManager.Instance.SetRoundTick( false );
	}	
}

[System.ComponentModel.DescriptionAttribute("경기단계설명 -")]
public class STEP_MATCH11_6 : TutorialState
{	
	void Awake()
	{			
	}	
}

[System.ComponentModel.DescriptionAttribute("경기단계설명 -")]
public class STEP_MATCH11_7 : TutorialState
{	
	
}

[System.ComponentModel.DescriptionAttribute("경기단계설명 -")]
public class STEP_MATCH11_8 : TutorialState
{	
	
	void Awake()
	{		
		ShowState( false );
	}	
}

[System.ComponentModel.DescriptionAttribute("경기단계설명 - 양쪽 카드를 사용할 때 마우스오버")]
public class STEP_MATCH11_9 : TutorialState
{	
	void Awake()
	{
		CardPanelManager.Instance.SetStopAllCardATB ( );
		BattlePlayManager.Instance.SetRoundTick( false );
	}	
}


/// <summary>
/// STEP_MATCH12, STEP_MATCH12_1 and STEP_MATCH13 share this routing. In the main scene, if info for
/// match 10102 exists the tutorial goes to step 163, otherwise to step 132. Outside the main scene
/// no step is set.
/// </summary>
[System.ComponentModel.DescriptionAttribute("두번째 경기단계설명 - ")]
public class STEP_MATCH12 : TutorialState
{
	void Awake()
	{
		if( LoadSceneManager.Instance.eLoadScene == eSCENE.MAIN )
		{			
			// 두번째 경기는 준비가 되지 않으면 책장 표시를 띄우게 한다.
			BasicMatch matchInfo		 = Singleton<MatchManager>.Instance.GetMatchInfo( 10102 );
			if ( matchInfo != null )
				TutorialManager.Instance.SetTutorialStep ( 163 );	// 첫번째 전투 스텝으로.
			else			
				TutorialManager.Instance.SetTutorialStep ( 132 );	// 책장으로
		}
	}
}
[System.ComponentModel.DescriptionAttribute("두번째 경기단계설명 - ")]
public class STEP_MATCH12_1 : TutorialState
{
	void Awake()
	{
		if( LoadSceneManager.Instance.eLoadScene == eSCENE.MAIN )
		{			
			// 두번째 경기는 준비가 되지 않으면 책장 표시를 띄우게 한다.
			BasicMatch matchInfo		 = Singleton<MatchManager>.Instance.GetMatchInfo( 10102 );
			if ( matchInfo != null )
				TutorialManager.Instance.SetTutorialStep ( 163 );	// 첫번째 전투 스텝으로.
			else			
				TutorialManager.Instance.SetTutorialStep ( 132 );	// 책장으로
		}
	}
}

/// <summary>
/// The same routing on match 10102 as STEP_MATCH12, applied when this step wakes.
/// </summary>
[System.ComponentModel.DescriptionAttribute("세번째 경기단계설명 - ")]
public class STEP_MATCH13 : TutorialState
{

	void Awake()
	{
		if( LoadSceneManager.Instance.eLoadScene == eSCENE.MAIN )
		{				
			// 두번째 경기는 준비가 되지 않으면 책장 표시를 띄우게 한다.
			BasicMatch matchInfo		 = Singleton<MatchManager>.Instance.GetMatchInfo( 10102 );
			if ( matchInfo != null )
				TutorialManager.Instance.SetTutorialStep ( 163 );	// 첫번째 전투 스텝으로.
			else			
				TutorialManager.Instance.SetTutorialStep ( 132 );	// 책장으로
		}
	}
}
