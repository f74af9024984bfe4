/// <summary>
/// Each member keeps the value of its position, so inserting or reordering shifts every later code;
/// append new kinds just before MAX.
/// </summary>
public enum eCMISSION_TYPE : int
{
	CWIN = 0, // 승리
	CGOAL, // 골
	CGOAL2, // 골2
	CCARD1, // 카드보유1
	CCARD2, // 카드보유2
	CSCORE, // 스코어
	CFP, // 로컬 타임어택 용 누적 필살기 
	CMATCH, // 로컬 타임어택 용 누적 경기횟수 
	GETGP, // GP 획득
	GCHF, // 보유형 카드 첫번째 뽑기
	GCHS, // 보유형 카드 열번째 뽑기 
	GCHF2, // 보유형 카드 첫번째 뽑기2 
	GCHS3, // 보유형 카드 열번째 뽑기
	GCHF3, // 보유형 카드 첫번째 뽑기3 
	GCHS4, // 보유형 카드 열번째 뽑기3
	GCHF4, // 보유형 카드 첫번째 뽑기4 
	GCHS5, // 보유형 카드 열번째 뽑기4 
	ENCCO, // 강화하기
	GETGD, // GOLD 획득 
	MATHC, // 선수 부활시키기
	MATHF, // 필살기 부활시키기
	RNKUP, // 랭킹 상승
	SCOUT, // 스카우트
	MATMC, // 경기 승리하기
	MATSC, // 경기 승리하기 난이도별 
	EVLCO, // 진화하기
	COLCC, // 콜로세움 경기승리
	COLHM, // 콜로세움 최고승점
	COLGP, // 콜로세움 승리 GP 획득
	ACTF, // 액티브 필살기 발동 
	GETR3, // R등급 이상 선수 획득
	SPEED, // 경기 주도속도
	MSKU, // 미션 스킵 
	GETFP, // FP 획득
	TMATC, // 경기 시작
	GETCR, // 카드 획득
	MATNC, // 경기 승리
	PVPRATE,		// PVP 레이팅 상승
	PVPWIN,			// 승리
	PVPTWIN,		// 연승
	PVPGRAD,		// 등급달성
	PVPGD,			// 획득골드량
	ITENC,			// 아이템 강화
	ITSEL,			// 아이템 판매
	ITGET,			// 아이템 획득
	ITGETF,			// F급 및 장비 아이템 획득
	ITEVOL,			// 아이템 진화
	MSCORE,			// 골키퍼 미션

	/// <summary>
	/// MAX equals the count of real kinds and is usable as an array size or loop bound, so it must
	/// stay last.
	/// </summary>
	MAX
}

public enum eCOLOSSEUM : int
{
	NORMAL = 0,
	CHAMPION,

	MAX
}

/// <summary>
/// NOTHING is -1 so that NORMAL starts at 0; MAX counts the real contents, which is five.
/// </summary>
public enum eCONTENT : int
{
	NOTHING = -1,
	NORMAL,
	SPECIAL,
	COLOSSEUM,
	LEAGUE,
	ALLSTAR,

	MAX,
}

/// <summary>
/// Here nothing is 0 and the five elements run 1 to 5, which matches eColElement; that enum adds
/// special at 6 and has no zero member.
/// </summary>
public enum eChElement : int
{
	nothing,
	fire,
	electric,
	wind,
	light,
	darkness,

	MAX
}

/// <summary>
/// The values are set explicitly and run 0 to 17 with no gaps, so the number of a position does not
/// depend on member order.
/// </summary>
public enum eChExpertPosition : int
{
	NONE = 0,//없음
	LWF = 1,//LW (Left Wingforward)
	ST = 2,//ST FC (Striker)(Forward Center)
	SS = 3,//(Second Striker)(Attacking Midfielder)
	RWF = 4,//RW (Right Wingforward)
	LWM = 5,//LW (Left Winger)
	CAM = 6,//CAM (Center Attacking Midfielder)
	RWM = 7,// RW (Right Winger)
	LM = 8,//LM (Left Midfielder)
	CM = 9,//CM (Center Midfielder)
	RM = 10,//RM (Right Midfielder)
	CDM = 11,//CDM (Center Defending Midfielder)
	LWB = 12,//LWB (Left Wingback)
	RWB = 13,//RWB (Right Wingback)
	LB = 14,//LB (Left Fullback)
	CB = 15,//CB (Center Backer)
	RB = 16,//RB (Right Fullback)
	GK = 17,//GK (Goalkeeper)

}

