using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Central match controller reached through Instance. It holds which side attacks or defends, who
/// won the current line, ball ownership and counter flags, runs the play clock, and computes
/// damage, points and the MVP.
/// </summary>
public class BattlePlayManager : MonoBehaviour
{
	public const int c_nStartBallOwnRate = 50;							// 볼소유 시작시 기본 확률
	public const int c_nStartATB= 15;										// 팀공격 효과를 뽑아내기 위해서는 명석한두뇌 스킬효과가 최초로 적용되어야함 (보정치)
	public const int c_nRare = 5;
	public const float c_OneGoalBonus = 0.2f;								// 1골 당 최종점수 보너스 20%
	public const float c_MVPBonus = 0.3f;									// MVP 최종점수 보너스 30%
	public const int c_nCountIncATB = 200;									// 횟수당 잔존시간 부여수치 : 12664 (점수 생성 최고값) / 2000 (잔존 시간 초기값)
	public const int c_nIncAGByPass = 200;									// 패스에 의한 잔존시간 증가수치     증가분 : 스탯 * 5(곡선형)
	public const float c_fIncAGRateByPass = 5.0f;							//        "       기존 대비 확률
	public const int c_nIncATKByPass = 3;									// 패스에 의한 공격력 증가수치
	public const float c_fIncATKRateByPass = 0.8f;							// 패스에 의한 공격력 증가 수치
	public const float c_fRateByBlock = 10f;								// 블럭에 의한 잔존시간 감소비율 감소분 : 스탯 * 10(직선형)
	public const int c_nMaxDecATBByBlock= 800;								// 블럭율에 의한 최대 잔존시간 감소치
	public const float c_fCriticalAtkMultiple = 0.5f;						// 크리티컬 배율(%) (기본 상수)
	public const float c_fElementAtkMultiple = 0.25f;						// 속성우위(상/중/하위) 공격 배율(%) (기본 상수)
	public const int c_nSameDetailPosProbability = 100;						// 원거리 포지션 범주9*9의 세부 포지션이 일치할 확률
	public const int c_nNearDetailPosProbability = 20;						// 원거리 포지션 범주9*9의 세부 포지션이 근접할 확률 (총30%면 근/원거리 포지션 시 고려를 30%로)
	public const int c_nMaxTargetCount = 3;									// 대상 선정 최대치(라인별)
	
	public const float c_fAttackStealReceiveRate = 0.7f;					// 공격,스틸,슛의 공격력 감소치
	public const float c_fDecATKGKbyAttackSteal = 0.3f;						// 공격,스틸의 카드가 골키퍼에게 입히는 데미지 30%
	public const float c_fIncATKGKbyShoot = 0.5f;							// 슛공격시 카드가 골키퍼에게 입히는 데미지 50% 증가치
	public const int c_nDeadTime = 1;										// 사망시 카드 복구(퓨리/밀리태세 제외) 실행 전 텀(초단위) (애니 정지)
	public const int c_nMaxSpirits = 300;									// 1스킬당 최대 게이지
	public const int c_nSpiritsStep = 100;									// 스킬 사용 가능한 단계별 게이지 값
	public const int c_nIncSpiritsByPass = 20;								// 패스로 인한 게이지 증가
	public const int c_nIncSpiritsByAttacked = 20;							// 공격 받을 때 받을 시 게이지 증가치(20)
	public const int c_nStartSpirits = 100;									// 라운드 시작시 멤버별 기본 스킬 게이지(100)
	public const int c_nSpeedGameRound = 10;								// 스피드게임 1라운드 시간(초단위)
	
	public const float c_fAtkRatePoint = 10.0f;								// 스코어계산 비율(점)
	public const float c_fPassRatePoint = 13.6f;							// 스코어계산 비율(점)
	public const float c_fShootRatePoint = 10.0f;							// 스코어계산 비율(점)
	public const float c_fGoalRatePoint = 11.6f;							// 스코어계산 비율(점)
	public const float c_fRankPointRate1 = 1.0f;							// 포인트 계산 보정값
	public const float c_fRankPointRate2 = 0.92f;							// 포인트 계산 보정값
	public const float c_fRankPointRate3 = 0.84f;							// 포인트 계산 보정값
	
	public const int c_nNormalEndTime = 45;
	public const int c_nPVPEndTime = 45;									// Normal과 PVP는 상수 하나 PVE는 따로 값을 받아온다.
	public const float c_fRevisionTime = 3f;								// 게임 내 진행 시간 보정치
	public const float c_fATBTickTime = 0.025f;								// 턴 관련하여 95시간 여유를 두고 설정
	public const int c_nIncRoundTick = 15;									// 진행 시간 54초 / 3610.8
	private const int c_nMaxCardCount = 11;									// 최대 카드 수
	private const float c_fDominate = 0.3f;

	public class CElementResult
	{
		public eRESULT_ELEMENT	eResult;
		public eChElement		eElement;
		public CElementResult() {}
		public CElementResult( eRESULT_ELEMENT result, eChElement element ) {
			eResult = result;
			eElement = element;
		}
	};

	
	public int m_nMatchMaxPoint;

	// 타입 관련 변수들
	public User		Attacker { get; set; }
	public User		Defenser { get; set; }
	public User		LineWinner { get; set; }
	public User		LineLoser { get; set; }
	public BattleCard		AttackCard { get; set; }
	public BattleCard		TargetCard { get; set; }
	public User		PrevBallOwnUser { get; set; }
	public BattleCard		BallOwnCard { get; set; }										//공 소유자
	public BattleCard		PassReceiveCard { get; set; }
	public Card LongPassCard { get; set; }
	public Card LongPassReceiveCard { get; set; }

