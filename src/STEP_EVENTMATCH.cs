/*
 * Tutorial steps for an event match, each a TutorialState. STEP_EVENTMATCH1 builds the battle in
 * Awake. It reads the event chapter and match ids from TutorialManager and fills per-position card
 * lists from team formation 1. It then adds one fixed extra card, turns both sides into Card lists
 * stored in the BattleInfo singleton, and sends CS_MatchStart. Many later steps keep the battle
 * paused while the battle scene is loaded by calling SetStopAllCardATB and SetRoundTick(false).
 * STEP_EVENTMATCH6_7 resumes play, and STEP_EVENTMATCH7 picks the next tutorial step once the main
 * scene is back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EZUnitySWF;
using DataTable;

/// <summary>
/// Builds and starts the event match. Awake is its only entry point, and it calls the two card
/// builders after all the data they read has been loaded.
/// </summary>
[System.ComponentModel.DescriptionAttribute("다중승리 경기첫번째 스텝")]
public class STEP_EVENTMATCH1 : TutorialState
{
	/// <summary>
	/// Character id and level of the card that Awake always adds to the user's position lists, on
	/// top of the ten formation slots.
	/// </summary>
	const int c_nAddCharId = 10501;			// 강제로 추가할 카드고유번호. ( 타카라 )
	const int c_nAddCharLv = 1;				// 강제로 추가할 카드레벨. ( 타카라 )
	/// <summary>
	/// Passed as the last argument of GetCardExceptionExtra for every formation slot read in Awake.
	/// </summary>
	const ushort c_nUserExtraLevel = 5;		// 유저 카드 추가 레벨( 유저카드가 경기 카드보다 부족할 가능성이 많기 때문에 )

	TeamFormation m_TeamFormation;
	/// <summary>
	/// The formation's ace. CreateUserCards flags a user card as ace when its data compares equal
	/// to this with ==.
	/// </summary>
	InvenCard m_AceCard;

	/// <summary>
	/// Set in CreateUserCards from whichever user position list holds four cards. It is then passed
	/// to BattleInfo.SetPlayerCards.
	/// </summary>
	FormationType m_eFormationType;

	Chapter m_Chapter;
	Match m_Match;
	
	int m_nChapterId;
	int m_nMatchId;

	/// <summary>
	/// User cards built by CreateUserCards, grouped by position index in order, then handed to
	/// BattleInfo.
	/// </summary>
	private System.Collections.ArrayList m_arUserCardList;
	/// <summary>
	/// Rival cards built by CreateRivalCards from the match row, in slot order with empty slots
	/// skipped.
	/// </summary>
	private System.Collections.ArrayList m_arRivalCardList;	

	/// <summary>
	/// Holds one list per position index, 0 to eBATTLEPLAY_POSITION.MAX_POS - 1. Awake replaces the whole array,
	/// so this initializer only matters before Awake runs.
	/// </summary>
	List<InvenCard>[] m_UserPosInvenCardList = new List<InvenCard>[(int)eBATTLEPLAY_POSITION.MAX_POS];
	
	public STEP_EVENTMATCH1()
	{
	}

	/// <summary>
	/// The order matters. The formation, chapter and match must be loaded before the card lists are
	/// built. CreateUserCards reads m_UserPosInvenCardList, CreateRivalCards reads m_Match, and
	/// both sides are stored in BattleInfo before CS_MatchStart is sent.
	/// </summary>
	private void Awake ( )
	{
		// 배경 박스 숨김처리.
		TutorialManager.Instance.SetPossibleBG( Vector3.zero, 0, 0 );

		// 챕터, 매치 저장.
		m_nChapterId = TutorialManager.st_nEventChapterId;
		m_nMatchId	 = TutorialManager.st_nEventMatchId;

		// 팀편성 카드 정보 조회.
		m_TeamFormation = TeamFormationManager.Instance.GetFormation ( 1 );

		// Ace카드 정보 저장.
		m_AceCard = m_TeamFormation.Ace;

		// Chapter, Match 얻기
		m_Chapter	= DBManager.Instance.GetGameChapter( m_nChapterId, eCONTENT.NORMAL );
		m_Match		= DBManager.Instance.GetGameMatch( m_nMatchId );

		// 팀편성 카드 리스트 정리.
		m_UserPosInvenCardList = new List<InvenCard>[ (int)eBATTLEPLAY_POSITION.MAX_POS ];

		// Slot counts per position are 3, 3, 3 and 1, ten cards in all. The initializer must have
		// exactly eBATTLEPLAY_POSITION.MAX_POS entries or it will not compile.
		int[] nPosCardCountArray = new int[ (int)eBATTLEPLAY_POSITION.MAX_POS] { 3, 3, 3, 1 };

		// For list index i the slot asked for is (eChPosition)(i + 1), so eChPosition values start
		// at 1. Slots j from 0 to count - 1 are requested, which fills the lists with 3, 3, 3 and
		// 1 cards.
		for ( int i = 0; i < (int)eBATTLEPLAY_POSITION.MAX_POS; i++ )
		{
			m_UserPosInvenCardList[i] = new List<InvenCard> (); 
			for ( int j = 0; j < nPosCardCountArray[i]; j++ )
			{
				m_UserPosInvenCardList[i].Add ( m_TeamFormation.GetCardExceptionExtra ( (eChPosition)( i + 1 ), j, c_nUserExtraLevel ) );
			}
		}

		// 타카라 카드 강제 추가.( getall 삭제이슈로 인해 추가 )
		InvenCard takaraInvenCardInfo = new InvenCard( HandleGenerator.Instance.Gen(), c_nAddCharId, (ushort)c_nAddCharLv );

		// Ch_Position is 1-based like the eChPosition cast above, so it must lie between 1 and
		// MAX_POS or the index is out of range. The extra card leaves one list with four entries.
		// For example, Ch_Position 2 gives index 1 and list sizes 3, 4, 3, 1, which
		// CreateUserCards turns into f343.
		int nChIndex = (int)takaraInvenCardInfo.CharInfo.Ch_Position - 1;
		m_UserPosInvenCardList[ nChIndex ].Add( takaraInvenCardInfo );
		// 타카라 카드 강제 추가.
		
		// 유저 카드 생성.
		CreateUserCards();
		
		// 적 카드 생성.
		CreateRivalCards();
		
		// 전투 주요정보 담기
		CS_MatchStart _startMatch = new CS_MatchStart ( );
		_startMatch.match_id = m_Match.match_id;
		_startMatch.friend_sid = 0;

		// Team index 1 matches the formation read with GetFormation(1) at the start of Awake.
		Singleton<BattleInfo>.Instance.SelectedTeamIdx	= 1;
		// 매치 시작 EG_PACKET::TYPE_CS_MATCH_START
		NetworkManager.Instance.ReqSendMsg ( _startMatch );

		TutorialManager.Instance.ClearCurrentObject();	

		// 기종에 따라 사이즈가 다른 패널을 사용하는 곳의 처리를 주기위해 잠깐 nguiAnchor를 분리해준다.
		TutorialManager.Instance.DetachNGUIAnchor();
	}	

	#region 유저 카드 생성
	// 유저 카드 생성.
	private void CreateUserCards()
	{
		// Walks the lists in index order, so user cards end up grouped by position. Each card's
		// ace flag and skill effect position are set as it is created.
		m_arUserCardList = new System.Collections.ArrayList ( );
		
		for ( int i = 0; i < m_UserPosInvenCardList.Length; i++ )
		{
			for ( int j = 0; j < m_UserPosInvenCardList[i].Count; j++ )
			{
				Card card = new Card ( );

				card.data = m_UserPosInvenCardList[i][j];

				if ( card.data == m_AceCard )
				{
					card.isAce = true;
				}

				// The skill effect position is the list index cast to eSKILL_EFF_POS. Index 3, the
				// one-card list, is overridden to DF just below.
				card.eSkillEffPos = (eSKILL_EFF_POS)(i);
				
				if ( i == 3 )
				{
					card.eSkillEffPos = eSKILL_EFF_POS.DF;
				}
				
				m_arUserCardList.Add ( card );
			}
		}
		
		// The formation comes from the first list that holds exactly four cards, checked in the
		// order 0, 1, 2. With sizes 3, 4, 3, 1 the first test fails and the second picks f343. If
		// no list has four, the field keeps its earlier value.
		if ( m_UserPosInvenCardList[0].Count == 4 )
		{
			m_eFormationType = FormationType.f334;
		}
		else if ( m_UserPosInvenCardList[1].Count == 4 )
		{
			m_eFormationType = FormationType.f343;
		}
		else if ( m_UserPosInvenCardList[2].Count == 4 )
		{
			m_eFormationType = FormationType.f433;
		}
		
		Singleton<BattleInfo>.Instance.SetPlayerCards ( m_arUserCardList, m_eFormationType );	// 유저 카드
		Singleton<BattleInfo>.Instance.SetMatchData ( eCONTENT.NORMAL, eCHAPTER.NORMAL, m_Chapter, m_Match );	// 전투정보
	}
	#endregion


	#region 적군 카드 생성
	/// <summary>
	/// The id and level arrays hold MAX_LINE_CARD entries per position: three lines of four, then
	/// the goalkeeper in slot 12 and three zero pads. Their declared length, MAX_POS *
	/// Global.MAX_LINE_CARD, must equal the 16 initializers or the code does not compile. Level
	/// entries line up with id entries by index.
	/// </summary>
	private void CreateRivalCards()
	{
		// 경기 인벤키 생성.
		int[] rivCLassesID = new int[ (int)eBATTLEPLAY_POSITION.MAX_POS * Global.MAX_LINE_CARD]
		{
			m_Match.match_player_f1,
				m_Match.match_player_f2,
				m_Match.match_player_f3,
				m_Match.match_player_f4,
				m_Match.match_player_m1,
				m_Match.match_player_m2,
				m_Match.match_player_m3,
				m_Match.match_player_m4,
				m_Match.match_player_d1,
				m_Match.match_player_d2,
				m_Match.match_player_d3,
				m_Match.match_player_d4,
				m_Match.match_player_g,
				0, 0, 0
		};
		
		int[] rivCLassesLV = new int[ (int)eBATTLEPLAY_POSITION.MAX_POS * Global.MAX_LINE_CARD]
		{
			m_Match.match_player_f1_lv,
				m_Match.match_player_f2_lv,
				m_Match.match_player_f3_lv,
				m_Match.match_player_f4_lv,
				m_Match.match_player_m1_lv,
				m_Match.match_player_m2_lv,
				m_Match.match_player_m3_lv,
				m_Match.match_player_m4_lv,
				m_Match.match_player_d1_lv,
				m_Match.match_player_d2_lv,
				m_Match.match_player_d3_lv,
				m_Match.match_player_d4_lv,
				m_Match.match_player_g_lv,
				0, 0, 0
		};
		
		// posCount[i] counts the non-zero ids in block i of MAX_LINE_CARD entries, since a zero id
		// marks an empty slot. The last block holds only the goalkeeper and padding, so its count
		// is 0 or 1.
		int[] posCount = new int[ (int)eBATTLEPLAY_POSITION.MAX_POS];
		
		for ( int i = 0; i < (int)eBATTLEPLAY_POSITION.MAX_POS; i++ )
		{			
			for ( int j = 0; j < Global.MAX_LINE_CARD; j++ )
			{
				if ( rivCLassesID[i * Global.MAX_LINE_CARD + j] != 0 )	// 유저포지션 카운트.
				{
					posCount[i]++;
				}
			}
		}
		
		FormationType formationType;
		
		// 포메이션 정보 구하기.
		if ( posCount[0] == 4 )
			formationType = FormationType.f334;
		else if ( posCount[1] == 4 )
			formationType = FormationType.f343;
		else
			formationType = FormationType.f433;
		
		
		// The counts are copied into a longer array so that searchPosition can step past the last
		// real position and still index inside the array.
		int[] myPositionList = new int[11];
		posCount.CopyTo ( myPositionList, 0 );
		
		m_arRivalCardList = new System.Collections.ArrayList ();
		
		// Skill positions are handed out by using up the per-position counts in card order. With
		// counts 4, 3, 3, 1, the first four cards bring myPositionList[0] from 4 down to 0 and get
		// position 0. The fifth drops it to -1, so searchPosition moves to 1 and that card takes
		// one from index 1 instead.
		for ( int i = 0, searchPosition = 0; i < rivCLassesID.Length; i++ ) 
		{
			if ( rivCLassesID[i] == 0 ) 			// 캐릭터가 없으면 패스.
				continue;
			
			Card cardData = new Card ();
			
			InvenCard invenCardInfo = new InvenCard ( HandleGenerator.Instance.Gen(), rivCLassesID[i], (ushort)rivCLassesLV[i] );
			
			cardData.data = invenCardInfo;
			
			// Ace and goalkeeper are matched by id. Every card whose id equals match_player_ace or
			// match_player_g gets the flag, including a second card with the same id.
			if ( rivCLassesID[i] == m_Match.match_player_ace )	// Ace 카드.
				cardData.isAce = true;
			
			if ( rivCLassesID[i] == m_Match.match_player_g )	// GK 카드.
				cardData.IsGK = true;
			
			////////////////////////////////////////////////스킬발동 포지션체크////////////////////////////////////////

			myPositionList[searchPosition] -= 1;
			if ( myPositionList[searchPosition] < 0 )
			{
				searchPosition += 1;
				myPositionList[searchPosition] -= 1;
			}
			
			cardData.eSkillEffPos = (eSKILL_EFF_POS)(searchPosition);
			if ( cardData.eSkillEffPos == eSKILL_EFF_POS.MAX )
				cardData.eSkillEffPos = eSKILL_EFF_POS.DF;					   // 포지션을 벗어나면 DF;
			
			m_arRivalCardList.Add ( cardData );
			
		} // for end		

		myPositionList = null;
		////////////////////////////////////////////////////////////////////////////////////////////////
		// 적군 카드 Battle info 저장.
		Singleton<BattleInfo>.Instance.SetRivalCards ( m_arRivalCardList, formationType );
	}
	#endregion
}
/// <summary>
/// While the battle scene is loaded, this step stops every card's ATB and the round tick on each
/// fixed step, so play stays paused for the whole step. In any other scene it does nothing.
/// </summary>
[System.ComponentModel.DescriptionAttribute("이벤트경기단계설명 - 스킬슬롯에 대한 설명")]
public class STEP_EVENTMATCH1_1 : TutorialState
{	
	void FixedUpdate()
	{
		if ( (int)LoadSceneManager.Instance.eLoadScene != (int)eSCENE.BATTLE )
			return;
		CardPanelManager.Instance.SetStopAllCardATB ( );
		BattlePlayManager.Instance.SetRoundTick( false );
	}
}
/// <summary>
/// The same per-fixed-step pause as STEP_EVENTMATCH1_1.
/// </summary>
[System.ComponentModel.DescriptionAttribute("이벤트경기단계설명 - 보구에대한 설명")]
public class STEP_EVENTMATCH2 : TutorialState
{	
	void FixedUpdate()
	{
		if ( (int)LoadSceneManager.Instance.eLoadScene != (int)eSCENE.BATTLE )
			return;
		CardPanelManager.Instance.SetStopAllCardATB ( );
		BattlePlayManager.Instance.SetRoundTick( false );
	}
}
[System.ComponentModel.DescriptionAttribute("이벤트경기단계설명 - 보구 슬롯에 대한 설명")]
public class STEP_EVENTMATCH2_1 : TutorialState
{	
	void FixedUpdate()
	{
		if ( (int)LoadSceneManager.Instance.eLoadScene != (int)eSCENE.BATTLE )
			return;
		CardPanelManager.Instance.SetStopAllCardATB ( );
		BattlePlayManager.Instance.SetRoundTick( false );
	}
}
[System.ComponentModel.DescriptionAttribute("이벤트경기단계설명 - 커맨드에 대한 설명")]
public class STEP_EVENTMATCH2_2 : TutorialState
{	
	void FixedUpdate()
	{
		if ( (int)LoadSceneManager.Instance.eLoadScene != (int)eSCENE.BATTLE )
			return;
		CardPanelManager.Instance.SetStopAllCardATB ( );
		BattlePlayManager.Instance.SetRoundTick( false );
	}
}
/// <summary>
/// The same per-fixed-step pause in the battle scene as the steps above.
/// </summary>
[System.ComponentModel.DescriptionAttribute("이벤트경기단계설명 - 용병에대한 설명")]
public class STEP_EVENTMATCH3 : TutorialState
{	
	void FixedUpdate()
	{
		if ( (int)LoadSceneManager.Instance.eLoadScene != (int)eSCENE.BATTLE )
			return;
		CardPanelManager.Instance.SetStopAllCardATB ( );
		BattlePlayManager.Instance.SetRoundTick( false );
	}
}

[System.ComponentModel.DescriptionAttribute("이벤트경기단계설명 - 용병 슬롯에 대한 설명")]
public class STEP_EVENTMATCH3_1 : TutorialState
{	
	void FixedUpdate()
	{
		if ( (int)LoadSceneManager.Instance.eLoadScene != (int)eSCENE.BATTLE )
			return;
		CardPanelManager.Instance.SetStopAllCardATB ( );
		BattlePlayManager.Instance.SetRoundTick( false );
	}
}

/// <summary>
/// Hides the step display as soon as the step object wakes. The next two steps do nothing on wake.
/// </summary>
[System.ComponentModel.DescriptionAttribute("이벤트경기단계설명 - 테이블에대한 설명")]
public class STEP_EVENTMATCH4 : TutorialState
{	
	void Awake()
	{
		ShowState( false );
	}
}
[System.ComponentModel.DescriptionAttribute("이벤트경기단계설명 - 카드슬롯에 대한 설명")]
public class STEP_EVENTMATCH4_1 : TutorialState
{	
	void Awake()
	{
	}	
}
[System.ComponentModel.DescriptionAttribute("이벤트경기단계설명 - 라인에 대한 설명")]
public class STEP_EVENTMATCH4_2 : TutorialState
{	
	void Awake()
	{		
	}
}
[System.ComponentModel.DescriptionAttribute("이벤트경기단계설명 - ATB에대한 설명")]
public class STEP_EVENTMATCH5 : TutorialState
{	
	void Awake()
	{
		ShowState( false );
	}
}
[System.ComponentModel.DescriptionAttribute("이벤트경기단계설명 - 이벤트 포인트에 대한 설명")]
public class STEP_EVENTMATCH5_1 : TutorialState
{		
	public STEP_EVENTMATCH5_1()
	{
	}
}
[System.ComponentModel.DescriptionAttribute("이벤트경기단계설명 - 이벤트 재화에 대한 설명")]
public class STEP_EVENTMATCH5_2 : TutorialState
{
	public STEP_EVENTMATCH5_2()
	{
	}	
}
[System.ComponentModel.DescriptionAttribute("이벤트경기단계설명 - QUEST 목표")]
public class STEP_EVENTMATCH5_3 : TutorialState
{
	public STEP_EVENTMATCH5_3()
	{
	}
}
/// <summary>
/// Pauses once in Awake without checking the scene, then keeps pausing on every fixed step while
/// the battle scene is loaded.
/// </summary>
[System.ComponentModel.DescriptionAttribute("이벤트경기단계설명 - 전투 시작")]
public class STEP_EVENTMATCH6 : TutorialState
{	
	void Awake()
	{
		CardPanelManager.Instance.SetStopAllCardATB ( );
		BattlePlayManager.Instance.SetRoundTick( false );
	}
	
	void FixedUpdate()
	{
		if ( (int)LoadSceneManager.Instance.eLoadScene == (int)eSCENE.BATTLE )
		{
			CardPanelManager.Instance.SetStopAllCardATB ( );
			BattlePlayManager.Instance.SetRoundTick( false );
		}
	}

	/// <summary>
	/// Overridden as a no-op, so every ShowState call made on this step, from the base class or
	/// elsewhere, has no effect.
	/// </summary>
	public override void ShowState ( bool bShow )
	{
		// 실행만한다.
	}

	IEnumerator StopATB()
	{
		yield return new WaitForSeconds( 0.3f );
		if ( (int)LoadSceneManager.Instance.eLoadScene == (int)eSCENE.BATTLE )
		{
			CardPanelManager.Instance.SetStopAllCardATB ( );
			BattlePlayManager.Instance.SetRoundTick( false );
		}
	}
}




/// <summary>
/// Steps 6_1 to 6_6 each repeat the battle-scene pause on every fixed step, so play stays frozen
/// through both equipment explanations.
/// </summary>
[System.ComponentModel.DescriptionAttribute("이벤트전투시작 - 레플리카 보구 발동 전 설명")]
public class STEP_EVENTMATCH6_1 : TutorialState
{
	void FixedUpdate()
	{
		if ( (int)LoadSceneManager.Instance.eLoadScene == (int)eSCENE.BATTLE )
		{
			CardPanelManager.Instance.SetStopAllCardATB ( );
			BattlePlayManager.Instance.SetRoundTick( false );
		}
	}
}

[System.ComponentModel.DescriptionAttribute("이벤트전투시작 - 레플리카 보구 발동 및 설명")]
public class STEP_EVENTMATCH6_2 : TutorialState
{
	void FixedUpdate()
	{
		if ( (int)LoadSceneManager.Instance.eLoadScene == (int)eSCENE.BATTLE )
		{
			CardPanelManager.Instance.SetStopAllCardATB ( );
			BattlePlayManager.Instance.SetRoundTick( false );
		}
	}
}

[System.ComponentModel.DescriptionAttribute("이벤트전투시작 - 레플리카 보구 종료 시 설명")]
public class STEP_EVENTMATCH6_3 : TutorialState
{
	void FixedUpdate()
	{
		if ( (int)LoadSceneManager.Instance.eLoadScene == (int)eSCENE.BATTLE )
		{
			CardPanelManager.Instance.SetStopAllCardATB ( );
			BattlePlayManager.Instance.SetRoundTick( false );
		}
	}
}


[System.ComponentModel.DescriptionAttribute("이벤트전투시작 - 안고스 보구 발동 전 설명")]
public class STEP_EVENTMATCH6_4 : TutorialState
{
	void FixedUpdate()
	{
		if ( (int)LoadSceneManager.Instance.eLoadScene == (int)eSCENE.BATTLE )
		{
			CardPanelManager.Instance.SetStopAllCardATB ( );
			BattlePlayManager.Instance.SetRoundTick( false );
		}
	}
}
[System.ComponentModel.DescriptionAttribute("이벤트전투시작 - 안고스 보구 발동 및 설명")]
public class STEP_EVENTMATCH6_5 : TutorialState
{
	void FixedUpdate()
	{
		if ( (int)LoadSceneManager.Instance.eLoadScene == (int)eSCENE.BATTLE )
		{
			CardPanelManager.Instance.SetStopAllCardATB ( );
			BattlePlayManager.Instance.SetRoundTick( false );
		}
	}
}

[System.ComponentModel.DescriptionAttribute("이벤트전투시작 - 안고스 보구 종료 시 설명")]
public class STEP_EVENTMATCH6_6 : TutorialState
{
	void FixedUpdate()
	{
		if ( (int)LoadSceneManager.Instance.eLoadScene == (int)eSCENE.BATTLE )
		{
			CardPanelManager.Instance.SetStopAllCardATB ( );
			BattlePlayManager.Instance.SetRoundTick( false );
		}
	}
}
/// <summary>
/// Resumes play only when the battle scene is loaded and CardPanelManager reports ATB as stopped.
/// This lifts the pause left by the earlier steps once; outside battle the state is left alone.
/// </summary>
[System.ComponentModel.DescriptionAttribute("이벤트전투시작 - 보구, 카드, ATB 다시 활용 설명 ")]
public class STEP_EVENTMATCH6_7 : TutorialState
{	
	void Awake()
	{		
		if ( (int)LoadSceneManager.Instance.eLoadScene == (int)eSCENE.BATTLE && CardPanelManager.Instance.StopATB ) 
		{
			CardPanelManager.Instance.SetStartAllCardATB( );
			BattlePlayManager.Instance.SetRoundTick( true );
		}
	}
}
[System.ComponentModel.DescriptionAttribute("이벤트전투시작 - 용병 발동 및 이벤트 포인트 소모량 설명 ")]
public class STEP_EVENTMATCH6_8 : TutorialState
{
	void Awake()
	{		
	}
}
/// <summary>
/// Routes only in the main scene. If MatchManager holds info for match 10101 the tutorial jumps to
/// step 76, otherwise to step 52. In other scenes no step is set here.
/// </summary>
[System.ComponentModel.DescriptionAttribute("이벤트경기단계설명 - 경기 끝난 후")]
public class STEP_EVENTMATCH7 : TutorialState
{	
	void Awake()
	{
		if( LoadSceneManager.Instance.eLoadScene == eSCENE.MAIN )
		{
			// 두번째 경기인 경우 체크.
			if ( Singleton<MatchManager>.Instance.GetMatchInfo( 10101 ) != null )
				TutorialManager.Instance.SetTutorialStep( 76 );	
			// 재화 설명으로.
			else		
				TutorialManager.Instance.SetTutorialStep( 52 );	
		}
	}
	/// <summary>
	/// In the exception case this step just advances to the next tutorial step.
	/// </summary>
	public override void ExecuteException()
	{
		TutorialManager.Instance.SetNextStep();
	}
}