/// <summary>
/// There is no zero member, so a default-initialised field of this type holds no named value.
/// </summary>
public enum eChGender : int
{
	man = 1,
	woman = 2,
}

/// <summary>
/// The values 1 to 7 match the same names in eSkConditionPos, whose ALL takes 0 where this enum has
/// NONE, so the two agree only for the named positions; PVP at 8 has no counterpart there.
/// </summary>
public enum eChPosition : int
{
	NONE = 0,
	FW = 1,
	MF = 2,
	DF = 3,
	GK = 4,
	SP = 5,
	TR = 6,
	CT = 7,
	PVP = 8,
}

public enum eChRotation : int
{
	C = 0,//센터
	L = 1,//좌
	R = 2,//우,
}

/// <summary>
/// The ids are not contiguous; they come in pairs within each ten, so they cannot be used as array
/// indices or loop bounds.
/// </summary>
public enum eChTeamID : int
{
	tiger = 1,
	champions = 2,
	etc = 9,
	metro = 11,	minerva = 12,
	cartina = 21, nadir = 22,
	heavens = 31, yggdrasil = 32,
	krusen = 41, hellion = 42,
}

/// <summary>
/// Numbering starts at 1, so a default value of 0 is not a named type.
/// </summary>
public enum eChType : int
{
	PHY = 1,//힘
	BAL = 2,//밸런스
	INT = 3,//지혜
	SPD = 4,//속도
	ABI = 5,//기술
	ATK = 6,//공격
	SUP = 7,//보조
	HER = 8,//영혼
}

public enum eColElement : int
{
	fire = 1,
	electric = 2,
	wind = 3,
	light = 4,
	darkness = 5,
	special = 6,
}

public enum eDEFAULTCARD : int
{
	NOTHING = 0,
	MAN,
	WOMAN,
	MAX,
}

public enum eDETAILPOS : int
{
	LEFT = 0,
	CENTER,
	RIGHT,

	MAX
}

public enum eFAILMATCH : int
{
	NOTHING = 0,
	MATCH,
	COLOSSEUM,
	GALAXYMATCH,

	MAX
}

public enum eFIGHTPOINT : int
{
	NOTHING = 0,
	EXCEED,
	DOMINATE,
	STRATEGY,
}

public enum eGOALBOX : int
{
	SILVER = 0,
	GOLD
}

public enum eGachaTable
{
	GERCs,
	GEGCs,
	GEBCs,
	GEYCs,
	GEPCs,
	GRCs,
	GGCs,
	GBCs,
	GYCs,
	GPCs,
};

public enum eHELPCARD : int
{
	NOTHING = 0,
	FRIEND,
	HERO,
}

public enum eHISTORY : int
{
	NONE = 0,
	CARD,
	RAID_LV50,
	SMATCH,
	RAID_LV100,
	RAID_LV150,
}

public enum eLanguage : int
{
	ko,
	en,
	fr,
	de,
	ja,
	zh_CN,
	zh_TW,
	xu
}

public enum eMAINPAGE : int
{
	BATTLE,
	MAIN,
	MANAGE,

	MAX
}

/// <summary>
/// The stored type is a byte, so there is room for at most 256 states.
/// </summary>
public enum eMailSealState : byte
{
	NEW,
	READ,
	READ_AND_GET,
	DELETE
}

public enum eMatchType : int
{
	TRA = 1,	// TRAINING MATCH
	MAT,		// MATCH
}

public enum eMission : int
{
	MISSION = 0,
	CMISSION,
	SMISSION,
	SMISSION_SEASON,
	MAX
}