	public bool CounterAttack { get; set; }
	public bool AttackSuccess { get; set; }
	public bool DefenseSuccess { get; set; }
	public bool ShootSuccess { get; set; }
	public bool CounterByAttackSteal { get; set; }
	public bool CounterByStealForLineMove { get; set; }

	public User GoalInUser { get; set; }					// 골을 넣은 사람 : 공격측 또는 수비측
	public User GoalKeepUser { get; set; }					// 골을 막은 사람 : 수비측 또는 공격측
	public Card GoalInCard { get; set; }					// 골을 넣은 카드

	public int TurnCount { get; set; }						// 턴 카운터
	public int CurrentTime { get; set; }					// 현재시간!!!

	public User MVPUser { get; set; }
	public Card MVPCard { get; set; }

	public eSTAGERESULT	StageResult { get; set; }			// 스테이지 결과 처리용
	public int IncTimebySkill { get; set; }					// 스킬에 의한 GameTime 증가!!!!!! 2015.04.21
	public bool ShootChance { get; set; }
	public bool UseSkill { get; set; }


	/// <summary>
	/// Minutes shown on the clock. With SetIncRoundTick(3.0f), IncRoundTick is 5, so tick 7 gives
	/// Round 1.
	/// </summary>
	public int Round { get { return m_nRoundTick / IncRoundTick; } } // 190초 모드 2013.11.12 슬로우모드 0.  턴간시간 3초 / 진행시간 45초 
	public int IncRoundTick;
	public bool m_bEnableRoundTick;											//진행시간 (턴간시간)
	private float m_fATBTickTime;											//진행시간 (턴간시간)
	public int	m_nRoundTick;													//진행시간 (턴간시간)
	/// <summary>
	/// Indexed by the eChElement value. Each list holds the elements the source element beats or
	/// loses to; any pair not listed is a draw.
	/// </summary>
	private List<CElementResult> []	m_ListElementResult;

	public int BattleEndTime { get; set; }
	// Game & Line Content Variables
	private CBattleGameContent[] m_PlayerGameContent;
	private CBattleLineContent[] m_PlayerLineContent;

	/// <summary>
	/// Index 0 is the user and index 1 is the rival. The User overloads of GetGameContent and
	/// GetLineContent rely on this order.
	/// </summary>
	public BattlePlayManager()
	{
		m_PlayerGameContent = new CBattleGameContent[2];
		m_PlayerGameContent[ (int)ePLAYER.PLAYER_USER ] = new CBattleGameContent();
		m_PlayerGameContent[ (int)ePLAYER.PLAYER_RIVAL ] = new CBattleGameContent();

		m_PlayerLineContent = new CBattleLineContent[2];
		m_PlayerLineContent[ (int)ePLAYER.PLAYER_USER ] = new CBattleLineContent();
		m_PlayerLineContent[ (int)ePLAYER.PLAYER_RIVAL ] = new CBattleLineContent();

		// Sized 6 and filled only for the five listed elements, so a sixth enum value would have a
		// null list.
		m_ListElementResult = new List<CElementResult>[6];
		m_ListElementResult[(int)eChElement.wind]		= new List<CElementResult>();
		m_ListElementResult[(int)eChElement.electric]	= new List<CElementResult>();
		m_ListElementResult[(int)eChElement.darkness]	= new List<CElementResult>();
		m_ListElementResult[(int)eChElement.fire]		= new List<CElementResult>();
		m_ListElementResult[(int)eChElement.light]		= new List<CElementResult>();
		InitElementResult(); // win - lose 리스트
	}

	// Singleton 변수
	static private BattlePlayManager	s_Instance = null;
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null before the component wakes and after it
	/// is destroyed.
	/// </summary>
	static public BattlePlayManager Instance
	{
		get { return s_Instance; }
	}

	// Awake function
	void Awake()
	{
		s_Instance = this;
	}

	// OnDestroy function
	void OnDestroy()
	{
		s_Instance = null;
	}



	// 게임 시작 관련 초기화
	public void Initialize()
	{
		LineWinner = null;
		LineLoser = null;
		BallOwnCard = null;

		TurnCount = 1;
		CurrentTime = 0;
		CounterAttack = false;
		CounterByStealForLineMove = false;

		int score = 0;
		if( Singleton<BattleInfo>.Instance.BattleMatch is RMatch && Singleton<ColosseumManager>.Instance.ChampMatchLv != 0) {
			score = 1500 + Singleton<ColosseumManager>.Instance.ChampMatchLv * 70; // 챔피언 전의 경기가 추가되면서 쓰는 룰을 추가
			Instance.SetIncRoundTick(3.0f);
		}
		else if(Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.LEAGUE ){
			score = SingletonBehaviour<DBManager>.Instance.GetPVPRewardItem((int)Singleton<PVPLeagueManager>.Instance.PVPLeague).Pr_Base_Score;
			Instance.SetIncRoundTick(3.0f);
		}
		else
		{
			score = Singleton<BattleInfo>.Instance.BattleMatch.match_score;
			Instance.SetIncRoundTick(3.0f);
		}
		Instance.SetMatchMaxPoint( score );
		// Both players receive the same maximum point so their point calculations share one cap.
		Singleton<BattleInfo>.Instance.UserPlayer.SetMaxMatchPoint( score );
		Singleton<BattleInfo>.Instance.RivalPlayer.SetMaxMatchPoint( score );
		// 전체 카드정보 초기화
		InitPlayersAllCardInfo();
		// 진행시간 초기 초기화
		m_bEnableRoundTick = false;
		m_fATBTickTime = 0f;
		m_nRoundTick = 0;
		// Both sides start each match on the midfield line.
		Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition = eBATTLEPLAY_POSITION.POS_MF;
		Singleton<BattleInfo>.Instance.RivalPlayer.m_CurrentPosition = eBATTLEPLAY_POSITION.POS_MF;
		
		// 겜의 시드추가. seed를 매 게임마다 다르게 설정해서 게임이 일정하지 않도록 한다.
		UnityEngine.Random.seed = (int)(Time.time * 1000);
	}
	
