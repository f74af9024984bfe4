/*
 * Runs the step-driven tutorial as a singleton: Awake builds a child UIPanel that holds each
 * step's objects, plus the highlight background, the title bar and a state machine whose state
 * names are the eTutorialStep names. SetNextStep or SetTutorialStep set m_CurrentStep and go
 * through Message_ChangeStep, which destroys the previous TT_Common commands, adds one command
 * component per database row of the new step, and switches state. Once the step passes the last
 * row's step, completion is saved and everything is torn down, including the static singleton
 * reference. A separate path rebuilds user and rival cards and restarts the normal match after a
 * loss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 튜토리얼 오브젝트의 레이어. UI 카메라가 그리는 레이어 8 (StoryEventManager와 같음).
/// </summary>
public enum Layer
{
	Tutorial = 8,
}

public class TutorialManager : SingletonBehaviour<TutorialManager> 
{
	/// <summary>
	/// The same key is read from the server flags and from PlayerPrefs; both store the step
	/// reached.
	/// </summary>
	public const string c_strSaveStep="TS_Step";
	/// <summary>
	/// Step value saved on completion; GetTutorialSaveStep then returns it, since it takes the
	/// maximum of the stored steps.
	/// </summary>
	public const int c_nCompleteStep = 10000;
	public const int c_nNewSponsor = 102;

	/// <summary>
	/// Level passed to GetCardExceptionExtra for every user card built in NormalMatchReStart.
	/// </summary>
	const ushort c_nUserExtraLevel = 5;

	public const int c_nFirstMatchId = 10101;
	public const int c_nSecondMatchId = 10102;
	public const int c_nThirdMatchId = 10103;
	public const int c_nNewMatchId = 10201;
	/// <summary>
	/// c_nChapterId and c_nMatchId select the chapter and match rebuilt by NormalMatchReStart;
	/// c_nMatchId has the same value as c_nFirstMatchId.
	/// </summary>
	public const int c_nChapterId = 1001;
	public const int c_nMatchId = 10101; 

	public const int c_nFriendId = 90108;				// 수비 1번
	public const int c_nFriendLv = 1;					// 레벨 1로 돼야 하고
	public const string c_strFriendName = "ui_tutorial_dumy_character"; // 이름은 이걸로 되어야됨.
	public const int c_nFriendTeamRank = 1;				// 팀랭크 1레벨 
	
	public const int c_nExceptionStealId = 90102;		// 강탈 공을 뺏김.
	public const int c_nExceptionPassId = 90104;		// 패스공이 가로채여서 뺏김.
	public const int c_nExceptionShootId = 90106;		// 슛은 맞고 튐.
	

	

	static bool m_bCreateInstance = false;
	/// <summary>
	/// Setting this also updates the main menu when it exists: true hides the centre character and
	/// stops the notice bubble, false shows the character and refreshes notices only on the MAIN
	/// page.
	/// </summary>
	static public bool CreateInstance {
		get { return m_bCreateInstance; }
		set { 
			m_bCreateInstance = value; 
			if( MenuMain.instance != null ) {
				MenuMain.instance.centerMenuCharacter.SetActive( !value );

				if( !value && MenuMain.instance.CurPage == eMAINPAGE.MAIN )
					MenuMain.instance.NoticeBubble.RefreshNoticeList();
				else if( value )
					MenuMain.instance.NoticeBubble.Stop();
			}
		}
	}

	/// <summary>
	/// Cleared in Awake and set in AllClearTutorialSystem.
	/// </summary>
	static public bool EndTutorial = false;
	
	// State Machine
	static private CStateMachine<TutorialState> 		m_TutorialStateMachine;
	/// <summary>
	/// Static, so it is shared by every instance; AllClearTutorialSystem sets it to null.
	/// </summary>
	static public CStateMachine<TutorialState> 			TutorialStateMachine {
		get{ return m_TutorialStateMachine; }
		set{ m_TutorialStateMachine = value; }
	}

	/// <summary>
	/// Maps each step number to its enum name, which is the state name given to ChangeState.
	/// </summary>
	static private Dictionary<eTutorialStep, string> 	mStateMap;
	static private Dictionary<eTutorialStep, string> 	StateMap {
		get { return mStateMap; }
		set { mStateMap = value; }
	}

	public eDEFAULTCARD DefaultCard{ get; set; }

	public bool SetKickOffWin{ get; set; } 
	public bool KickOffWin{ get; set; }
	public  int UserPlayerSpirits { get; set; } 
	public  int RivalPlayerSpirits { get; set; } 


	/// <summary>
	/// Parent of the current step's objects and of the TT_Common command components; it carries the
	/// Tutorial layer and its own UIPanel.
	/// </summary>
	public GameObject m_ParentCurObject = null;
	private GameObject m_PossibleBGObject = null;
	private UIPanel m_BlackMaskPanel = null;
	private GameObject m_TitleBarObject = null;
	public TutorialAtlasList m_TutorialAtlasList = null;
	
	/// <summary>
	/// Step number being run; compared against Tutorial.TT_Step rows and eTutorialStep values.
	/// </summary>
	public int m_CurrentStep = 0;
	
	void Awake () 
	{
		// 메뉴튜토리얼 중이라고 알림.
		CreateInstance = true;
		EndTutorial = false;

		base.Awake();
		gameObject.layer = (int)Layer.Tutorial;

		m_ParentCurObject 				= new GameObject("CurObjects");
		m_ParentCurObject.transform.parent = this.transform;
		m_ParentCurObject.layer			= (int)Layer.Tutorial;
		m_ParentCurObject.AddComponent<UIPanel>();

		GameObject TutorialAtlas = Instantiate( Resources.Load("Prefab/Tutorial/TutorialAtlasList") ) as GameObject;
		TutorialAtlas.transform.parent 	= this.transform;
		m_TutorialAtlasList = TutorialAtlas.GetComponent<TutorialAtlasList>();
		
		// for Test
		CreatePossibleBG();
		// Created and then hidden at once; FixedUpdate does nothing while it is inactive, so it
		// stays hidden until a step calls SetPossibleBG.
		DisablePossibleBG();
		
		CreateTitleBar();
		
		SetDefaultCard();
		
		// The state machine must exist before any step change, because Message_ChangeStep and
		// GetCurState use it directly.
		TutorialStateMachine = new CStateMachine<TutorialState>(gameObject);
		CreateStateMap();
		
		Singleton<MatchManager>.Instance.SetSaveShowNewLeagueMC(0);
		
		// 튜토리얼에서는 강제로 기본 정렬타입으로 설정.
		PlayerPrefs.SetInt("PlayTeamIdx", 1);
	}

	// 스텝정보.
	public int GetTutorialSaveStep()
	{
		// 서버에 저장되있는 스탭 확인.
		string Temp = Singleton<FlagManager>.Instance.GetFlag(c_strSaveStep);
		// A missing flag counts as step 0; a flag that is not an integer makes int.Parse throw.
		int nServerStep = Temp != null ? int.Parse(Temp): 0;
		
		// 로컬 플레이어 데이터에 저장되있는 스텝 확인.
		int nLocalStep = PlayerPrefs.GetInt( c_strSaveStep ); 
		
		// Takes the furthest step from either store, never below 1; for example server 3 and local
		// 7 give 7, and a player with neither gives 1 because PlayerPrefs.GetInt returns 0 for a
		// missing key.
		return Mathf.Max( 1, nServerStep, nLocalStep );
	}

	public void SetDefaultCard()
	{
		DefaultCard = ( eDEFAULTCARD )SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.DefaultCard; 
	}

	/// <summary>
	/// Reattaches under the UI anchor, shows the step objects and asks the current state, if there
	/// is one, to show itself.
	/// </summary>
	public void Initialize()
	{
		AttachNGUIAnchor();
		SetActiveCurrentObject(true);
		
		if( GetCurState() != null )
			GetCurState().ShowState(true);
	}
	
	void FixedUpdate () 
	{
		// This re-applies the last highlight values every physics tick while the background is
		// showing. Because the Inspector test
		// fields are fed back, editing them moves the highlight live, and a later SetPossibleBG
		// call is overwritten by these fields on the next tick.
		if( !m_PossibleBGObject.activeSelf )
			return;
		Vector3 CenterPos = new Vector3(TestDebug_PosX, TestDebug_PosY, -100);
		SetPossibleBG( CenterPos, TestDebug_Width, TestDebug_Height );
	}
		
	public void AttachNGUIAnchor()
	{
		UIAnchor[] uiAnchor = NGUITools.FindActive<UIAnchor>();
		// Only the first active anchor is used; with none, parent and position are left unchanged.
		if(uiAnchor.Length > 0)
		{
			this.transform.parent = uiAnchor[0].transform;
			// A z of -200 places the tutorial in front of the anchored UI.
			this.transform.localPosition = Vector3.back * 200;
			this.transform.localScale = Vector3.one;
		}
	}
	
	public void DetachNGUIAnchor()
	{
		this.transform.parent = null;
	}
	
	
	// 스텝 에니움과 동일하게 만듬.
	void CreateStateMap()
	{
		StateMap = new Dictionary<eTutorialStep, string>();
		// Covers every integer from 0 up to TT_MAX_STEP - 1; a step outside that range has no
		// entry, so the lookup in Message_ChangeStep would throw KeyNotFoundException.
		for( int i = 0; i < ( int )eTutorialStep.TT_MAX_STEP; ++i )
			StateMap.Add( ( eTutorialStep )i, ( ( eTutorialStep )i ).ToString() );
	}

	public TutorialState GetCurState()
	{
		// May be null; Initialize checks it before use.
		return m_TutorialStateMachine.CurrentState;
	}
		
	void CreatePossibleBG()
	{
		m_PossibleBGObject = Instantiate( Resources.Load("Prefab/Tutorial/Tutorial_PossibleBack") ) as GameObject;
		m_PossibleBGObject.transform.parent = this.transform;
		
		// The BlackMask panel's clip range is what SetPossibleBG resizes to the lit window.
		m_BlackMaskPanel = m_PossibleBGObject.transform.Find("BlackMask").GetComponent<UIPanel>();

		// 기본적으로 클립은 0, 높이차는 0으로 해줌.
		SetPossibleBG( Vector3.zero, 0, 0 );
	}
	
	void CreateTitleBar()
	{
		m_TitleBarObject = Instantiate( Resources.Load("Prefab/Tutorial/TutorialTitleBar") ) as GameObject;
		m_TitleBarObject.transform.parent = this.transform;
		// Placed 300 units up and 2 in front, at 80 percent scale in x and y.
		m_TitleBarObject.transform.localPosition = Vector3.up * 300 + Vector3.back * 2;
		m_TitleBarObject.transform.localScale = new Vector3(0.8f, 0.8f, 1);
	}
	
	
	// for Test
	public float TestDebug_PosX = 0.0f;
	/// <summary>
	/// Shown in the Inspector and kept equal to the last highlight; FixedUpdate feeds them back
	/// into SetPossibleBG.
	/// </summary>
	public float TestDebug_PosY = 0.0f;
	public float TestDebug_Width = 100f;
	public float TestDebug_Height = 100f;
	
	// 예상되는 위치만 밝혀주기 위한 배경.
	public void SetPossibleBG( Vector3 CenterPos, float fWidth, float fHeight )
	{
		// The arguments are stored first so the next FixedUpdate re-applies this same window
		// rather than older values.
		TestDebug_PosX = CenterPos.x;
		TestDebug_PosY = CenterPos.y;
		TestDebug_Width = fWidth;
		TestDebug_Height = fHeight;

		m_PossibleBGObject.SetActive(true);
		
		// 중앙 계산.
		m_PossibleBGObject.transform.localPosition = CenterPos;
		float LeftRightSize_X = m_PossibleBGObject.transform.Find("Block_Left").localScale.x;
		// The vertical size is also read from Block_Left's scale, so Block_Top and Block_Bottom
		// are spaced by Block_Left's height.
		float UpDownSize_Y = m_PossibleBGObject.transform.Find("Block_Left").localScale.y;
		float fDepth = -1.0f;
		
		Vector3 Pos;
		// Each block moves out from the centre by half its own size plus half the window, so its
		// inner edge touches the window; for example a block 1000 wide and a window 200 wide put
		// Block_Left at x -600, spanning -1100 to -100, and Block_Right at 600, leaving a 200-wide
		// gap.
		Pos.x = -( LeftRightSize_X * 0.5f ) - ( fWidth * 0.5f ); Pos.y = 0;	Pos.z = fDepth;
		m_PossibleBGObject.transform.Find("Block_Left").localPosition = Pos;

		Pos.x = LeftRightSize_X * 0.5f + fWidth * 0.5f; Pos.y = 0; Pos.z = fDepth;
		m_PossibleBGObject.transform.Find("Block_Right").localPosition = Pos;

		Pos.x = 0; Pos.y = UpDownSize_Y * 0.5f + fHeight * 0.5f; Pos.z = fDepth;
		m_PossibleBGObject.transform.Find("Block_Top").localPosition = Pos;

		Pos.x = 0; Pos.y = -( UpDownSize_Y * 0.5f ) - ( fHeight * 0.5f ); Pos.z = fDepth;
		m_PossibleBGObject.transform.Find("Block_Bottom").localPosition = Pos;

		// Both sizes zero or less, or a window at least 1140 by 640, clip to 2560 by 1920;
		// anything else clips to the window, so 300 by 200 clips to 300 by 200, and width 0 with
		// height 50 also takes the last branch, clipping to 0 by 50.
		if( fWidth <= 0 && fHeight <= 0 )
			m_BlackMaskPanel.clipRange = new Vector4(0, 0, 2560, 1920);
		else if( fWidth >= 1140 && fHeight >= 640 )
			m_BlackMaskPanel.clipRange = new Vector4(0, 0, 2560, 1920);
		else
			m_BlackMaskPanel.clipRange = new Vector4(0, 0, fWidth, fHeight);
	}
	
	/// <summary>
	/// Moves the background without touching width, height or clip; the next FixedUpdate lays out
	/// the blocks again with the stored size at the new centre.
	/// </summary>
	public void SetPossibleBG( Vector3 CenterPos)
	{
		TestDebug_PosX = CenterPos.x;
		TestDebug_PosY = CenterPos.y;

		m_PossibleBGObject.SetActive(true);
		// 중앙 계산.
		m_PossibleBGObject.transform.localPosition = CenterPos;
		
	}

	public void DisablePossibleBG()
	{		
		m_PossibleBGObject.SetActive(false);
	}

	/// <summary>
	/// Activating also enables the black mask panel when a TT_Arrow is among the children;
	/// deactivating leaves the mask as it was.
	/// </summary>
	public void SetActiveCurrentObject( bool bActive )
	{
		m_ParentCurObject.SetActive( bActive );

		// 새로 커런트 오브젝트가 생긴 경우에만.
		// 새로운 튜토리얼이 시작되는 경우이므로.
		if( bActive )
		{
			TT_Arrow BlackMaskArrow = m_ParentCurObject.GetComponentInChildren<TT_Arrow>();
			if( BlackMaskArrow != null )
				SetShowBlackMaskPanel( true );
		}
	}
	
	#region 스텝관련.
	public void SetNextStep()
	{
		this.SetTutorialStep( m_CurrentStep + 1 );
	}
	
	// 수동 스텝전환에 사용..
	public void SetTutorialStep( int nStep )
	{
		// Set before the message, since Message_ChangeStep and ProcTutorial read m_CurrentStep
		// rather than the argument.
		m_CurrentStep = nStep;
		Message_ChangeStep( m_CurrentStep );
	}

	void Message_ChangeStep( int nChangeStep )
	{
		// The row at the last index is taken as the final step; going beyond its TT_Step ends the
		// tutorial instead of changing state.
		Tutorial TutorialData = SingletonBehaviour<DBManager>.Instance.GetTutorialListData( SingletonBehaviour<DBManager>.Instance.MaxTutorialListCount() - 1 );
		if( m_CurrentStep > TutorialData.TT_Step )
		{
			// Completion is saved before teardown, because AllClearTutorialSystem destroys this
			// component and clears the static state.
			SetSaveCompleteTutorial();
			AllClearTutorialSystem();

			// 슈퍼히로인 셋팅
			if(MenuMain.instance != null)
				MenuMain.instance.SetMainHeroinSprite();
			return;
		}

		// Old commands are replaced before the state switch; ProcTutorial reads m_CurrentStep,
		// which already equals nChangeStep.
		ProcTutorial();
		m_CurrentStep = nChangeStep;
		m_TutorialStateMachine.ChangeState( StateMap[ ( eTutorialStep )nChangeStep ] );
	}

	public void ProcTutorial()
	{
		// EndCurrentState Message 보낼때는 현재 제어문들을 다 지우고 보냄.
		TT_Common[] arrCommand = m_ParentCurObject.GetComponentsInChildren<TT_Common>();
		// Includes any TT_Common on m_ParentCurObject itself; Object.Destroy only takes effect at
		// the end of the frame, so the old components still exist while the new ones are added.
		foreach( var Command in arrCommand )
		{
			UnityEngine.Object.Destroy( Command );
		}
		
		// Every row with the current TT_Step gets its own component, so one step can run several
		// commands; the component class is found by the TT_Type name, and the cast requires that
		// class to derive from TT_Common.
		for( int i = 0; i < SingletonBehaviour<DBManager>.Instance.MaxTutorialListCount(); ++i )
		{
			Tutorial TutorialData = SingletonBehaviour<DBManager>.Instance.GetTutorialListData( i );

			if( TutorialData.TT_Step != m_CurrentStep )
				continue;
			
			m_CurrentStep = TutorialData.TT_Step;
			TT_Common	component = ( TT_Common ) m_ParentCurObject.AddComponent( TutorialData.TT_Type.ToString() );
			component.SetTutorialData( TutorialData );
			component.StartComponent();
		}
	}
	#endregion
	#region 제어문, 오브젝트 컨트롤.
	public bool IsState( eTutorialStep eStep )
	{
		return ( int )eStep == m_CurrentStep;
	} 

	public GameObject GetObject( string strName )
	{
		// Searches direct children only and returns the first exact name match, or null.
		for( int i = 0; i < m_ParentCurObject.transform.childCount; ++i )
		{
			GameObject childObject = m_ParentCurObject.transform.GetChild( i ).gameObject;
			if( string.Equals(strName, childObject.name ) )
				return childObject;
		}
		return null;
	}
	#endregion

	void SetSaveCompleteTutorial()
	{
		// Sends the completion value to the server and stores it locally, so both sources
		// GetTutorialSaveStep reads report 10000.
		CS_Tutorial sendPakcet = new CS_Tutorial();
		sendPakcet.value = c_nCompleteStep;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg( sendPakcet );
		PlayerPrefs.SetInt(c_strSaveStep, c_nCompleteStep);
	}

	public void ClearCurrentObject()
	{
		foreach( Transform child in m_ParentCurObject.transform )
		{
			// Renamed because Destroy is deferred to the end of the frame; until then GetObject,
			// which matches exact names, no longer finds the old object.
			child.gameObject.name = child.gameObject.name  + "(Delete)";
			UnityEngine.Object.Destroy( child.gameObject );
		}
	}

	public void ClearTutorialData()
	{	
		StateMap.Clear ();
	}

	public void AllClearTutorialSystem()
	{
		// Objects and map are cleared before the destroys; Destroy is deferred, so the statics
		// below are still reset within this call.
		ClearCurrentObject();
		ClearTutorialData();
		
		Destroy(SingletonBehaviour<TutorialManager>.Instance.gameObject);
		Destroy(this);

		EndTutorial = true;
		CreateInstance = false;
		TutorialStateMachine = null;
		// The static instance is cleared so SingletonBehaviour no longer refers to the destroyed
		// manager.
		SingletonBehaviour<TutorialManager>.s_Instance = null;
		Singleton<BeginnerManager>.Instance.CreateBattleInfoArrow();


	}

	// 튜토리얼 전투에서 졌을때 예외처리,
	static public int st_nEventChapterId = 1000;
	static public int st_nEventMatchId = 10000;
		
	// 이벤트 매치를 진 경우.
	public void ExceptionEventMatchTutorial()
	{
		// Confirming the box calls EventMatchReStart.
		MsgBoxManager.Instance.MsgBoxNotice.Open(EventMatchReStart, "ui_tutorial_lose_title", "ui_tutorial_lose", "ui_tutorial_lose_rechallenge");
	}
	
	// 재시작.
	void EventMatchReStart( )
	{
		SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep(52);
	}
	
	// 일반 매치를 진 경우.
	public void ExceptionNormalMatchTutorial()
	{
		// Confirming the box calls NormalMatchReStart.
		MsgBoxManager.Instance.MsgBoxNotice.Open(NormalMatchReStart, "ui_tutorial_lose_title", "ui_tutorial_lose", "ui_tutorial_lose_rechallenge");
	}
	TeamFormation m_TeamFormation;
	List<InvenCard>[] m_UserPosInvenCardList;	// 포지션별로 구분되있는 유저의 카드들
	InvenCard m_AceCard;
	FormationType m_eFormationType;

	Chapter m_Chapter;
	Match m_Match;
	
	ArrayList m_arUserCardList = null;
	ArrayList m_arRivalCardList = null;
	
	void NormalMatchReStart()
	{
		// Rebuilds the tutorial's normal match from formation 1, using the chapter and match
		// picked by the constants.
		m_TeamFormation = Singleton<TeamFormationManager>.Instance.GetFormation( 1 );
		m_AceCard = m_TeamFormation.Ace;
		m_Chapter = SingletonBehaviour<DBManager>.Instance.GetGameChapter(c_nChapterId, eCONTENT.NORMAL);
		m_Match = SingletonBehaviour<DBManager>.Instance.GetGameMatch(c_nMatchId);

		m_UserPosInvenCardList = new List<InvenCard>[ 4 ];
		// Cards per list index, each made by GetCardExceptionExtra at c_nUserExtraLevel; the list
		// for eChPosition p sits at index p - 1.
		int[] arrCardInfo = new int[ 4 ] { 3, 3, 3, 1 };
		for( int nPos = 0; nPos <= 3; ++nPos )
		{
			m_UserPosInvenCardList[ nPos ] = new List<InvenCard>();
			for( int i = 0; i < arrCardInfo[ nPos ]; ++i ) {
				// 최고의 카드를 제작해서 넣어준다.
				InvenCard data = m_TeamFormation.GetCardExceptionExtra( (eChPosition) ( nPos + 1 ), i,  c_nUserExtraLevel);
				m_UserPosInvenCardList[ nPos ].Add(data);
			}
		}
		// 친구 넣어줌.
		if(Singleton<FriendListManager>.Instance.FriendList.Count > 0){
			FriendInfo info = Singleton<FriendListManager>.Instance.FriendList[0];
			int nPos = (int)info.CardInfo.CharInfo.Ch_Position - 1;
			m_UserPosInvenCardList[ nPos ].Add(info.CardInfo);
		}else{
			// 리스트가 없다면 본인리스트에서.
			eChPosition ePosition  = eChPosition.MF;
			// Without friends, an extra MF card is added. The list is indexed by the
			// eChPosition value - 1, as in the loop above.
			m_UserPosInvenCardList[ ( int)ePosition - 1 ].Add( m_TeamFormation.GetCardExceptionExtra(ePosition, 10000,  c_nUserExtraLevel));
		}

		// By now one list holds four cards, from the friend or the extra MF card, which
		// CreateUserCards uses to pick the formation; a friend at index 1 gives counts 3, 4, 3, 1
		// and f343.
		CreateUserCards();
		CreateRivalCards();
		 
		// 일반매치 경기 시작 패킷보냄.
		CS_MatchStart matchStart = new CS_MatchStart();
		// The start packet goes out only after both card sets are in BattleInfo, with no friend
		// sid.
		matchStart.match_id = m_Match.match_id;
		matchStart.friend_sid = 0;
		
		Singleton<BattleInfo>.Instance.SelectedTeamIdx = 1;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg( matchStart );
		
		// Clears this step's objects and detaches from the UI anchor before the match begins.
		SingletonBehaviour<TutorialManager>.Instance.ClearCurrentObject();
		SingletonBehaviour<TutorialManager>.Instance.DetachNGUIAnchor();
	}
	
	void CreateUserCards()
	{
		// 각 카드에 관한 필요 정보 초기화
		m_arUserCardList = new ArrayList();
		for( int eChPos = 0; eChPos < m_UserPosInvenCardList.Length; eChPos++ )
		{
			for( int i = 0; i < m_UserPosInvenCardList[ eChPos ].Count;  i++ )
			{
				Card Temp = new Card();
				Temp.data = m_UserPosInvenCardList[ eChPos ][ i ];
				// Compared by reference to the formation's ace card.
				if( Temp.data == m_AceCard )
					Temp.isAce = true;
				if( eChPos == ( int )( eChPosition.GK ) - 1 )
				{
					Temp.IsGK = true;
				}
				// Skill position is the list index cast to eSKILL_EFF_POS, except that the GK list
				// gets DF.
				Temp.eSkillEffPos = ( eSKILL_EFF_POS )( ( int )eChPos );
				// GK스킬포지션은 DF으로 강제세팅.
				if( eChPos == ( int )eChPosition.GK - 1 )
					Temp.eSkillEffPos = eSKILL_EFF_POS.DF;
				
				m_arUserCardList.Add( Temp );
			}
		}

		// formationType 결정
		if( m_UserPosInvenCardList[ 0 ].Count == 4 )
			m_eFormationType = FormationType.f334;
		else if( m_UserPosInvenCardList[ 1 ].Count == 4 )
			m_eFormationType = FormationType.f343;
		else if( m_UserPosInvenCardList[ 2 ].Count == 4 )
			m_eFormationType = FormationType.f433;

		// m_eFormationType comes from the first list holding four cards; if none holds four it
		// keeps its previous value.
		Singleton<BattleInfo>.Instance.SetPlayerCards( m_arUserCardList, m_eFormationType );
		Singleton<BattleInfo>.Instance.SetMatchData( eCONTENT.NORMAL, eCHAPTER.NORMAL, m_Chapter, m_Match );
	}
	
	void CreateRivalCards()
	{
		// --------------------------------------------------
		// 상대 리스트 다시 설정 ( 매치정보로 맞게 바꿈. )
		int[] arRival			= new int[]{                   m_Match.match_player_f1,  m_Match.match_player_f2,  m_Match.match_player_f3,  m_Match.match_player_f4,
																 m_Match.match_player_m1,  m_Match.match_player_m2,  m_Match.match_player_m3,  m_Match.match_player_m4,
																 m_Match.match_player_d1,  m_Match.match_player_d2,  m_Match.match_player_d3,  m_Match.match_player_d4, m_Match.match_player_g                     ,0,0,0};
		// 레벌l 정보.
		int[] arRivalIdx		= new int[]{                   m_Match.match_player_f1_lv,  m_Match.match_player_f2_lv,  m_Match.match_player_f3_lv,  m_Match.match_player_f4_lv,
																 m_Match.match_player_m1_lv,  m_Match.match_player_m2_lv,  m_Match.match_player_m3_lv,  m_Match.match_player_m4_lv,
																 m_Match.match_player_d1_lv,  m_Match.match_player_d2_lv,  m_Match.match_player_d3_lv,  m_Match.match_player_d4_lv, m_Match.match_player_g_lv                     ,0,0,0};
		// 포지션별 카드 갯수
		int[] arRivalPosCardCount = new int[ 4 ] { 0,0,0,0 };


		// arRival has sixteen slots: four forward, four midfield and four defence ids, the keeper,
		// then three zeros, so each group of four lines up with one count; arRivalIdx holds levels
		// in the same order. Non-zero ids are counted per group, so the last group counts 0 or 1.
		for( int i = 0; i < 4; i++ )
		{
			for( int j = 0; j < 4; j++ )
			{
				if( arRival[ i * 4 + j ] != 0 )
				{
					arRivalPosCardCount[ i ]++;
				}
			}
		}

		// Counts 4, 3, 3, 1 give f334, 3, 4, 3, 1 give f343, and anything else f433.
		FormationType eFormationType;
		// 골키퍼는 포메이션 타입하고 상관없이 하나이므로 두번째 인덱스는 봄
		if( arRivalPosCardCount[ 0 ] == 4 )
			eFormationType = FormationType.f334;
		else if( arRivalPosCardCount[ 1 ] == 4 )
			eFormationType = FormationType.f343;
		else
			eFormationType = FormationType.f433;
		
		// 스킬포지션 인덱스를 결정해서 넣어줘야하는 스킬포지션 를 계산해줌.
		int[] arRivalSkillPosCardCount = new int[ 11 ];
		// Only the first four entries are copied; the rest stay zero.
		arRivalPosCardCount.CopyTo( arRivalSkillPosCardCount, 0);
		
		// 카드정보 만듬.
		m_arRivalCardList = new ArrayList();
		// j walks through the position groups: each card spends one from group j, and when that
		// drops below zero j moves on and spends from the next. With counts 3, 4, 3, 1 the first
		// three cards get 0, the next four 1, the next three 2 and the keeper 3. Zero ids are
		// skipped, so empty slots use no count.
		for( int i = 0, j = 0; i < arRival.Length; ++i  )
		{
			if( arRival[ i ] == 0 ) continue;
			
			Card				kCards				= new Card();
			// Each rival card gets a new handle and the level from arRivalIdx, cast to ushort.
			InvenCard			kInvenCard			= new InvenCard( Singleton<HandleGenerator>.Instance.Gen(), arRival[ i ], ( ushort )arRivalIdx[ i ], 0,(ushort)0,(ushort)0,(ushort)0,(ushort)0,(ushort)0,(byte)0,null,null,null );
			
			kCards.data						= kInvenCard;
			
			// Matched by id, so every card carrying the ace's or keeper's id is flagged.
			if( arRival[ i ] == m_Match.match_player_ace )
				kCards.isAce = true;
			
			if( arRival[ i ] == m_Match.match_player_g ) 
				kCards.IsGK = true;
			// 스킬 포지션별로 카드들이 들어갈 수 Count 한개씩 빼줌..
			arRivalSkillPosCardCount[ j ]--;
			if( arRivalSkillPosCardCount[ j ] < 0 )
			{
				// 다음 포지션의 count로 넘김.
				j++;
				arRivalSkillPosCardCount[ j ]--;
			}
			kCards.eSkillEffPos = ( eSKILL_EFF_POS )j;
			if( kCards.eSkillEffPos == eSKILL_EFF_POS.MAX )
				kCards.eSkillEffPos = eSKILL_EFF_POS.DF;
			m_arRivalCardList.Add( kCards );
		}

		arRivalSkillPosCardCount = null;
		// ------------------------------------------------------

		Singleton<BattleInfo>.Instance.SetRivalCards( m_arRivalCardList, eFormationType );
	}
	#region 패킷 요청 
	// 튜토리얼 종료할때 중간 출력에 따라서 다르게 패킷날림.
	public void ReqSendSaveStep()
	{
		// Adds and starts a TT_Save command on the current-object holder, outside the step table.
		TT_Save SaveComp =  ( TT_Save )m_ParentCurObject.AddComponent( "TT_Save" );
		SaveComp.StartComponent();
	}
	#endregion
	#region 튜토리얼 스텝 스킵. ( 디버그 용 )
	public void SetSkipStep()
	{
		this.ClearCurrentObject();
		// If no later row is TT_SkipStepEnd, nGoToStep stays 0 and the tutorial is sent to step 0.
		int nGoToStep = 0;
		for( int i = 0; i < SingletonBehaviour<DBManager>.Instance.MaxTutorialListCount(); ++i )
		{
			Tutorial TutorialData = SingletonBehaviour<DBManager>.Instance.GetTutorialListData( i );
			// Rows are scanned in list order; the first row after the current step with type
			// TT_SkipStepEnd is the target.
			if( TutorialData.TT_Step <= m_CurrentStep )
				continue;

			if( TutorialData.TT_Type != eTT_Type.TT_SkipStepEnd )
				continue;

			nGoToStep = TutorialData.TT_Step;
			break;
		}
		this.SetTutorialStep( nGoToStep );
	}
	#endregion
	
	#region 블랙마스크 바.
	public void SetShowBlackMaskPanel( bool bShow )
	{
		// Enabling or disabling the panel shows or hides the black mask without changing its clip
		// range.
		m_BlackMaskPanel.enabled = bShow;
	}
	#endregion
}