/// <summary>
/// NONE is -1, so this enum cannot index an array until NONE is excluded; GOLD through ITEMBOX run
/// 0 to 10 with MAX at 11.
/// </summary>
public enum eMissionRewardType : int
{
	NONE = -1,
	GOLD = 0, //골드
	BP = 1, //BP
	CRY = 2, //CRY
	CARD = 3, //카드
	EXP = 4, //EXP
	GP = 5, //GP
	FP = 6, //FP
	GTKET = 7, //가차티켓
	ITEM = 8, //아이템박스
	CARDBOX = 9, //카드박스
	ITEMBOX = 10, //아이템박스

	MAX
}

public enum eMissionStatus : int
{
	PROGRESS = 0,
	COMPLTE,
	COMPLTE_RECEIVE,

	MAX
}

/// <summary>
/// Its members from GOAL onward share names with eCMISSION_TYPE in the same order, but the two
/// start at different members and so give different numbers for the same name; convert between them
/// by name, not by casting the number.
/// </summary>
public enum eMissionType : int
{
	NONE = -1, //타입없음
	GOAL = 0,// N회 이상 골 넣기 
	GOAL2, // N회 이상 골 넣기 2
	WIN, // N승 하기
	WIN2, // N승 하기2 
	NOLOSE, // 무결패 경기 N판 이상 승리하기 
	SCORE, // 경기에서 최종 스코어 N점 이상 차이로 승리하기 
	GETGP, // GP N포인트 획득하기 
	GCHF, // 첫번째 뽑기 보유형 갯수 N개 이상 달성
	GCHS, // 열번째 뽑기 보유형 갯수 N개 이상 달성
	GCHF2, // 첫번째 뽑기 보유형 갯수 N개 이상 달성 2
	GCHS3, // 열번째 뽑기 보유형 갯수 N개 이상 달성 2
	GCHF3, // 첫번째 뽑기 보유형 갯수 N개 이상 달성 3 
	GCHS4, // 열번째 뽑기 보유형 갯수 N개 이상 달성 3
	GCHF4, // 첫번째 뽑기 보유형 갯수 N개 이상 달성 4
	GCHS5, // 열번째 뽑기 보유형 갯수 N개 이상 달성 4
	ENCCO, // 강화횟수 N회 이상 달성 
	GETGD, // GOLD 획득량 
	MATHC, // 부활횟수 N회 이상 달성 
	MATHF, // 필살기 부활횟수 N회 이상 달성 
	RNKUP, // 랭킹 업데이트 시 랭킹 N 이상 상승
	SCOUT, // 스카우트 완료 카운트 
	MATMC, // 경기 승리 카운트 
	MATSC, // 경기 승리 카운트 최종난이도 기준 
	EVLCO, // 진화횟수 / N회 이상 달성 
	COLCC, // 콜로세움 승리하기 N연승
	COLHM, // 콜로세움 최종 획득 승점 N 이상 달성 
	COLGP, // 콜로세움 승리 시 GP N포인트 이상 획득
	ACTF, // 액티브 스킬 발동 N 이상 달성 
	GETR3, // N등급 이상 카드 획득하기 
	SPEED, // 경기 과정 중 N초 동안 공격,슛,롱패스,드리블 중 1가지 r동작 실행 + 승리
	MSKU, // 스킵 사용 N회 이상 달성
	GETFP, // FP 획득 N포인트 
	TMATC, // 경기 시작 
	GETCR, // 카드 획득 
	MATNC, // n경기 승리

	PVPRATE,		// PVP 레이팅 상승
	PVPWIN,		// 승리
	PVPTWIN,		// 연승
	PVPGRAD,		// 등급달성
	PVPGD,		// 획득골드량
	ITENC,			//아이템 강화
	ITSEL,			//아이템 판매
	ITGET,			//아이템 획득
	ITGETF,		//F급 및 장비 아이템 획득
	ITEVOL,		//아이템 진화
	MSCORE,		//골키퍼 미션

	MAX
}

public enum eNORMALMATCH : int
{
	NOTHING = 0,
	PROGRESS,
	COMPLETE,
	DISABLE,

	MAX
}

public enum eOPTION : int
{
	BGM = 0,
	EFF,
	MENT,
	PUSH,
	VIBRATION,
	SPEECHBUBBLE,
	MAX
}

/// <summary>
/// PLAYER_MAX is two, so it fits as a size for arrays holding the user and rival sides.
/// </summary>
public enum ePLAYER : int
{
	PLAYER_USER = 0,
	PLAYER_RIVAL,