	//진행시간 2013.11.12
	void FixedUpdate()
	{
		if( !m_bEnableRoundTick )
			return;
		
		if( m_fATBTickTime >= c_fATBTickTime ) {
			m_fATBTickTime = 0f;
			
			m_nRoundTick++;

			// Each tick, in this order, both sides get HP recovery, their used skill effects
			// cleared and one spirit point.
			Singleton<BattleInfo>.Instance.UserPlayer.IncCardsHPByATBTick();
			Singleton<BattleInfo>.Instance.RivalPlayer.IncCardsHPByATBTick();
			Singleton<BattleInfo>.Instance.UserPlayer.AllCardsUsedSKEffectClear();
			Singleton<BattleInfo>.Instance.RivalPlayer.AllCardsUsedSKEffectClear();
			Singleton<BattleInfo>.Instance.UserPlayer.BattleSpirits++;
			Singleton<BattleInfo>.Instance.RivalPlayer.BattleSpirits++;
			
			if( CommandPanelManager.Instance.LabelTime != null ) {
				// Seconds = (60 / IncRoundTick) * tick, taken modulo 60. With IncRoundTick 5, tick
				// 7 gives 84 % 60 = 24, so the label reads "01:24".
				int second = (int) ((60f / IncRoundTick) * m_nRoundTick) % 60;
				CommandPanelManager.Instance.LabelTime.text = string.Format( "{0:d2}:{1:d2}", Round, second );
			}
		} else {
			m_fATBTickTime += Time.fixedDeltaTime;
		}
	}
	
	// 각 카드 별 정보(캐릭터 정보 등)를 out game 에서 In game으로 가져오도록 자동 적용 함수
	public void InitPlayersAllCardInfo()
	{
		Player Player = Singleton<BattleInfo>.Instance.UserPlayer;
		Enemy Enemy = Singleton<BattleInfo>.Instance.RivalPlayer;

		Card CardInfo = null;

		for( int i = 0; i < c_nMaxCardCount; i++ )
		{
			CardInfo = Player.GetCard( i );
			CardInfo.Init( Player.GetType() );

			CardInfo = Enemy.GetCard( i );
			CardInfo.Init( Enemy.GetType() );
		}

		m_PlayerGameContent[(int)ePLAYER.PLAYER_USER].InitContent();
		m_PlayerGameContent[(int)ePLAYER.PLAYER_RIVAL].InitContent();

		m_PlayerLineContent[(int)ePLAYER.PLAYER_USER].InitContent(Player);
		m_PlayerLineContent[(int)ePLAYER.PLAYER_RIVAL].InitContent(Enemy);

	}

	/// <summary>
	/// Clears the lists before filling them, so calling this again does not add duplicates.
	/// </summary>
	private void InitElementResult()
	{
		m_ListElementResult[(int)eChElement.wind].Clear();
		m_ListElementResult[(int)eChElement.darkness].Clear();
		m_ListElementResult[(int)eChElement.light].Clear();
		m_ListElementResult[(int)eChElement.fire].Clear();
		m_ListElementResult[(int)eChElement.electric].Clear();
		// wind	win:wind,	lose:darkness
		m_ListElementResult[(int)eChElement.wind].Add( new CElementResult( eRESULT_ELEMENT.WIN, eChElement.wind ) );
		m_ListElementResult[(int)eChElement.wind].Add( new CElementResult( eRESULT_ELEMENT.LOSE, eChElement.darkness ) );
		// electric win:electric,	lose:fire
		m_ListElementResult[(int)eChElement.electric].Add( new CElementResult( eRESULT_ELEMENT.WIN, eChElement.electric ) );
		m_ListElementResult[(int)eChElement.electric].Add( new CElementResult( eRESULT_ELEMENT.LOSE, eChElement.fire ) );
		// darkness	win:light,	lose:wind
		m_ListElementResult[(int)eChElement.darkness].Add( new CElementResult( eRESULT_ELEMENT.WIN, eChElement.light ) );
		m_ListElementResult[(int)eChElement.darkness].Add( new CElementResult( eRESULT_ELEMENT.LOSE, eChElement.wind ) );
		// light	win:darkness,	lose:electric
		m_ListElementResult[(int)eChElement.light].Add( new CElementResult( eRESULT_ELEMENT.WIN, eChElement.darkness ) );
		m_ListElementResult[(int)eChElement.light].Add( new CElementResult( eRESULT_ELEMENT.LOSE, eChElement.electric ) );
		// fire		win:fire,	lose:light
		m_ListElementResult[(int)eChElement.fire].Add( new CElementResult( eRESULT_ELEMENT.WIN, eChElement.fire ) );
		m_ListElementResult[(int)eChElement.fire].Add( new CElementResult( eRESULT_ELEMENT.LOSE, eChElement.light ) );
	}
	