	PLAYER_MAX
}

public enum ePROFILE : int
{
	GOLD = 0,
	HONOR,
	MATCH,
	RAID,
	MISSION,
	S_MISSION,
	CARD,

	MANAGER,
	SUPER_RARE,
	LEAGUE,
	CHALLENGE,
	COLO_HIGH_MATCH,
	COLO_HIGH_SCORE,

	INTERATION_RANKING,
	INTERATION_BESTSCORE,
	INTERATION_TOURNAMENT,
	INTERATION_BESTLEAGUE,

	COLLECTION_RATE,

	PROFILE_MAX
}

/// <summary>
/// The values are explicit and contiguous from 0, so MAX at 7 gives the number of leagues.
/// </summary>
public enum ePVPLEAGUE : int
{
	BRONZE = 0,
	SILVER = 1,
	GOLD = 2,
	PLATINUM = 3,
	DIAMOND = 4,
	CHAMPIONS = 5,
	GALAXY = 6,
	MAX = 7,
};

/// <summary>
/// The members run 0 to 4 in bracket order, from the round of sixteen down to the last step; MAX at
/// 5 gives their count.
/// </summary>
public enum ePVPLEAGUESTEP : int
{
	STEP16 = 0,
	STEP8 = 1,
	STEP4 = 2,
	STEP2 = 3,
	STE1 = 4,
	MAX = 5,
};

public enum eRESULT_ELEMENT : int
{
	WIN,
	DRAW,
	LOSE,

	MAX
}

public enum eRTSKEFFECT
{
	SK_RT_Eff_IncHP = 0,//HP증가
	SK_RT_Eff_IncRateHP,//HP증가율-Max
	SK_RT_Eff_IncATB,//ATB증가
	SK_RT_Eff_DecATB,//ATB감소
	SK_RT_Eff_OrganicDamage,//궁극기 데미지 증감률
	SK_RT_Eff_OrganicRecovery,	//궁극기 회복량 증감률

	SK_RT_Eff_IncRateSpirits,//시즌별 기력 증가율 
	SK_RT_Eff_DecRateSpirits,//시즌별 기력 감소율 

	SK_RT_Eff_DecRateHP,//HP 감소율-MaxHP
}

/// <summary>
/// The stored type is a byte, so every value must stay within 0 to 255; the numbering differs from
/// eMissionRewardType (for example CARDBOX is 11 here and 9 there), so the two do not convert by
/// casting.
/// </summary>
public enum eRewardType : byte
{
	NONE = 0,
	GOLD = 1, //골드
	CASH = 2, //캐쉬
	CARD = 3, //카드
	FP = 4, //FP
	STAMINA = 5, //스테미나
	GP = 6, //GP
	EXP = 7, //경험치
	BP = 8, //BP
	TICKET = 9, //가차티켓
	ITEM = 10, //아이템
	CARDBOX = 11, //카드박스
	ITEMBOX = 12, //아이템박스
	BUFF = 13,	//버프 룰렛용
	MAX = 14
}

public enum eSCENE : int
{
	LOGIN = 0,
	MAIN,
	MAIN_CARDMANAGE,
	MAIN_GACHA,
	BATTLE
}

public enum eSELECT_BATTLECARD : int
{
	NOTHING = 0,
	MAIN,
	SUB,
	BACKUP,

	AUTOBACKUP_READY,
	ROTATE,
	AIBACKUP,
	AIMAIN,
	AISUB
}

public enum eSE_EVENTTYPE : int
{
	SE_PrevEnter = 0,//출전기록
	SE_EndMatch,		// 경기가 완료 되었습니다
	SE_WinMatch,		//경기를 승리하였습니다
	SE_WinLeague,//리그 승리

	MAX
}

public enum eSE_Type : int
{
	SE_AllDestroy = 0,	// 모든 이펙트 파괴
	SE_BackGray,		// 화면 통째로 회색(아무런 터치 동작 정의 안됨)
	SE_DescImg,			// 화면 통째로 이미지
	SE_DescLeft,			// 화면 통째로 좌측 이동
	SE_DescRight,		// 화면 통째로 우측 이동
	SE_Destroy,			// 선언된 이펙트 파괴
	SE_ImgLeft,			// 화면 좌측 이미지
	SE_ImgLeftGray,		// 화면 좌측 이미지 + 회색
	SE_ImgMoveDestroy,	// 화면 제거(미사용)
	SE_ImgRight,			// 화면 우측 이미지
	SE_ImgRightGray,		// 화면 우측 이미지 + 회색
	SE_TouchScreen,		// 터치시 이벤트가 다음으로 넘어간다

	TT_MAX
}

/// <summary>
/// NOTHING is -1 so that CASH is 0 and MAX equals the two real pages.
/// </summary>
public enum eSHOPPAGE : int
{
	NOTHING = -1,
	CASH = 0,
	GOLD,
	MAX,
};

/// <summary>
/// SK_Con_Act_Valid is fixed at 1 and later members count up from it, so inserting a member
/// renumbers every condition after it; the unused Temp members hold their slots so that later
/// values do not move.
/// </summary>
public enum eSKCONDITION
{
	NOTHING = 0,
	SK_Con_Act_Valid = 1,			//발동가능-물질전용//리셋횟수 있어야만함 그리고 아직 발동 하지않아야함
	SK_Con_Passive,				//전투시
	SK_Con_Ace_OverHP,		//MaxHP의 50% 이상 상태에서 일정확률 발동
	SK_Con_Ace_UnderHP,	//MaxHP의 50% 이하 상태에서 일정확률 발동
	SK_Con_Ace_Fire,		//불 속성 포지션으로 있을경우-일정확률로 발동
	SK_Con_Ace_Electric, //전기
	SK_Con_Ace_Wind,	//풍,
	SK_Con_Ace_Light,	//빛
	SK_Con_Ace_Dark, //어둠
	SK_Con_Ace_AllElement, //종합적으로 1개포지션 이상의 5속성이 적합한 경우5
	SK_Con_Ace_TypePHY,  //피지컬 타입
	SK_Con_Ace_TypeABI,//기술
	SK_Con_Ace_TypeSPD,//신체
	SK_Con_Ace_TypeINT,//지능
	SK_Con_Ace_TypeBAL,//밸런스
	SK_Con_Ace_TypeSUP,//보조
	SK_Con_Ace_TypeALL,
	SK_Con_Ace_AllTypeElement,
	SK_Con_CriticalAttack,//크리티컬 공격시 일정 확률로 발동
	SK_Con_CounterAttack,//카운터 어택당할시-일정확률로 발동
	SK_Con_Steal,//스틸 당할시-일정확률로 발동PASS
	SK_Con_Attack,	//공격시-일정확률로 발동
	SK_Con_Shoot,	//슛을 칠시-일정확률로 발동
	SK_Con_Pass,	//패스시-일정확률로 발동
	SK_Con_StartBonusATB,	//시작시ATB고정지급
	SK_Con_FeedBack1,  // 독
	SK_Con_FeedBack2,  // 출혈
	SK_Con_EnableActiveSkill,  // 필살기 발동 가능상태

	SK_Con_HaveDebuff,  // 디버프 보유시
					   
	SK_Con_AtAttackToMe,  // 내 카드가 상대를 공격할경우
	SK_Con_AtAttackToYou,  // 상대 카드가 날 공격할 경우
	SK_Con_AtAttackedToMe, // 상대 카드가 날 공격했을 때
	SK_Con_AtAttackedToYou, // 내 카드가 상대를 공격했을 때
	SK_Con_AtYouDie, // 특정 조건일 때 상대 카드가 죽었을 때
	SK_Con_SuccessAttack, // 공격 성공 시
	
	SK_Con_Temp36,	// 미사용
	SK_Con_Temp37,	// 미사용
	SK_Con_Temp38,	// 미사용
	SK_Con_Temp39,	// 미사용
	SK_Con_Temp40,	// 미사용
	SK_Con_ActiveSteal,	// 분실
	SK_Con_ActiveAttack, // 공격
	SK_Con_ActiveShoot, // 슈팅
	SK_Con_ActivePass, // 패스
	SK_Con_ActiveLongPass, // 롱패스
	SK_Con_BallOwnCard, // 공 소유 상태