	public CBattleGameContent GetGameContent( ePLAYER player )
	{
		return m_PlayerGameContent[ (int)player ];
	}
	/// <summary>
	/// Any User that is not a Player is treated as the rival.
	/// </summary>
	public CBattleGameContent GetGameContent( User player )
	{
		if( player is Player )
			return m_PlayerGameContent[ 0 ];

		return m_PlayerGameContent[ 1 ];
	}

	public CBattleLineContent GetLineContent( ePLAYER player )
	{
		return m_PlayerLineContent[ (int)player ];
	}
	public CBattleLineContent GetLineContent( User player )
	{
		if( player is Player )
			return m_PlayerLineContent[ 0 ];
		
		return m_PlayerLineContent[ 1 ];
	}

	public bool IsUserPlayerFirstAttacker()
	{
		return ( Instance.Attacker == Singleton<BattleInfo>.Instance.UserPlayer ) ? true : false;
	}

	public User GetEnemyUser( User player )
	{
		if( player is Player )
			return Singleton<BattleInfo>.Instance.RivalPlayer;

		return Singleton<BattleInfo>.Instance.UserPlayer;
	}

	/// <summary>
	/// Returns the first listed result for the target element. If the target is not listed, the
	/// result is DRAW.
	/// </summary>
	public eRESULT_ELEMENT GetResultElement( eChElement SourceElement, eChElement TargetElement )
	{
		for( int i=0; i<m_ListElementResult[ (int)SourceElement ].Count; i++ )
		{
			CElementResult ElementResult = m_ListElementResult[ (int)SourceElement ][i];
			if( ElementResult.eElement == TargetElement )
			{
				return ElementResult.eResult;
			}
		}

		return eRESULT_ELEMENT.DRAW;
	}

	/// <summary>
	/// Both results start as DRAW and are never reassigned, so both sides always end up with DRAW
	/// here.
	/// </summary>
	public void SetElementWinner()
	{
		eRESULT_ELEMENT ATKEWin = eRESULT_ELEMENT.DRAW; // 공격력에 따른 승/무/패 정보
		eRESULT_ELEMENT DEFEWin = eRESULT_ELEMENT.DRAW; // 수비력에 따른 승/무/패 정보
		if (ATKEWin == eRESULT_ELEMENT.WIN) { // 공격력에 따른 속성승리급
			Attacker.RetElement = eRESULT_ELEMENT.WIN; // 공격팀(결과 승리)
			Defenser.RetElement = eRESULT_ELEMENT.LOSE; // 수비팀(결과 패배)
		} else if (DEFEWin == eRESULT_ELEMENT.WIN) { // 수비력에 따른 속성승리급
			Attacker.RetElement = eRESULT_ELEMENT.LOSE; // 공격팀(결과 패배)
			Defenser.RetElement = eRESULT_ELEMENT.WIN; // 수비팀(결과 승리)
		} else { // 양팀 동일한 속성승급
			Attacker.RetElement = eRESULT_ELEMENT.DRAW;
			Defenser.RetElement = eRESULT_ELEMENT.DRAW;
		}
	}

	/// <summary>
	/// Always returns false. The side that won the line is recorded as scoring, and the loser as
	/// keeping goal.
	/// </summary>
	public bool SetGoalInUserGoalKeepUser( Card ShootCard )
	{
		GoalInUser = LineWinner;
		GoalKeepUser = LineLoser;
		GoalInCard = ShootCard;
		
		return false;
	}

	public void SetLineWinner( User Attacker, User Defenser )
	{
		LineWinner = Attacker;
		LineLoser = Defenser;
	}
	
	/// <summary>
	/// Moves the winner's position value down by one and the loser's up by one. Nothing moves once
	/// the winner stands on POS_FW.
	/// </summary>
	public void UpdatePlayerPosition()
	{
		if( !IsMovePosition() )
			return;

		User Winner = LineWinner;
		Winner.m_CurrentPosition = (eBATTLEPLAY_POSITION)( Winner.m_CurrentPosition - 1 );
		User Loser = LineLoser;
		Loser.m_CurrentPosition = (eBATTLEPLAY_POSITION)( Loser.m_CurrentPosition + 1 );
	}
	
	public bool IsMovePosition()
	{
		if( LineWinner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_FW ) // Winner.POS_FW
			return false;
		
		return true;
	}
	
	/// <summary>
	/// The line winner becomes the attacker. The line result is cleared for the next exchange.
	/// </summary>
	public void UpdateInitPlayer()
	{
		Attacker = LineWinner;
		Defenser = LineLoser;
		
		LineWinner = null;
		LineLoser = null;
	}