	SK_Action_Practice,			// 연습 필살기 (User: 효과 정리 시 유지)
	SK_Action_Seccond_Practice,	// 두번째 연습 필살기
}

/// <summary>
/// Most members count up from the previous one, so a removal or insertion shifts all later effect
/// codes up to the next explicit value.
/// </summary>
public enum eSKEFFECT
{
	NOTHING = 0,
	SK_Eff_IncHP = 1,	//HP증가
	SK_Eff_IncRateHP,	//HP증가율	//2
	SK_Eff_IncAtk,	//Atk증가
	SK_Eff_IncRateAtk,	//Atk증가율
	SK_Eff_DecAtk,	//Atk감소
	SK_Eff_DecRateAtk,	//Atk감소율

	SK_Eff_IncDef,	//방어구 증가
	SK_Eff_IncRateDef,	//방어구 증가율
	SK_Eff_DecDef,	//방어구 감소
	SK_Eff_DecRateDef, //방어구 감소율

	SK_Eff_DecRateDamage,	// 데미지 감소율
	SK_Eff_IncRateDamage,	// 데미지 증가율

	SK_Eff_RecoveryHPByDamage, // 데미지량 수치에 비례한 HP회복량
	SK_Eff_PlusCritical, // 나의 공격시 특정 확률로 크리티컬 확률 증가

	/// <summary>
	/// Fixed at 16 even though counting on from SK_Eff_PlusCritical at 14 would give 15, so no
	/// effect here takes 15.
	/// </summary>
	SK_Eff_IncRateMental = 16,	// 정신력증가률
	SK_Eff_DecRateMental,	// 정신력감소률

	SK_Eff_IncRateBallOwn,//PASS
	SK_Eff_DecRateBallOwn, //STEAL

	SK_Eff_IncRateActionSpeed, // 행동지연율 증가
	SK_Eff_DecRateActionSpeed, // 행동지연율 감소
	SK_Eff_IncRateCriticalChance, // 치명타 발생률 증가
	SK_Eff_DecRateCriticalChance, // 치명타 발생률 감소
	SK_Eff_IncRateCounterChance, // 역습 발생률 증가
	SK_Eff_DecRateCounterChance, // 역습 발생률 감소

	SK_Eff_IncRateATB,	// ATB 증가율
	SK_Eff_DecRateATB,	// ATB 감소율

	SK_Eff_IncRateSpirits,	// 시즌별 기력 회복량 증가  하이라이트
	SK_Eff_DecRateSpirits,	// 시즌별 기력 회복량 감소  상처

	//*********신규효과*************************************
	SK_Eff_IncRateMaxHP,		// 맥스 HP증가율
	SK_Eff_DecRateMaxHP,		// 맥스 HP감소율

	SK_Eff_DecRateDEFEnemy,		// 상대방의 방어구 감소율
	SK_Eff_DecRateCounterEnemy, // 상대방의 카운터 발생률 감소율
	SK_Eff_DecRateCriticalEnemy,  // 상대방의 크리티컬 발생률 감소율

	SK_Eff_AddIncRateATKToGK, // 대상이 골키퍼일경우 ATK 상승률 증가

	SK_Eff_Temp36,
	SK_Eff_Temp37,
	SK_Eff_Temp38,
	SK_Eff_OneMoreAction, //연속 동작 부여.
	SK_Eff_Temp40,
	SK_Eff_BlackOut,		// 전체화면 사라짐 

	SK_Eff_Over2IncRateATK, // 대상수 2명 이상 시 ATK 추가 증가율
	SK_Eff_Over2IncRateATB, // 대상수 2명 이상 시 ATB 증가율

	SK_Eff_IncATKByRatePASS, // PASS의 수치 에 따른 ATK 증가율
	SK_Eff_IncATKByRateTEC, // TEC의 수치 에 따른 ATK 증가율

	SK_Eff_Temp46, // 미사용 
	SK_Eff_DecRateDamageRedElement, // 상성이 "적색일 때" 데미지 감소율
	SK_Eff_DecRateDamageBlueElement, // 상성이 "청색일 때" 데미지 감소율
	SK_Eff_DecRateDamageGreenElement, // 상성이 "녹색일 때" 데미지 감소율
	SK_Eff_DecRateDamageYellowElement, // 상성이 "황색일 때" 데미지 감소율
	SK_Eff_DecRateDamagePurpleElement, // 상성이 "보라색일 때" 데미지 감소율

	SK_Eff_IncRatePass,
	SK_Eff_DecRatePass,

	SK_Eff_IncRateSteal,
	SK_Eff_DecRateSteal,

	SK_Eff_IncRateByPassEffect,

	SK_Eff_IncRateAtkSteal,
	SK_Eff_DecRateAtkSteal,

	SK_Eff_MinATB,

	SK_Eff_IncSpd,
	SK_Eff_DecSpd,

	SK_Eff_IncMaxHP,		// 맥스 HP증가
	SK_Eff_DecMaxHP,		// 맥스 HP감소

	SK_Eff_IncPass,
	SK_Eff_DecPass,

	SK_Eff_IncSteal,
	SK_Eff_DecSteal,
	
	SK_Eff_IncAtkSteal,
	SK_Eff_DecAtkSteal,

	/// <summary>
	/// The jump to 123 leaves a gap after the last counted member; the three members after it count
	/// on to 126.
	/// </summary>
	SK_Eff_IncAllPow = 123,
	SK_Eff_IncAllTec,
	SK_Eff_IncAllPhy,
	SK_Eff_IncAllSpd,
	/// <summary>
	/// This is set explicitly to 133 and does not follow from the member before it.
	/// </summary>
	SK_Eff_IncSellGoldPrice = 133,
				  
}

public enum eSKEFF_TIME
{
	NOTHING = 0,
	PREV_FIGHT,//전투전에 발동//aliveFlag 초기가 살아있음 
	NEXT_FIGHT//전투후에 발동 단 계속 버틴앞 전투가 몇번 이상 지속될때
}

public enum eSKILL_EFF_POS
{
	FW=0,
	MF,
	DF,
	MAX,
}

public enum eSKTARGET
{
	NOTHING = 0,
	SK_Tar_Me = 1,	//사용자
	SK_Tar_MyTeam,	//사용자 팀
	SK_Tar_YourTeam,	//상대팀
	SK_Tar_OurOne,	//사용자 팀 한명
	SK_Tar_YourOne,	//상대팀 한명
	SK_Tar_Owner,	//주인
	SK_Tar_Enemy,	//상대방
	SK_Tar_EnemyTarget,	//나에게 어그로가 있는 대상에게
	SK_Tar_OwnerTarget, //현재 내가 어그로 끌고있는 대상에게
		SK_Tar_TargetList,//나에게 뭔가 목표가 지정되는 사람에게 적용
}

public enum eSPECIALCHAPTER : int
{
	daily = 0,			// 일일던전
	EVENT,				// 이벤트던전
	boss,				// 보스던전
	/// <summary>
	/// Only EVENT is upper case; the members are used as written.
	/// </summary>
	rival,				// 라이벌던전
	MAX
}

public enum eSTAGERESULT : int
{
	NOTHING = 0,
	WIN,
	DRAW,
	LOSE,
}

/// <summary>
/// The order of members sets their numbers; STATE_MAX must stay last to count the states.
/// </summary>
public enum eSTATE_BATTLESCENE : int
{
	STATE_INIT, 		//기초 ㅣ생성 및 세팅
	STATE_INTRO,		//경기 진입 입장연출
	STATE_START,	//경기 개시 상태 킥오프 연출 준비
	STATE_WAIT,		//사용자 입력 대기 상태 2016-04-25 이코드는 해당 이벤트가 진행 되는 시간의 재생산 부분에 미활용
	STATE_FIGHT,		//사용자 연출스킬 처리 입력한 처리 연출 스킬 액션 
	STATE_TURNSTART,	//턴 개시
	STATE_TURNEND,		//턴 종료 후 마무리 처리
	STATE_LINEMOVE,			//카드 전체 이동 처리
	STATE_LINEMOVEEND,		//카드 전체 이동 마무리 
	STATE_SHOOT,		//슛 판정
	STATE_GOAL,			//슛 연출 처리 파일 플레이
	STATE_GOALEND,		//슛 연출 종료
	STATE_GOALFAIL,		//슈팅 실패
	STATE_STAGEEND,		//사용자 승패 판정 표시 부분
	STATE_LONGPASSMOVE, // 롱패스 상태 2016-05-03 롱패스 동작
	STATE_LONGPASSMOVEEND, // 롱패스 상태 끝
	STATE_TIMEOVER, // 타임오버 전투 종료 
		STATE_MAX,

}