	public bool IsDFPosition()
	{
		if( Attacker.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_DF
		   || Defenser.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_DF ) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// True when the gap exceeds 30% of the larger value. 100 vs 65 (gap 35 &gt; 30) dominates; 100
	/// vs 75 (gap 25) does not.
	/// </summary>
	public bool IsDominate( int AtkPoint, int DefPoint )
	{
		int max = Math.Max( AtkPoint, DefPoint );
		int diff = max - Math.Min( AtkPoint, DefPoint );

		return ( diff > max * c_fDominate );
	}

	/// <summary>
	/// Only turns where the user won the line are graded by ATK against DEF. Turns the rival won
	/// return STRATEGY.
	/// </summary>
	public eFIGHTPOINT GetFightPointType( BattleCard AttackCard, BattleCard TargetCard )
	{
		if( LineWinner == Singleton<BattleInfo>.Instance.UserPlayer )
		{
			int AtkPoint = AttackCard.m_CardInfo.ATK;
			int DefPoint = TargetCard.m_CardInfo.DEF;

			if( IsDominate( AtkPoint, DefPoint ) )
				return eFIGHTPOINT.DOMINATE;

			return eFIGHTPOINT.EXCEED;
		}

		return eFIGHTPOINT.STRATEGY;
	}

	/// <summary>
	/// EXCEED pays half the points (integer division, so 7 gives 3), DOMINATE pays them all, and
	/// any other type pays 0.
	/// </summary>
	public int GetFightWinPoint( eFIGHTPOINT type, int nPoint )
	{
		int nWinPoint = 0;

		switch( type )
		{
		 case eFIGHTPOINT.NOTHING: break;
		 case eFIGHTPOINT.EXCEED: nWinPoint = nPoint / 2; break;
		 case eFIGHTPOINT.DOMINATE: nWinPoint = nPoint; break;
		}

		return nWinPoint;
	}
	
	/// <summary>
	/// The side that conceded kicks off as the attacker. Both sides return to midfield and the turn
	/// counter advances.
	/// </summary>
	public void SetInitAfterGoal()		//GoalInUser, GoalKeepUser
	{
		User In = GoalInUser;
		User Keep = GoalKeepUser;
		
		Attacker = Keep;
		Defenser = In;
		LineWinner = Attacker;
		LineLoser = Defenser;

		GoalInUser = null;
		GoalKeepUser = null;
		
		// 에어포지션으로 원복시킴(골게임은 미드필드에 위치)
		LineWinner.m_CurrentPosition = eBATTLEPLAY_POSITION.POS_MF;
		LineLoser.m_CurrentPosition = eBATTLEPLAY_POSITION.POS_MF;
		
		TurnCount++;
		
	}
	/// <summary>
	/// After a missed goal, attacker and defender swap. Both sides return to midfield.
	/// </summary>
	public void SetInitAfterGoalFail()
	{
		User User = Attacker;
		Attacker = Defenser;
		Defenser = User;
		LineWinner = Attacker;
		LineLoser = Defenser;

		// 이동상태 원복
		LineWinner.m_CurrentPosition = eBATTLEPLAY_POSITION.POS_MF;
		LineLoser.m_CurrentPosition = eBATTLEPLAY_POSITION.POS_MF;
		TurnCount++;
		
	}
	
	// 스코어에 따른 MVP 선정 관련
	public void SetMVPCardAndPoint()
	{
		User player = Singleton<BattleInfo>.Instance.UserPlayer;
		User enemy = Singleton<BattleInfo>.Instance.RivalPlayer;
		Card playerCard = player.GetHighPointCard();
		Card enemyCard = enemy.GetHighPointCard();
		CBattleGameContent playerGC = BattlePlayManager.Instance.GetGameContent( ePLAYER.PLAYER_USER );
		CBattleGameContent enemyGC = BattlePlayManager.Instance.GetGameContent( ePLAYER.PLAYER_RIVAL );

		if( playerGC.Score > enemyGC.Score ) {
			MVPCard = playerCard;
			MVPUser = player;
		} else if( playerGC.Score == enemyGC.Score ) {
			if( playerCard.Point > enemyCard.Point ) {
				MVPCard = playerCard;
				MVPUser = player;
			} else {
				MVPCard = enemyCard;
				MVPUser = enemy;
			}
		} else {
			MVPCard = enemyCard;
			MVPUser = enemy;
		}
	}

	public int GetAttackPoint( int nAtkTotalDamage )
	{
		return (int)( nAtkTotalDamage * c_fAtkRatePoint );
	}

	public int GetStealPoint( int nAtkTotalDamage )
	{
		return (int)( nAtkTotalDamage * c_fAtkRatePoint );
	}

	public int GetShootPoint( int ShootDamage )
	{
		return (int)( ShootDamage * c_fShootRatePoint );
	}

	public int GetPassPoint( int nIncATK )
	{
		return (int)( nIncATK * c_fPassRatePoint );
	}

	// 패스가 아닐 때 타임포인트가 계산되지 않는 버그 수정 2015.04.08
	public void SetTimePoint(CBattleGameContent PlayerGameContent)
	{
		float temptime = (float)m_nRoundTick / (float)IncRoundTick;
		float oneover = temptime / (temptime + 40);

		PlayerGameContent.TimePoint = Mathf.Max(0, (int)(PlayerGameContent.MatchPlayerPoint * (1 - (oneover * 70f/37f)) ) );
	}

	public int GetGoalPoint( int nShootTotalDamage )
	{
		return (int)( nShootTotalDamage * c_fGoalRatePoint );
	}

	// 최종 계산 관련
	public void SetMatchMaxPoint( int nMatchMaxPoint )
	{
		m_nMatchMaxPoint = nMatchMaxPoint;
	}

	// 카드 공격력 계산식 변경 - 2013년 12월 4일
	public void SetMatchPlayerPoint( CBattleGameContent PlayerGameContent, User player, bool bWin )
	{
		PlayerGameContent.MatchPlayerPoint = 0;
		ArrayList playerCardList = player.GetHighPointCards( false ); // 카드 정보 : 포인트 순 3선발(정렬된 리스트)
		for( int i = 0; i < playerCardList.Count; i++ )
		{
			int realPoint = ((Card)playerCardList[i]).RealPoint; // 실제 포인트 : 레벨 등의 수치 반영한 점수

			Debug.Log( string.Format( " Card Point : {0}, Card RealPoint : {1}", ((Card)playerCardList[i]).Point, realPoint ) );

			if( i == 0 ) { // 1위 : 100%
				if( IsOverMaxMatchPoint( realPoint ) ) {
					PlayerGameContent.MatchPlayerPoint += (int)( realPoint * c_fRankPointRate1 );
				} else {
					PlayerGameContent.MatchPlayerPoint += realPoint;
				}
				// On a win, the MVP point is the running total after the first card only.
				if( bWin ) PlayerGameContent.MVPPoint = PlayerGameContent.MatchPlayerPoint;
			} else if( i == 1 ) { // 2위 : 92%
				if( IsOverMaxMatchPoint( realPoint ) ) {
					PlayerGameContent.MatchPlayerPoint += (int)( realPoint * c_fRankPointRate2 );
				} else {
					PlayerGameContent.MatchPlayerPoint += realPoint;
				}
			} else if( i == 2 ) { // 3위 : 84%
				if( IsOverMaxMatchPoint( realPoint ) ) {
					PlayerGameContent.MatchPlayerPoint += (int)( realPoint * c_fRankPointRate3 );
				} else {
					PlayerGameContent.MatchPlayerPoint += realPoint;
				}
			}
		}
	}

	private bool IsOverMaxMatchPoint( int nRealPoint )
	{
		return ( nRealPoint >= m_nMatchMaxPoint );
	}

	public int GetMatchTotalPoint( CBattleGameContent PlayerGameContent )
	{
		Debug.Log( string.Format( " Point0 : {0}, Point1 : {1}, Point2 : {2}, Point3 : {3}",
		                          PlayerGameContent.MatchPlayerPoint,
		                          m_nMatchMaxPoint,
		                          PlayerGameContent.TimePoint,
		                          PlayerGameContent.MVPPoint ) );
		// The match maximum point is always added in, whether the side won or lost.
		return PlayerGameContent.MatchPlayerPoint + m_nMatchMaxPoint + PlayerGameContent.TimePoint + PlayerGameContent.MVPPoint;
	}

	/// <summary>
	/// Values of c_nRare (5) or more give a rare box; anything lower gives a normal box.
	/// </summary>
	public static eGOALBOX GetGoalBox( int nValue )
	{
		int nGoalBox = ( nValue >= c_nRare ) ? (int)eGOALBOX.GOLD : (int)eGOALBOX.SILVER;

		return (eGOALBOX)nGoalBox;
	}


	/// <summary>
	/// A goal needs a successful shot and a goalkeeper at 0 HP or less. It also needs the target's
	/// side on POS_DF, or every active card object of that side at 0 HP or less.
	/// </summary>
	public bool IsGoal( BattleCard TargetCard )
	{
		if( !Instance.ShootSuccess )
			return false;

		Card GoalKeeperCard = TargetCard.m_Owner.GetFormationCard( eBATTLEPLAY_POSITION.POS_GK, 0 );
		if( GoalKeeperCard.HP > 0 ) return false;

		// GKEEP의 HP가 0이고 유저가 DEF에 위치함
		if( GoalKeeperCard.HP <= 0 && TargetCard.m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_DF ) return true;

		// 사망이 되었을 경우, 부활 ing 상태 처리가 될 경우
		if( GoalKeeperCard.IsDie() || GoalKeeperCard.IsBlackOut() ) {
			if( TargetCard.m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_DF ) return true;
		}
		
		// DEF에 있는 모든 카드가 HP가 0이거나 사망, 부활하는 상태일 때도 항상 GOAL이다. 2013.11.09
		if( TargetCard.m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_DF )
		{
			bool bDie = true;
			
			// Scans active card objects only, so inactive slots do not block a goal.
			Transform CardsParent = CardPanelManager.Instance.GetPlayerCardsParent( TargetCard.m_Owner );

			for( int i = 0; i < CardsParent.childCount; i++ )
			{
				GameObject Child = CardsParent.GetChild( i ).gameObject;

				if( Child.activeSelf )
				{
					BattleCard battleCard = Child.GetComponent<BattleCard>();

					if( battleCard.m_CardInfo.HP > 0 ) bDie = false;
				}
			}

			if( bDie ) return true;
		}
		
		return false;
	}

	/// <summary>
	/// No line move ever happens when the target side is already on POS_DF. Otherwise any of these
	/// triggers one: a steal counter, a dead or blacked-out target on a counter, any dead or
	/// blacked-out card in the current target list, or every active card of the target side at 0 HP
	/// or less.
	/// </summary>
	public bool IsLineMove( BattleCard TargetCard )
	{
		if( TargetCard.m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_DF )
			return false;
		if( ( Instance.CounterAttack && Instance.CounterByStealForLineMove ) ) return true;
		if( Instance.CounterByAttackSteal )
			if( TargetCard.m_CardInfo.IsDie() || TargetCard.m_CardInfo.IsBlackOut() ) return true;
		if( Instance.CounterAttack )
		{
			// die, 부활(still 블루, run 블루) 상황에는 counter 무조건 발생하지 않으며 아래 if문은 die, black out만을 체크한다.
			if( TargetCard.m_CardInfo.IsDie() || TargetCard.m_CardInfo.IsBlackOut() ) return true;
			// winGK일 때 die상태가 되고 line move가 적용된다. winGK 버프는 counter 확률되는 카드 타입이 한정적이다.
			// winGK는 die 되도 보호되지만, line move 체크는 여기서 하므로 따로 winGk buff 종료 작업은 필요없다.
		}
		
		for( int i = 0; i < CardPanelManager.Instance.m_TargetObjectList.Count; i++ )
		{
			BattleCard targetCard = CardPanelManager.Instance.m_TargetObjectList[i].GetComponent<BattleCard>();
			if( targetCard.m_CardInfo.IsDie() || targetCard.m_CardInfo.IsBlackOut() ) return true;
		}
		
		// DEF에 모든 카드의 HP가 0인 경우가 있다. 이 때 KO에 의해 사망한경우 LineMove가 되지 않는 사항이 생긴다.
		// 2013.11.09
		bool bDie = true;
		Transform CardsParent = CardPanelManager.Instance.GetPlayerCardsParent( TargetCard.m_Owner );
		for( int i = 0; i < CardsParent.childCount; i++ )
		{
			GameObject Child = CardsParent.GetChild( i ).gameObject;
			if( Child.activeSelf )
			{
				BattleCard battleCard = Child.GetComponent<BattleCard>();
				if( battleCard.m_CardInfo.HP > 0 ) bDie = false;
			}
		}
		if( bDie ) return true;
		
		return false;
	}

	public User GetLongPassEnemy( User LongPassUser )
	{
		if( LongPassUser is Player )
			return Singleton<BattleInfo>.Instance.RivalPlayer;

		return Singleton<BattleInfo>.Instance.UserPlayer;
	}

	// 해당 라인에 살아 있는 카드가 존재하는지 체크하는 함수
	// 죽은 카드가 아니고 블랙아웃된 카드가 아닌 경우
	private bool IsAliveCardInLine( User player, eBATTLEPLAY_POSITION LinePos )
	{
		int posCardCount = player.GetFormationCardCont( LinePos );
		int linePos = player.GetFormationTotalCount( (eBATTLEPLAY_POSITION)( (int)LinePos - 1 ) );
		bool lineAlive = false;

		for( int i = 0; i < posCardCount; ++i )
		{
			Card card = player.GetCard( linePos + i );
			if( card.IsAlive() && !card.IsBlackOut() )
			{
				lineAlive = true;
			}
		}

		return lineAlive;
	}

	public bool IsValidLongPassCommand( User player, BattleCard ActionCard )
	{
		return false;
	}

	// roo pass 대상 선수 선정 함수
	// fw에 플레이어 선수 배치 시 파라미터에 fw을 넘겨주도록 한다.
	public eBATTLEPLAY_POSITION GetLongPassLine( BattleCard LongPassCard )
	{
		if( LongPassCard.m_CardInfo.data.ActiveSkill != null )
		{
			if( LongPassCard.m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_MF )
				return eBATTLEPLAY_POSITION.POS_FW;

			switch( LongPassCard.m_CardInfo.data.ActiveSkill.Sk_condition_value1 )
			{
			 case 1: return eBATTLEPLAY_POSITION.POS_MF;
			 case 2: return eBATTLEPLAY_POSITION.POS_FW;
			}
		}
		if( LongPassCard.m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_MF )
			return eBATTLEPLAY_POSITION.POS_FW;

		return eBATTLEPLAY_POSITION.POS_MF;
	}

	// 전달받은 라인의 enemy 라인 반환 함수
	// 사거리가 1이므로 함수를 둔다.
	public eBATTLEPLAY_POSITION GetLongPassLineEnemy( BattleCard LongPassCard )
	{
		if( LongPassCard.m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_MF )
			return eBATTLEPLAY_POSITION.POS_DF;

		return eBATTLEPLAY_POSITION.POS_MF;
	}

	// 전달받은 라인의 enemy 라인 반환 함수
	// 사거리가 1이므로 함수를 둔다.
	public eBATTLEPLAY_POSITION GetLongPassLineEnemy( eBATTLEPLAY_POSITION LongPassCardLine )
	{
		if( LongPassCardLine == eBATTLEPLAY_POSITION.POS_MF )
			return eBATTLEPLAY_POSITION.POS_DF;

		return eBATTLEPLAY_POSITION.POS_MF;
	}

	/// <summary>
	/// Counter chance is the defender's adjusted value minus the attacker's, capped at 0.5. For
	/// example, 0.45 - 0.2 gives 25%. Both flags are reset first, and they are forced off during
	/// the tutorial and on shots.
	/// </summary>
	public void SetCounter( BattleCard _AttackCard, BattleCard _TargetCard, bool bShoot = false )
	{
		if (_TargetCard == null) return;


		CounterAttack = false;
		CounterByStealForLineMove = false;
		
		// Each side's chance is raised by the opponent's DecRateCounterEnemy factor.
		float				fixedAtCounterChance = _AttackCard.m_CardInfo.CounterChance + _AttackCard.m_CardInfo.CounterChance * _TargetCard.m_CardInfo.DecRateCounterEnemy;
		float				fixedDfCounterChance = _TargetCard.m_CardInfo.CounterChance + _TargetCard.m_CardInfo.CounterChance * _AttackCard.m_CardInfo.DecRateCounterEnemy;
		float				attDiff = fixedDfCounterChance - fixedAtCounterChance;
		if( attDiff > 0 ) {
			// 190라운드 변경에 따른 counter확률 개편 - 2013.11.11
			// 양측 counter 수치의 차이가 0.5 이상일 때 counter 확률은 50%로 본다.
			if( attDiff > 0.5f ) attDiff = 0.5f;
			
			if( Util.IsSuccessProbability( 100, (int)( Mathf.Max( 0f, attDiff ) * 100f ) ) ) CounterAttack = true;
		} else {
			CounterAttack = false;
		}
		
		if( TutorialManager.CreateInstance) { // counter x 2013.12.18추가, line move x 2014.01.03
			CounterAttack = false;
			CounterByStealForLineMove = false;
		}

		if( bShoot ) CounterAttack = false;
	}

	/// <summary>
	/// Damage = ATK - ATK * DEF / (DEF + 480) * 0.9, where DEF is first raised by the attacker's
	/// DecRateDEFEnemy. With ATK 200 and DEF 480 the result is 110. It never drops below 1.
	/// </summary>
	public int GetCardAttackDamage( Card ATKCard, int nAttackCardATK, Card TargetCard )
	{
		float fattack = 0;
		int TargetCardDEF = TargetCard.DEF;
		TargetCardDEF += (int)(TargetCardDEF * ATKCard.DecRateDEFEnemy );
		fattack = nAttackCardATK - nAttackCardATK * (TargetCardDEF / (TargetCardDEF + 480.0f))*(90f/100f);
		
		if( fattack < 1f ) fattack = 1f;
		
		return (int)fattack;
	}

	public int GetCardStealDamage( Card STEALCard, int nAttackCardSTEAL, Card TargetCard )
	{
		float fsteal = 0;
		int TargetCardDEF = TargetCard.DEF;
		TargetCardDEF += (int)(TargetCardDEF * STEALCard.DecRateDEFEnemy);
		fsteal = nAttackCardSTEAL - nAttackCardSTEAL * (TargetCardDEF / (TargetCardDEF + 480.0f))*(90f/100f);
		
		if( fsteal < 1f ) fsteal = 1f;
		
		return (int)fsteal;
	}

	public int GetDamageByAttack( Card ATKCard, int nAttackCardATK, Card TargetCard )
	{
		// Received damage is 70% of the formula result, so 110 becomes 77.
		return (int)( GetCardAttackDamage( ATKCard, nAttackCardATK, TargetCard ) * c_fAttackStealReceiveRate );
	}
	public int GetDamageBySteal( Card STEALCard, int nStealCardSTEAL, Card TargetCard )
	{
		return (int)( GetCardStealDamage( STEALCard, nStealCardSTEAL, TargetCard ) * c_fAttackStealReceiveRate );
	}
	/// <summary>
	/// Counter damage reuses the steal formula with the attacker's STEAL stat.
	/// </summary>
	public int GetCardCounterDamage( Card AttackCard, Card TargetCard )
	{
		return GetDamageBySteal( AttackCard, AttackCard.STEAL, TargetCard );
	}
	
	public float GetElementWinRateDamage( Card AttackCard )
	{
		return c_fElementAtkMultiple;
	}

	public void SetRoundTick( bool bEnable )
	{
		m_bEnableRoundTick = bEnable;
		m_fATBTickTime = 0f;
	}

	/// <summary>
	/// The new owner must be non-null, because its animation is turned on without a check. The
	/// previous owner's animation is turned off first so only one card shows it.
	/// </summary>
	public void SetBallOwner( BattleCard BattleCardInfo )
	{
		if( BallOwnCard != null )
		{
			BallOwnCard.EnableBallOwnAnim( false );
		}

		BallOwnCard = BattleCardInfo;
		BallOwnCard.EnableBallOwnAnim( true );
	}

	/// <summary>
	/// Hands the ball to the center card of the current owner's side, and does nothing if there is
	/// no such card. A ball owner must already be set.
	/// </summary>
	public void SetBallOwnerByKickOffPass()
	{
		BattleCard BallOwnBCard = CardPanelManager.Instance.GetBattleCard( Instance.BallOwnCard.m_Owner, eDETAILPOS.CENTER );
		if( BallOwnBCard != null ) {
			SetBallOwner( BallOwnBCard );
		}
	}


	public int GetIncAGByPass( Card PassCard )
	{
		return c_nMaxSpirits;
	}
	public int GetIncATKByPass( Card PassCard )
	{
		return PassCard.PASS;
	}

	/// <summary>
	/// TEC * 10, clamped to 0..800. TEC 95 gives 800.
	/// </summary>
	public int GetDecAGByBlock( Card BlockCard )
	{
		int AGFormula = (int)( BlockCard.TEC * 10 );
		return Mathf.Clamp( AGFormula, 0, c_nMaxDecATBByBlock );
	}

	/// <summary>
	/// One hundred spirit points per skill level. Max level 3 needs 300, which equals
	/// c_nMaxSpirits.
	/// </summary>
	public int GetNeedSkillSpirits( Card SkillCard )
	{
		return SkillCard.data.ActiveSkill.Sk_Max_Level * 100;
	}
	
	// 190 방어력 체크식 수정
	public float GetCollaboDefenseRate( Card CardInfo )
	{
		// 수비 비율 = (기본수치 + 카드 수비력에 기본수치 더함 / 카드 특성 수치와 레벨수치 합산) * 100
		return ( 5.0f + CardInfo.DEF / 12f ) / ( CardInfo.data.Lv + 30 ) * 0.01f;
	}
	
	// 진행시간 2013.11.12
	public void SetIncRoundTick( float timeboost )
	{
		IncRoundTick = (int)( 1f / timeboost * c_nIncRoundTick );
	}
	
	// 죽은 카드 부활 시 부활할 체력 값 2014.09.24
	public int GetRespawnHP( Card CardInfo )
	{
		return (int)( CardInfo.Mental * 100 );
	}
}