public enum eSUBSCENE : int
{
	NONE = 0,
	MAIL,
	COLLECTION,
	TRANSFER_MARKET,
	FRIEND,
	PROFILE,
	SPONSOR,
	MANAGEMENT,
	MANAGEMENT_SELECTION,
	ALLSTAR,
	CARDMANAGE,
	GACHA,
	TEAM_PREVIEW,
	PURCHASE_PACKAGE,
	PVP,
}

public enum eServer
{
	live_ko,
	live_global,
	dev_ko,
	dev_global,
	custom_1,
	custom_2
};

public enum eShopCategory : int
{
	ST = 0,
	BP,
	CASH,
	GOLD,
	INVENTORY,
}

public enum eSkConditionPos
{
	ALL = 0,
	FW = 1,
	MF = 2,
	DF = 3,
	GK = 4,
	SP = 5,
	TR = 6,
	CT = 7
}

/// <summary>
/// These codes start at 101 and so cannot clash with eSKEFFECT values from 1 up to 100, but
/// GET_GOLD, GET_SP and GET_ST would collide with eSKEFFECT values at 123 or above if those ever
/// reached 101 to 103.
/// </summary>
public enum eSkEffect
{
	GET_GOLD = 101,
	GET_SP = 102,
	GET_ST = 103
}

public enum eSkType
{
	active = 1,
	passive = 2,
	ace = 3,
	item = 4
}

public enum eTEAMRANK : int
{
	D = 0,
	C,
	B,
	A,
	S,
	SS,
	SSS,
	MAX
};

/// <summary>
/// TT_MAX counts the members, so new tutorial types go before it; several names match eSE_Type but
/// their numbers differ.
/// </summary>
public enum eTT_Type : int
{
	TT_AllDestroy = 0,	// 모든 이펙트 파괴
	TT_Arrow,			// 동작 ID 처리 요소 ( 왼쪽,오른쪽?)) 
	TT_BackGray,		// 화면 통째로 회색(아무런 터치 동작 정의 안됨)
	TT_Save,			// 데이터 저장 후에 다른 페이지로 이동
	TT_Possible,		// 동작 ID 처리 요소 ( 실행 판독용 )
	TT_DescLeft,		// 우측 부분 설명 표시
	TT_DescRight,		// 우측 부분 설명 표시
	TT_DescImg,			// 화면 통째로 이미지
	TT_Destroy,			// 선언된 이펙트 파괴
	TT_ImgInfo,			// 화면 정보 박스
	TT_ImgLeft,			// 화면 좌측 이미지
	TT_ImgLeftGray,		// 화면 좌측 이미지 + 회색
	TT_ImgMoveDestroy,	// 화면 제거(미사용)
	TT_ImgRight,		// 화면 우측 이미지
	TT_ImgRightGray,	// 화면 우측 이미지 + 회색
	TT_TouchScreen,		// 터치시 이벤트가 다음으로 넘어간다
	TT_Command_Atk,	// 컨트롤(공격설정)
	TT_Command_Def,	// 컨트롤(수비설정)
	TT_Command_Shoot,	// 컨트롤(슈팅설정)
	TT_Command_Pass,	// 컨트롤(패스설정)
	TT_Command_Skill,	// 컨트롤(스킬설정)
	TT_CameraShake,		// 카메라 흔들기 예외처리
	TT_KickOffWin,		// 킥오프관련 정보 체크 공유용
	TT_Spirits,			// 감정 스킬동작 관련
	TT_SkipStepStart,	// 스킵허용 시작지점 좌표
	TT_SkipStepEnd,		// 스킵허용 종료지점 좌표

	TT_MAX
}

public enum eTransferMarketSlotState : int
{
	LOCK = 0,
	EMPTY,
	AVAILABLE
}
