/*
 * Lays out and animates the two teams' battle cards on a UI panel, and keeps the per-turn action
 * and target state that the battle flow reads. Card slots are child transforms named BattleCard0,
 * BattleCard1 and so on, under fixed parents for each side's field line, line push card, kick-off
 * card and full roster. Initialize and the Create methods put an instantiated prefab under each
 * slot before the slots are looked up by name. SetActionOrderList rebuilds the turn order in
 * m_ActionOrderList, and GetNowActionOrder reads it back. The target selectors fill
 * m_BattleActionCard and m_TargetObjectList, which the move, depth, collaboration and damage
 * helpers then use, while TweenPosition onFinished callbacks carry each animation step to the
 * next.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class CardPanelManager : MonoBehaviour
{
	// 유저카드 프리팹
	private const string c_strUserCardParent = "PlayerCards";
	// 적프리팹
	private const string c_strRivalCardParent = "RivalCards";
	
	// 유저 전체 카드 프리팹
	private const string c_strUserAllCardsParent = "PlayerAllCards";
	
	// 적 전체 카드 프리팹
	private const string c_strRivalAllCardsParent = "RivalAllCards";
	
	// 유저 선제
	private const string c_strUserLinePushParent = "PlayerLinePushCard";
	// 적 선제
	private const string c_strRivalLinePushParent = "RivalLinePushCard";
	
	// 유저 킥오프
	private const string c_strUserKickOffParent = "PlayerKickOffCard";
	// 적 킥오프
	private const string c_strRivalKickOffParent = "RivalKickOffCard";
	
	/// <summary>
	/// Number of slots that SetCardObject and SetCardObjectDFLine walk per side. Each side's card
	/// parent must hold children BattleCard0 to BattleCard4, because Find returns null for a
	/// missing name and the following GetComponent call then throws.
	/// </summary>
	public const int c_nMaxCount = 5;			// 카드 최대 카운트 
	
	/// <summary>
	/// Slide-in duration used by CardEnterScene. The bounce step in EndCardEnterScene1 uses the
	/// much shorter time on the next line.
	/// </summary>
	private const float m_fCardEnterMoveTime	= 0.5f; 	// 카드 등장 애니메이션 시간
	private const float m_fCardEnterMoveTime2 	= 0.01f;	// 카드 등장 탄력 애니메이션 시간
	private const float m_fCardLeaveMoveTime	= 0.1f; 	// 카드 퇴장 애니메이션 시간
	/// <summary>
	/// Out and in durations for MoveOutByLongPass and MoveInByLongPass. The move back in is slower
	/// than the move out.
	/// </summary>
	private const float c_fLongPassMoveOutTime  = 0.4f;		// 롱패스 이후 카드 아웃 하는 시간
	private const float c_fLongPassMoveInTime	= 0.6f;			// 롱패스 이후 카드 인 
	private const float c_fLeaderMoveTime		= 0.45f;		// 대표 카드 이동시간
	private const float c_fTargetMoveTime		= 0.2f;			// 공격 대상 이동시간
	
	/// <summary>
	/// Waits used by the PlayShootDirection and PlayLongPassDirection coroutines before they hand
	/// control to the SWF state.
	/// </summary>
	private const float c_fShootDirectionDelay	= 0.3f;		// 슛 모션 끝나고 연연출 까지 걸리는 시간
	private const float c_fLongPassDirectionDelay	= 0.3f;		// 롱패스 모션 끝나고 연연출 까지 걸리는 패스
	/// <summary>
	/// Extra Y offset that EndCardEnterScene1 gives a goalkeeper card on top of the bounce. It is
	/// subtracted on the user side and added on the rival side.
	/// </summary>
	private const float c_fGKRevisionY		= 16f;		// GK 인 경우 Revision
	
	/// <summary>
	/// Durations of the three fight steps: prepare, strike and return to the prepare position.
	/// </summary>
	private const float c_fPrepareFightMoveTime	= 0.2f;		// 싸움준비
	private const float c_fFightMoveTime		= 0.1f;		// 싸움
	private const float c_fFightBackMoveTime	= 1f;		// 제자리로
	
	/// <summary>
	/// Vertical offset used by the long pass moves when the user team holds the ball. The opposite
	/// case uses +700, written inline in those methods.
	/// </summary>
	private const float c_fLongPassOutPosY		= -700;
	
	/// <summary>
	/// Z depth for cards in the current action. SetLinePushCard adds it to the attacker's z, while
	/// the target and leader moves set it as an absolute z.
	/// </summary>
	public const float c_fActionCardDepthZ 	= -20f;	// 현재 액션하는 카드 Z 값
	
	/// <summary>
	/// Cached in Awake. Every Find lookup in this class starts from it, so Awake must run before
	/// any other method.
	/// </summary>
	private Transform	m_transform			= null;	// 캐싱
	
	/// <summary>
	/// Set by both target selectors. SetNormalAttackResult, InitAttackCardCriticalATK,
	/// ShowCollaborationDefense, SetOriginDepthZ and MoveOutNonTargetCard dereference it without a
	/// null check.
	/// </summary>
	public BattleCard 	m_BattleActionCard 	= null; // 행선지 정해지면 저장
	/// <summary>
	/// Assigned by SetLinePushCard to the line push slot it has just filled.
	/// </summary>
	public BattleCard 	m_LinePushCard		= null; // 선제된 카드 정보
	/// <summary>
	/// Set by MoveOutNonTargetCard to the team opposing the ball owner. MoveOutCardsBackToOrigin
	/// reads it, so that call must come after the move-out.
	/// </summary>
	public User			m_MoveOutUser		= null; // MoveOut 시킬 유저 TargetCard 지정시 넣어줌
	
	/// <summary>
	/// Raised by SetStopAllCardATB and lowered by SetStartAllCardATB. While it is raised,
	/// GetNowActionOrder returns null.
	/// </summary>
	private bool 			m_bStopATB			= false; // atb 정지시키기
	
	// 에니메이션 관련 (상하) - 배경 , 플레이어 카드 , 적카드
	private float[] ar_fCardStartPosY = 
	{
		-600f,
		600f
	};	
	
	/// <summary>
	/// Settled Y per line and side, indexed [(int)line position, side]. Every row holds -170 for
	/// the user side and 200 for the rival side, so the line only changes the result if the rows
	/// are edited.
	/// </summary>
	private float[,] ar_fCardPosY = 
	{
		{-170f, 200f},
		{-170f, 200f},
		{-170f, 200f},
	};
	
	/// <summary>
	/// Bounce added by EndCardEnterScene1. Index 0 is used for the user player's cards, index 1 for
	/// all others.
	/// </summary>
	private float[] ar_fBounceDistanceY =
	{
		-30f,
		30f
	};
	
	/// <summary>
	/// Y that targeted or attacking cards move to: [0] for the user side, [1] for the rival side.
	/// </summary>
	private float[] ar_TargetPosY =
	{
		-170f,
		200f
	};


	/// <summary>
	/// Horizontal step between neighbouring field cards per side. It is also the width passed to
	/// the center-align helper.
	/// </summary>
	private float[] ar_fCardWidth = 
	{
		150f,
		125f
	};	
	
	/// <summary>
	/// Extra outward X offset for LEFT and RIGHT cards at the start of the slide-in, indexed
	/// [active card count - 1, side]. The rows for one and two cards are zero, so such lines get no
	/// extra offset.
	/// </summary>
	private float[,] ar_DetalPosRevision = 
	{
		{0f, 0f},
		{0f, 0f},
		{350f, 270f},
		{230f, 180f},
		{110f, 90f}
	};			
	
	/// <summary>
	/// The same table for settled positions. Each value is smaller than its start counterpart, so
	/// with three user cards a LEFT card slides from 350 to 300 units left of its base slot.
	/// </summary>
	private float[,] ar_DetalPosRevisionEnd = 
	{
		{0f, 0f},
		{0f, 0f},
		{300f, 220f},
		{200f, 140f},
		{100f, 70f}
	};		
	
	/// <summary>
	/// Fight strike Y per side; the next array holds the matching spacing when several cards strike
	/// together.
	/// </summary>
	private float[] ar_CardFightPosY =
	{
		-15f,
		15f
	};
	private float[] ar_CardFightWidth = 
	{
		80f,
		60f
	};
	
	/// <summary>
	/// Offset of the prepare-fight step: the user side moves down 20 and the rival side moves up
	/// 12.
	/// </summary>
	private float[] ar_CardFightPrepareY =
	{
		-20,
		12
	};
	
	private float[] ar_ZoomDistance =
	{
		360f,
		-360
	};
	
	/// <summary>
	/// Offset from the attacker's position to the line push card's stored origin: 600 down for the
	/// user side, 600 up for the rival side.
	/// </summary>
	private float[] ar_LinePushStartPosY =
	{
		-600f,
		600f
	};
	
	/// <summary>
	/// Cards in turn order for the current step, rebuilt by SetActionOrderList. GetNowActionOrder
	/// and SetNormalAttackResult read and trim it.
	/// </summary>
	public List<Card>		m_ActionOrderList 	= new List<Card>();	// 액션 순서 (ATB 가득찬카드)
	/// <summary>
	/// Enemy card objects picked as targets. MoveEnemyLeaderCard treats the first entry as the
	/// leader, so the order set by SortBattleCardNum matters.
	/// </summary>
	public List<GameObject>	m_TargetObjectList 	= new List<GameObject>(); 	// 타겟List
	
	public CBallMove		m_BallMove 			= null;				// BallMoveInfo
	
	public TweenAlpha 		m_MessengerAlpha	= null;
	
	/// <summary>
	/// Set in Awake and cleared in OnDestroy without checking which instance is stored, so a second
	/// panel in the scene would replace the reference.
	/// </summary>
	private static CardPanelManager s_Instance = null;
	
	public static CardPanelManager Instance
	{
		get { return s_Instance; }
	}
	
	public bool StopATB
	{
		get { return m_bStopATB; }
	}
	
	public bool SelectSkillTarget
	{
		set;
		get;
	}
	
	public BattleCard SkillTargetCard
	{
		set;
		get;
	}
	
	void Awake()
	{
		s_Instance = this;
		m_transform = transform;
	}
	
	void OnDestroy()
	{
		s_Instance = null;
	}
		
	/// <summary>
	/// Order matters here. The prefabs must exist under the slots before positions are reset, and
	/// m_BallMove must already be assigned, because it is dereferenced without a check.
	/// </summary>
	public void Initialize()
	{
		CreateBattleCardPrefabs();
		
		m_BallMove.gameObject.SetActive(true);
		
		InitCardListPosition();
		
	}
	
	/// <summary>
	/// For every slot under the user and rival field parents, instantiates the BattleCard prefab as
	/// a child named "BattleCard" at zero offset and unit scale. Then it initializes the BattleCard
	/// component on the slot itself, not on the new child. PauseSkillEffect later reaches into that
	/// child by name.
	/// </summary>
	private void CreateBattleCardPrefabs()
	{
		GameObject		obj 				= null;
		Transform 		CardsParent 		= null;
		
		UnityEngine.Object Pref = Resources.Load("Prefab/Battle_New/BattleCard");
		
		CardsParent = m_transform.Find(c_strUserCardParent);
		foreach(Transform cardParent in CardsParent)
		{
			obj = Instantiate(Pref) as GameObject;
			obj.transform.parent = cardParent;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			obj.name = "BattleCard";	
					
			// Initialize runs only after the visual child exists under the slot.
			cardParent.GetComponent<BattleCard>().Initialize();
		}
		
		CardsParent = m_transform.Find(c_strRivalCardParent);
		foreach(Transform cardParent in CardsParent)
		{
			obj = Instantiate(Pref) as GameObject;
			obj.transform.parent = cardParent;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			obj.name = "BattleCard";		
			
			cardParent.GetComponent<BattleCard>().Initialize();
		}
		
	}
	
	/// <summary>
	/// Moves every field slot to its side's off-screen start Y (-600 for the user, 600 for the
	/// rival) with z -1. Each slot keeps its current X.
	/// </summary>
	public void InitCardListPosition()
	{
		Transform CardsParent = null;
		
		// 플레이어 카드 위치 초기화 (화면밖)
		CardsParent = m_transform.Find(c_strUserCardParent);
		foreach(Transform cardParent in CardsParent)
		{
			Transform card = cardParent;
			card.localPosition = new Vector3(card.localPosition.x, ar_fCardStartPosY[0], -1f);
		}
				
		// 적카드 위치 초기화 (화면밖)
		CardsParent = m_transform.Find(c_strRivalCardParent);
		foreach(Transform cardParent in CardsParent)
		{
			Transform card = cardParent;
			card.localPosition = new Vector3(card.localPosition.x, ar_fCardStartPosY[1], -1f);	
		}
		
	}

	/// <summary>
	/// Lays out the full-roster cards in one row centered on 0. Each step is the 148-unit card plus
	/// a 5-unit gap, so card i sits at firstPos + 153 * i. Child i gets player.GetCard(i), so
	/// CreateAllEnterCard must have run first; with no children the loop does nothing.
	/// </summary>
	public void InitAllCardsPosition(User player)
	{
		Transform AllCardsParent = GetPlayerAllCardsParent(player);
		
		float totalTermWidth = 148f;
		float termwidth = 5f;
		float firstPos = UIUtil.GetFirstPositionByCenterAlign(0, totalTermWidth, AllCardsParent.childCount, termwidth);
		
		
		for( int i = 0; i < AllCardsParent.childCount; i++ )
		{
			GameObject go = AllCardsParent.GetChild(i).gameObject;
			BattleEnterCard enterCard = go.GetComponent<BattleEnterCard>();
			enterCard.SetCardInfo( player.GetCard(i), player );
			go.transform.localPosition = Vector3.right * (firstPos) + Vector3.right * i * (totalTermWidth + termwidth);
		}	
	}

	/// <summary>
	/// Picks the side by runtime type and, from the user's current line, derives two formation
	/// counts before handing them on positionally. For DF, the DF and GK formation card counts are
	/// summed and passed together with the MF formation total to the DF helper. For MF, the MF card
	/// count and FW total go to SetCardObject. For FW, the FW card count and 0 go to SetCardObject.
	/// </summary>
	public void SetPlayerCardObject(User _User)
	{
		string strcard = (_User is Player) ? c_strUserCardParent : c_strRivalCardParent;
		Transform Parent = m_transform.Find(strcard);
		
		switch(_User.m_CurrentPosition)
		{
		case eBATTLEPLAY_POSITION.POS_DF :
			int nStartIndex = _User.GetFormationCardCont(eBATTLEPLAY_POSITION.POS_DF);
			nStartIndex += _User.GetFormationCardCont(eBATTLEPLAY_POSITION.POS_GK);
			int nCount = _User.GetFormationTotalCount(eBATTLEPLAY_POSITION.POS_MF);
			SetCardObjectDFLine(Parent, _User, nCount, nStartIndex);
			break;
		case eBATTLEPLAY_POSITION.POS_MF :
			int nStartIndex1 = _User.GetFormationCardCont(eBATTLEPLAY_POSITION.POS_MF);
			int nCount1 = _User.GetFormationTotalCount(eBATTLEPLAY_POSITION.POS_FW);
			SetCardObject(Parent, _User, nCount1, nStartIndex1);
			break;
		case eBATTLEPLAY_POSITION.POS_FW :
			int nStartIndex2 = _User.GetFormationCardCont(eBATTLEPLAY_POSITION.POS_FW);
			int nCount2 = 0;
			SetCardObject(Parent, _User, nCount2, nStartIndex2);
			break;
		}
	}
	
	/// <summary>
	/// Fills all five slots. For each slot i below nCount, it shows card nStartIndex + i and
	/// derives its detail position from i and nCount. Every other slot gets null card info.
	/// </summary>
	private void SetCardObject(Transform Parent, User Player, int nStartIndex, int nCount)
	{
		for(int i=0; i<c_nMaxCount; i++)
		{
			string strCardName = string.Format("BattleCard{0}", i);
			BattleCard battleCard = Parent.Find(strCardName).GetComponent<BattleCard>();
			if(i < nCount)
			{
				Card card = Player.GetCard(nStartIndex + i);
				battleCard.SetCardInfo(card, Player);
				battleCard.SetDetailPos(i, nCount);
			}
			else
				battleCard.SetCardInfo(null, Player);
		}
	}
	
	/// <summary>
	/// Same as SetCardObject, except that slot index 2 always shows the first GK formation card,
	/// flagged with true and placed at CENTER. The field cards after it shift back by one.
	/// </summary>
	private void SetCardObjectDFLine(Transform Parent, User Player, int nStartIndex, int nCount)
	{
		Card Card = null;	
		
		int nSkipCount = 2; //skip한 곳의 카드 정보를 가져오지않기 위한 카운트.
		int idxSub = 0; //skip하는 시점 이후의 카드를 제대로 가져가기 위한 인덱스.
		
		for(int i=0; i<c_nMaxCount; i++)
		{
			string strCardName = string.Format("BattleCard{0}", i);
			BattleCard battleCard = Parent.Find(strCardName).GetComponent<BattleCard>();
			
			if(i < nCount)
			{
				// Trace: slots 0 and 1 read nStartIndex + 0 and + 1, slot 2 shows the GK, and
				// idxSub = -1 makes slots 3 and 4 read nStartIndex + 2 and + 3. When nCount is 2
				// or less, the GK slot is never reached.
				if(i == nSkipCount)
				{
					Card = Player.GetFormationCard(eBATTLEPLAY_POSITION.POS_GK, 0);
					
					battleCard.SetCardInfo(Card,Player, true);
					battleCard.SetDetailPos(eDETAILPOS.CENTER);
					
					idxSub = -1; //skip하는 시점부터 -1을 해줘서 나머지 카드 정보를 불러오게 함.
				}
				else
				{	
					Card = Player.GetCard(nStartIndex+i+idxSub);
					
					battleCard.SetCardInfo(Card,Player, false);
					battleCard.SetDetailPos(i, nCount);
				}
			}
			else
				battleCard.SetCardInfo(null, Player);
		}
	}
 
	/// <summary>
	/// Slides each active field slot of one side from its off-screen start to its settled spot over
	/// 0.5 s. It walks slots BattleCard0 up to the active count, so the active slots must be the
	/// lowest-numbered ones.
	/// </summary>
	public void CardEnterScene(eCARDPLAYERINDEX eINDEX)
	{
		string cardParentName = (eINDEX == eCARDPLAYERINDEX.IDX_USER) ? c_strUserCardParent : c_strRivalCardParent;
		Transform CardsParent = m_transform.Find(cardParentName);
		// 카드 위치 
		int	nActiveChildCount = Util.GetActiveChildCount(CardsParent);
		float fCenterPosX = GetFirstPosX(eINDEX, nActiveChildCount);
		
		// With zero active cards the body never runs, so the revision tables are never read at row
		// -1.
		for(int i=0; i<nActiveChildCount; i++)
		{
			string strCardName = string.Format("BattleCard{0}", i);
			GameObject card = CardsParent.Find(strCardName).gameObject;
			BattleCard battlecard = card.GetComponent<BattleCard>();
			// Despite its name, vtEnd is the tween's start: the card's base slot X at the
			// off-screen start Y.
			Vector3 vtEnd = new Vector3(fCenterPosX +  ar_fCardWidth[(int)eINDEX] * i,ar_fCardStartPosY[(int)eINDEX], -1f);
			Vector3 vtDetail = GetCardEnterMovePos(eINDEX, i, nActiveChildCount, fCenterPosX, battlecard.m_Owner.m_CurrentPosition, battlecard.m_eDetailPos);
			
						
			if( battlecard.m_eDetailPos == eDETAILPOS.LEFT )
			{
				// LEFT and RIGHT cards start further out than they end. Example with three user
				// cards: the start offset is 350 and the end offset is 300.
				float revision = ar_DetalPosRevision[nActiveChildCount - 1, (int)eINDEX];
				vtEnd += Vector3.right * -revision;
			}
			else if( battlecard.m_eDetailPos ==eDETAILPOS.RIGHT )
			{
				float revision = ar_DetalPosRevision[nActiveChildCount - 1, (int)eINDEX];
				vtEnd += Vector3.right * revision;
			}
			
			// Begin sets the target, then from and Reset rewind the tween so that it plays from
			// the off-screen start. EndCardEnterScene2 records the final spot as the card's
			// origin.
			TweenPosition tweenPos =  TweenPosition.Begin(card, m_fCardEnterMoveTime, vtDetail);
			tweenPos.method = UITweener.Method.EaseInOut;
			tweenPos.from = vtEnd;
			tweenPos.Reset();
			tweenPos.onFinished = EndCardEnterScene2;
		}
	}
	
	/// <summary>
	/// Returns the X of the first card when the given number of cards, spaced by the side's card
	/// width with no gap, is center-aligned on 0.
	/// </summary>
	public float GetFirstPosX(eCARDPLAYERINDEX eINDEX, int ActiveChildCount)
	{
		return UIUtil.GetFirstPositionByCenterAlign(0, ar_fCardWidth[(int)eINDEX], ActiveChildCount, 0);
	}
	
	/// <summary>
	/// Settled position of card nIndex. Worked example with the side at index 0, three active
	/// cards, card 0 and detail LEFT: X = fStartPosX + 150 * 0 - 300 = fStartPosX - 300, Y = -170,
	/// Z = -1.
	/// </summary>
	public Vector3 GetCardEnterMovePos(eCARDPLAYERINDEX eINDEX, int nIndex, int ActiveChildCount, float fStartPosX, eBATTLEPLAY_POSITION eLinePos, eDETAILPOS detailPos)
	{
		Vector3 vtDetail = new Vector3(fStartPosX + ar_fCardWidth[(int)eINDEX] * nIndex,ar_fCardPosY[(int)eLinePos, (int)eINDEX], -1f);
		
		if( detailPos == eDETAILPOS.LEFT )
		{
			float revision = ar_DetalPosRevisionEnd[ActiveChildCount - 1, (int)eINDEX];
			vtDetail += Vector3.right * -revision;
		}
		else if( detailPos == eDETAILPOS.RIGHT )
		{
			float revision = ar_DetalPosRevisionEnd[ActiveChildCount - 1, (int)eINDEX];
			vtDetail += Vector3.right * revision;
		} 				
		
		return vtDetail;
	}
	
	/// <summary>
	/// Bounce step: moves the card from where it stands by the side's bounce distance over 0.01 s.
	/// A GK card gets 16 more and a CENTER card gets 8 more, pulled toward its own side. When it
	/// finishes, the card chains to EndCardEnterScene2.
	/// </summary>
	private void EndCardEnterScene1(UITweener tween)
	{
		GameObject card = tween.gameObject;
		BattleCard battleCard = card.GetComponent<BattleCard>();
		
		int nIndex = (battleCard.m_Owner == BattleInfo.Instance.UserPlayer) ? 0 : 1;
		bool isGK = battleCard.IsGK();
		
		Vector3 ToPos = card.transform.localPosition + Vector3.up * ar_fBounceDistanceY[nIndex];
		if( isGK ) 
		{
			ToPos.y += ( battleCard.m_Owner == BattleInfo.Instance.UserPlayer ) ? -c_fGKRevisionY : c_fGKRevisionY; 
		}			
		else if( battleCard.m_eDetailPos == eDETAILPOS.CENTER )
		{
			ToPos.y += ( battleCard.m_Owner == BattleInfo.Instance.UserPlayer ) ? -8: 8f;
		}
		
		TweenPosition tweenPos = TweenPosition.Begin(card, m_fCardEnterMoveTime2, ToPos);
		tweenPos.from = card.transform.localPosition;
		tweenPos.onFinished = EndCardEnterScene2;
	}
	
	/// <summary>
	/// Destroy removes the tween component only at the end of the frame, so reading the transform
	/// on the next line still works. The settled position and scale become the card's origin.
	/// </summary>
	private void EndCardEnterScene2(UITweener tween)
	{
		Destroy(tween);
		tween.GetComponent<BattleCard>().SetOriginPos(tween.transform.localPosition, tween.transform.localScale);
	}
	
	/// <summary>
	/// Slides each active field card of the player straight to its side's off-screen start Y over
	/// 0.1 s, keeping X. The camera shake on each card is turned off first. The callback is
	/// attached only when one is supplied.
	/// </summary>
	public void CardLeaveInScene(User player, UITweener.OnFinished EndCardLeave = null)
	{
		Transform CardsParent = GetPlayerCardsParent(player);
		int nIndex = (player == BattleInfo.Instance.UserPlayer) ? 0 : 1;
		int	nActiveChildCount = Util.GetActiveChildCount(CardsParent);	

		for(int i=0; i<nActiveChildCount; i++)
		{
			string strCardName = string.Format("BattleCard{0}", i);
			GameObject Card = CardsParent.Find(strCardName).gameObject;
			Vector3 vtEnd = new Vector3(Card.transform.localPosition.x,ar_fCardStartPosY[nIndex], -1f);
				
			Card.GetComponentInChildren<CCameraShake>().enabled = false;
			TweenPosition tweenPos = TweenPosition.Begin(Card, m_fCardLeaveMoveTime, vtEnd);
			
			if( EndCardLeave != null )
			{
				tweenPos.onFinished = EndCardLeave;
			}
		}
	}
	
	/// <summary>
	/// Callback for CardLeaveInScene that removes the finished tween component.
	/// </summary>
	public void EndCardLeave(UITweener tween)
	{
		Destroy(tween);
	}
	
	/// <summary>
	/// Replays the TweenPosition already placed on the player's full-roster parent. Enable and
	/// Reset restart it from its beginning, and passing no callback clears any earlier onFinished.
	/// </summary>
	public void AllCardsEnterScene(User player, UITweener.OnFinished EndAction = null)
	{
		Transform AllCardsParent = GetPlayerAllCardsParent(player);
		
		TweenPosition tweenPos = AllCardsParent.GetComponent<TweenPosition>();
		tweenPos.enabled = true;
		tweenPos.Reset();
		tweenPos.onFinished = EndAction;
	}
	
	/// <summary>
	/// The side is chosen by runtime type: any Player is the user side and every other User is the
	/// rival side. GetEnemyCardsParent and GetPlayerAllCardsParent use the same test.
	/// </summary>
	public Transform GetPlayerCardsParent(User player)
	{
		return (player is Player) ? m_transform.Find(c_strUserCardParent) : m_transform.Find(c_strRivalCardParent);
	}
	
	public Transform GetEnemyCardsParent(User player)
	{
		return (player is Player) ? m_transform.Find(c_strRivalCardParent) : m_transform.Find(c_strUserCardParent);
	}
	
	public Transform GetPlayerAllCardsParent(User player)
	{
		return (player is Player) ? m_transform.Find(c_strUserAllCardsParent) : m_transform.Find(c_strRivalAllCardsParent);
	}
	
	/// <summary>
	/// Triggers the received-skill effect on each active field card of the player.
	/// </summary>
	public void ShowSkillEffect(User player)
	{
		Transform CardsParent = GetPlayerCardsParent(player);
		
		for(int i = 0; i < CardsParent.GetChildCount(); i++)
		{
			GameObject obj = CardsParent.GetChild(i).gameObject;
			
			if(obj.activeSelf)
			{
				BattleCard battleCard = obj.GetComponent<BattleCard>();
				
				battleCard.ShowReceiveSkillEffectAtCreate();
			}
		}
	}
	
	/// <summary>
	/// Turns off the SkillReceiveEffect object under each active slot's "BattleCard" child. This
	/// depends on the child layout that CreateBattleCardPrefabs builds.
	/// </summary>
	public void PauseSkillEffect(User player)
	{
		Transform CardsParent = GetPlayerCardsParent(player);
		
		for(int i = 0; i < CardsParent.GetChildCount(); i++)
		{
			GameObject obj = CardsParent.GetChild(i).gameObject;
			
			if(obj.activeSelf)
			{
				GameObject SkillEffect =  obj.transform.Find("BattleCard").Find("SkillReceiveEffect").gameObject;
				SkillEffect.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Compares the elements of the two sides' line push cards. Both slots must hold card info, and
	/// the order of the arguments decides which side is the source in GetResultElement.
	/// </summary>
	public eRESULT_ELEMENT GetElementResult(User Sourcer, User Targeter )
	{
		// source 		: 리시브 카드
		// attcker 		: 타겟 카드
		// result_ele 	: sour->attck 관계
		
		BattleCard battleCardSour = GetLinePushCard(Sourcer);
		BattleCard battleCardAttck = GetLinePushCard(Targeter);
		
		eChElement eSour = battleCardSour.m_CardInfo.data.CharInfo.Ch_Element;
		eChElement eAttck = battleCardAttck.m_CardInfo.data.CharInfo.Ch_Element;

		return BattlePlayManager.Instance.GetResultElement(eSour, eAttck);
	}

	/// <summary>
	/// Rebuilds the order from scratch: the user side is added first, then the rival side, each
	/// with its line push card ahead of its field cards. The whole list is then sorted with
	/// SortActionOrderList.
	/// </summary>
	public void SetActionOrderList()
	{
		ClearActionOrderList();
		
		InsertActionOrderList(BattleInfo.Instance.UserPlayer);
		InsertActionOrderList(BattleInfo.Instance.RivalPlayer);
		
		// List<T>.Sort is not stable, so cards that compare equal have no guaranteed relative
		// order afterwards.
		m_ActionOrderList.Sort(SortActionOrderList);
	}
	
	/// <summary>
	/// Re-sorts the existing list with only goalkeepers moved to the front. All other pairs compare
	/// equal.
	/// </summary>
	public void SetActionOrderListForGK()
	{
		m_ActionOrderList.Sort(SortActionOrderListForGK);
	}
	
	/// <summary>
	/// Adds the line push card only while its slot is active and its LinePush flag is set, then
	/// adds each active field card of the player.
	/// </summary>
	private void InsertActionOrderList(User player)
	{
		BattleCard LinePushBattleCard = GetLinePushCard(player);
		
		if(LinePushBattleCard.gameObject.activeSelf && LinePushBattleCard.LinePush)
			m_ActionOrderList.Add(LinePushBattleCard.m_CardInfo);
		
		Transform CardsParent = GetPlayerCardsParent(player);
		
		for(int i=0; i<CardsParent.GetChildCount(); i++)
		{
			GameObject obj = CardsParent.GetChild(i).gameObject;
			
			if(obj.activeSelf)
			{
				BattleCard battleCard = obj.GetComponent<BattleCard>();
				m_ActionOrderList.Add(battleCard.m_CardInfo);
			}
		}
	}
	
	/// <summary>
	/// Comparison for List.Sort, where a negative result puts A first.
	/// </summary>
	private int SortActionOrderList(Card A, Card B)
	{
		int a = A.ActionSpeed;
		int b = B.ActionSpeed;
		
		// Line push cards come first, then goalkeepers. After that, a higher Priority wins; equal
		// positive priorities count as a tie. When both priorities are zero, the lower ActionSpeed
		// goes first. For example, speeds 30 and 45 put the card with speed 30 ahead.
		if(A.IsLinePushCard () && B.IsLinePushCard())
			return 0;
		else if(A.IsLinePushCard())
			return -1;
		else if(B.IsLinePushCard())
			return 1;
		
		if(A.IsGK && B.IsGK)
			return 0;
		else if(A.IsGK)
			return -1;
		else if(B.IsGK)
			return 1;
		
		// 버프로 인해 우선순위 확보
		if(A.Priority > B.Priority)
			return -1;
		else if(B.Priority > A.Priority) 
			return 1;
		else if(A.Priority > 0 && B.Priority > 0)
			return 0;
		
		// Only reached when both priorities are zero or equal and not positive.
		if(a < b)
			return -1;
		else if(a > b)
			return 1;
		else
			return 0;
	}
	
	private int SortActionOrderListForGK(Card A, Card B)
	{
		if(A.IsGK && B.IsGK)
			return 0;
		else if(A.IsGK)
			return -1;
		else if(B.IsGK) 
			return 1;
		
		return 0;
	}
	
	public void ClearActionOrderList()
	{
		m_ActionOrderList.Clear();
	}
	
	/// <summary>
	/// Scans the list in order, counting only cards that report a valid action. The first valid
	/// card is the default. Any valid card with OneMoreAction replaces it and has that state reset
	/// on the spot, so the last such card in list order wins.
	/// </summary>
	public Card GetNowActionOrder()
	{
		if(m_bStopATB)
			return null;
		else
		{
			Card card = null;
			
			foreach(Card actionCard in m_ActionOrderList.Where(prop => prop.IsValidAction()))
			{				
				if( card == null )
				{
					card = actionCard;
				}
				
				// 추가턴 이 우선 순위
				if(actionCard.OneMoreAction)
				{
					card = actionCard;
					card.InitOneMoreActionCard();
				}
			}
			
			return card;
		}
	}
	
	/// <summary>
	/// First card in the current order list that reports being a line push card, or null when the
	/// list holds none.
	/// </summary>
	public Card GetLinePushCard()
	{	
		foreach(Card actionCard in m_ActionOrderList.Where(prop => prop.IsLinePushCard()))
			return actionCard;
		
		return null;
	}
	
	/// <summary>
	/// True when any active enemy card passes IsFindSamePosTarget for the acting card and is alive
	/// and not blacked out.
	/// </summary>
	public bool FindSameDetailPosTarget(BattleCard ActionCard)
	{
		Transform CardsParent = GetEnemyCardsParent(ActionCard.m_Owner);
		
		for(int i=0; i<CardsParent.GetChildCount(); i++)
		{
			GameObject obj = CardsParent.GetChild(i).gameObject;
			
			if(obj.activeSelf)
			{			
				BattleCard battleCard = obj.GetComponent<BattleCard>();
				
				if(battleCard.IsFindSamePosTarget(ActionCard))
				if(battleCard.m_CardInfo.IsAlive() && !battleCard.m_CardInfo.IsBlackOut())
					return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Marks every active field card of the player as not targetable.
	/// </summary>
	public void InitTargetStatus(User player)
	{
		Transform CardsParent = GetPlayerCardsParent(player);
		
		for(int i=0; i<CardsParent.GetChildCount(); i++)
		{
			GameObject obj = CardsParent.GetChild(i).gameObject;
			
			if(obj.activeSelf)
			{			
				BattleCard battleCard = obj.GetComponent<BattleCard>();
				battleCard.SetDisableTarget();
			}
		}
	}
	
	/// <summary>
	/// Target selection when the acting card's team holds the ball. The first pass takes enemy
	/// cards at the acting card's own detail position; the second pass may add cards from other
	/// positions. Afterwards the list is ordered by slot number.
	/// </summary>
	public void SetTargetEnemyCardsBallOwner(BattleCard ActionCard)
	{
		// ActionCard 저장.
		m_BattleActionCard = ActionCard;
		
		// 타겟리스트 초기화.
		m_TargetObjectList.Clear();
		
		Transform CardsParent = GetEnemyCardsParent(ActionCard.m_Owner);
		
		// DetailPos - 45도 : Enable / 나머지 : Disable
		for(int i=0; i<CardsParent.GetChildCount(); i++)
		{
			// Slots are looked up by name for index 0 up to childCount - 1, so the names must be
			// contiguous from 0.
			GameObject obj = CardsParent.Find(string.Format("BattleCard{0}",i)).gameObject;
			
			if(obj.activeSelf)
			{			
				BattleCard battleCard = obj.GetComponent<BattleCard>();
				
				// 해당 카드의 detailPos가 볼 소유자와 같지 않으면 continue.
				if(battleCard.m_eDetailPos != ActionCard.m_eDetailPos)
					continue;
				
				// Dead or blacked-out cards are skipped without changing their target state.
				if (battleCard.m_CardInfo.IsDie() || battleCard.m_CardInfo.IsBlackOut())
					continue;
				
				if(battleCard.m_CardInfo.IsValidTargetStatus())
				{
					battleCard.SetEnableTarget();
					m_TargetObjectList.Add(obj);
				}
				else
				{
					battleCard.SetDisableTarget();
				}
			}
		}
		
		for(int i=0; i<CardsParent.GetChildCount(); i++)
		{
			GameObject obj = CardsParent.Find(string.Format("BattleCard{0}",i)).gameObject;
			
			if(obj.activeSelf)
			{			
				BattleCard battleCard = obj.GetComponent<BattleCard>();
				
				if(battleCard.m_eDetailPos == ActionCard.m_eDetailPos)
					continue;
				
				// The second pass adds nothing more once three targets are listed.
				if(m_TargetObjectList.Count >= 3)
					continue;
				
				// In the tutorial, the first goalkeeper met is enabled without a status check, and
				// the method returns at once, skipping the remaining cards and the final sort.
				if(TutorialManager.CreateInstance)
				{
					if(battleCard.IsGK())
					{
						battleCard.SetEnableTarget();
						m_TargetObjectList.Add(obj);
						
						return;
					}
				}
				else
				{
					// Outside the tutorial, a goalkeeper with valid target status is always added.
					// Other cards must pass IsValidTarget with the value 20 and the status check,
					// and then win a roll.
					if(battleCard.IsGK() && battleCard.m_CardInfo.IsValidTargetStatus())
					{
						battleCard.SetEnableTarget();
						m_TargetObjectList.Add(obj);
					}
					else
					{
						if(battleCard.IsValidTarget(ActionCard, 20))
						{
							if(battleCard.m_CardInfo.IsValidTargetStatus())
							{
								// 협력 수비 체크.
								float collaDefRate = BattlePlayManager.Instance.GetCollaboDefenseRate(battleCard.m_CardInfo);
								// The collaboration-defense rate is scaled to a whole percent
								// before the roll; for example, a rate of 0.5 becomes 50.
								if(Util.IsSuccessProbability(100, (int)(collaDefRate * 100f)))
								{
									battleCard.SetEnableTarget();
									m_TargetObjectList.Add(obj);	
								}
								else
								{
									battleCard.SetDisableTarget();
								}
							}
							else
							{
								battleCard.SetDisableTarget();
							}
						}
						else
						{
							battleCard.SetDisableTarget();
						}
					}
				}
			}
		}
		
		// 리스트 정렬.
		m_TargetObjectList.Sort(SortBattleCardNum);
	}	
	
	private int SortBattleCardNum(GameObject A, GameObject B)
	{
		// Slot names are "BattleCard" followed by the index, and that prefix is 10 characters
		// long, so "BattleCard3" yields 3. Any object in the list must follow this naming or
		// int.Parse throws.
		int idxA = int.Parse(A.name.Substring(10));
		int idxB = int.Parse(B.name.Substring(10));
		
		if(idxA < idxB)
			return -1;
		else if(idxA > idxB)
			return 1;
		else
			return 0;
	}
	
	/// <summary>
	/// Target selection when the acting card's team does not hold the ball. Only enemy cards whose
	/// detail enum value is within 1 of the acting card's value are considered, and of those only
	/// the current ball owner becomes a target.
	/// </summary>
	public void SetTargetEnemyCardsNotBallOwner(BattleCard ActionCard)
	{
		// ActionCard 저장.
		m_BattleActionCard = ActionCard;
		
		// 타겟리스트 초기화.
		m_TargetObjectList.Clear();
		
		Transform CardsParent = GetEnemyCardsParent(ActionCard.m_Owner);
		
		// DetailPos - 볼 오너 : Enable / 나머지 : Disable
		for(int i=0; i<CardsParent.GetChildCount(); i++)
		{
			GameObject obj = CardsParent.Find(string.Format("BattleCard{0}",i)).gameObject;
			
			if(obj.activeSelf)
			{			
				BattleCard battleCard = obj.GetComponent<BattleCard>();
				
				// detailPos가 1이상 차이나면 continue.
				int detailPosGap = Mathf.Abs((int)battleCard.m_eDetailPos - (int)ActionCard.m_eDetailPos);
				// Cards more than one step away keep their earlier target state.
				if(detailPosGap > 1)
					continue;
					
				if (battleCard.m_CardInfo.IsDie() || battleCard.m_CardInfo.IsBlackOut())
					continue;
				
				if(BattlePlayManager.Instance.BallOwnCard == battleCard)
				{
					battleCard.SetEnableTarget();
					m_TargetObjectList.Add(obj);
				}
				else
				{
					battleCard.SetDisableTarget();
				}
			}
		}
	}
	
	/// <summary>
	/// Shows or hides the target effect on each active field card, depending on whether its card
	/// info reports a valid target.
	/// </summary>
	public void SetEnableTargetEffect(User player)
	{
		Transform CardsParent = GetPlayerCardsParent(player);
		
		for(int i=0; i<CardsParent.GetChildCount(); i++)
		{
			GameObject obj = CardsParent.GetChild(i).gameObject;
			
			if(obj.activeSelf)
			{			
				BattleCard battleCard = obj.GetComponent<BattleCard>();
				
				if(battleCard.m_CardInfo.IsValidTarget())
				{
					battleCard.SetEnableTargetEffect();
				}
				else 
					battleCard.SetDisableTargetEffect();
			}
		}
	}
	
	public void SetDisableTargetEffect(User player)
	{
		Transform CardsParent = GetPlayerCardsParent(player);
		
		for(int i=0; i<CardsParent.GetChildCount(); i++)
		{
			GameObject obj = CardsParent.GetChild(i).gameObject;
			
			if(obj.activeSelf)
			{			
				BattleCard battleCard = obj.GetComponent<BattleCard>();
				
				battleCard.SetDisableTargetEffect();
			}
		}
	}
	
	public void SetEnableTargetStatusAllCard(User player)
	{
		Transform CardsParent = GetPlayerCardsParent(player);
		
		for(int i=0; i<CardsParent.GetChildCount(); i++)
		{
			GameObject obj = CardsParent.GetChild(i).gameObject;
			
			if(obj.activeSelf)
			{			
				BattleCard battleCard = obj.GetComponent<BattleCard>();
				battleCard.SetEnableTarget();
			}
		}
	}

	/// <summary>
	/// Returns the first active enemy slot, in child order, whose IsValidTarget() is true, or null
	/// when none qualifies.
	/// </summary>
	public BattleCard GetValidEnemyTargetCard(User player, BattleCard ActionCard)
	{
		Transform CardsParent = GetEnemyCardsParent(ActionCard.m_Owner);
		
		for(int i=0; i<CardsParent.GetChildCount(); i++)
		{
			GameObject obj = CardsParent.GetChild(i).gameObject;
			
			if(obj.activeSelf)
			{			
				BattleCard battleCard = obj.GetComponent<BattleCard>();
				
				if(battleCard.IsValidTarget())
					return battleCard;
			}
		}
		
		return null;
	}

	/// <summary>
	/// Picks the listed target with the lowest HP. The search starts from a sentinel of 10,000,000,
	/// and ties keep the earlier entry. The result is null for an empty list.
	/// </summary>
	public BattleCard GetTargetListLeaderCard()
	{
		BattleCard LeaderBattleCard = null;
		float fLeaderCardHP = 10000000f;
		
		for(int i=0; i<m_TargetObjectList.Count; i++)
		{
			BattleCard battleCard = m_TargetObjectList[i].GetComponent<BattleCard>();
			
			if(battleCard.m_CardInfo.HP < fLeaderCardHP)
			{
				fLeaderCardHP = battleCard.m_CardInfo.HP;
				LeaderBattleCard = battleCard;
			}
		}

		return LeaderBattleCard; 
	}	
	
	public void TargetAttack(GameObject TargetObject)
	{		
	}
	
	/// <summary>
	/// Applies pending damage first, then returns the card to its origin, then refreshes its status
	/// display.
	/// </summary>
	public void UpdateTargetByNormalAttack(GameObject TargetObject)
	{
		BattleCard TargetBattleCard = TargetObject.GetComponent<BattleCard>();
		
		TargetBattleCard.DecreaseHPByDamage();
		TargetBattleCard.BackToOrigin();
		TargetBattleCard.UpdateStatus();
	}
	
	/// <summary>
	/// Only acts when the current action card holds the line push role. It drops the attacker from
	/// the turn order, clears the LINEPUSH bit from the card's status and lowers its flag, so that
	/// card cannot act as the line push card again.
	/// </summary>
	public void SetNormalAttackResult(GameObject AttackObject, GameObject TargetObject, int TargetCount)
	{
		Player UserPlayer = BattleInfo.Instance.UserPlayer;
		Enemy RivalPlayer = BattleInfo.Instance.RivalPlayer;
		
		BattleCard AttackBattleCard = AttackObject.GetComponent<BattleCard>();
		BattleCard TargetBattleCard = TargetObject.GetComponent<BattleCard>();
		
		if(m_BattleActionCard.LinePush)
		{			
			m_ActionOrderList.Remove(AttackBattleCard.m_CardInfo);
			
			// 선제 했던 카드는 선제한 정보 값 지워주고 
			m_BattleActionCard.m_CardInfo.m_Status &= ~CARDSTATUS.LINEPUSH;
			
			m_BattleActionCard.LinePush = false;
		}		
	}
	
	/// <summary>
	/// Clears the attack and target references held by BattlePanelManager, then resets the action
	/// card's critical attack.
	/// </summary>
	public void UpdateTargetBySpecialAttack(GameObject TargetObject, GameObject AttackObject)
	{
		// 스페셜 액션 결과	
		BattlePanelManager.Instance.m_AttackCard = null;
		BattlePanelManager.Instance.m_TargetCard = null;
		
		InitAttackCardCriticalATK();		
	}
	
	// Target List에 있는 카드 UpdateByDamage
	public void UpdateTargetListByDamage(User player)
	{
		// Goes over every active field card of the player, not only listed targets, and applies
		// damage where Damage is nonzero. The line push card is handled afterwards when its slot
		// is active and holds card info.
		Transform CardsParent = GetPlayerCardsParent(player);
		
        for (int i = 0; i < CardsParent.GetChildCount(); i++)
        {
            GameObject obj = CardsParent.GetChild(i).gameObject;

            if (obj.activeSelf)
            {
                BattleCard battleCard = obj.GetComponent<BattleCard>();

                if (battleCard.Damage != 0)
                {
                    battleCard.DecreaseHPByDamage();
                }
            }   
        }
		
		BattleCard LinePushBattleCard = GetLinePushCard(player);
		
		if(LinePushBattleCard.gameObject.activeSelf &&
		   LinePushBattleCard.m_CardInfo != null &&
		    	LinePushBattleCard.Damage != 0)
		{
			LinePushBattleCard.DecreaseHPByDamage();
		}
	}

	// 충돌 체크 완료 후 0로 초기화
	public void InitAttackCardCriticalATK()
	{
		// m_BattleActionCard must already be set by a target selector.
		m_BattleActionCard.m_CardInfo.CriticalAtk = 0f;
	}
		
	// 방어 성공시 추가 ATB 증가 공식
	// Param : 기준이 되는 Target
	private void SetCounterIncATB(GameObject AttackCardObject)
	{
		// 현재 GameObject 의 AttackCard
		BattleCard AttackCard = AttackCardObject.GetComponent<BattleCard>();
		
		// 현재 Formation 에 있는 카드 기준
		for(int i=0; i<AttackCard.m_Owner.GetFormationCardCont(AttackCard.m_Owner.m_CurrentPosition); i++)	
		{
			// Walks the attack card owner's formation cards in its current line, and gives each
			// one that is alive and not blacked out 200 more ATB.
			Card DefenseCard = AttackCard.m_Owner.GetFormationCard(AttackCard.m_Owner.m_CurrentPosition, i);
			
			if(DefenseCard.IsAlive() && !DefenseCard.IsBlackOut())
				DefenseCard.AddATB(200);
		}
	}
	
	/// <summary>
	/// Picks the player's active, alive, not blacked-out card with the highest ATK, leaving out the
	/// skill card itself. The comparison is strict and starts at 0, so ties keep the earlier card
	/// and a card with 0 ATK is never chosen; the result is null when nothing qualifies.
	/// </summary>
	public BattleCard GetValidSkillTargetCard(User player, BattleCard SkillBattleCard)
	{
		int nATK = 0;
		BattleCard TargetBattleCard = null;
		Transform CardsParent = GetPlayerCardsParent(player);
		
		for(int i = 0; i < CardsParent.GetChildCount(); i++)
		{
			GameObject obj = CardsParent.GetChild(i).gameObject;
			
			if(obj.activeSelf)
			{			
				BattleCard battleCard = obj.GetComponent<BattleCard>();
				
				if(battleCard ==  SkillBattleCard)
					continue;
				
				if(battleCard.m_CardInfo.IsAlive() && !battleCard.m_CardInfo.IsBlackOut())
				{
					if(battleCard.m_CardInfo.ATK > nATK)
					{
						nATK = battleCard.m_CardInfo.ATK;
						TargetBattleCard = battleCard;
					}
				}
			}
		}
		
		return TargetBattleCard;
	}
	
	/// <summary>
	/// Resets the action status of each active field card of the player.
	/// </summary>
	public void CardsInitActionStatus(User player)
	{
		Transform CardsParent = GetPlayerCardsParent(player);
		
		for(int i = 0; i < CardsParent.childCount; i++)
		{
			GameObject obj = CardsParent.GetChild(i).gameObject;
			
			if(obj.activeSelf)
			{			
				BattleCard battleCard = obj.GetComponent<BattleCard>();
				battleCard.m_CardInfo.InitActionStatus();
			}
		}
	}
		
	/// <summary>
	/// Searches two levels under the panel: every parent (field, line push, kick-off, full roster)
	/// and each of its direct children. It returns the first active slot whose card info is the
	/// same object reference.
	/// </summary>
	public BattleCard FindBattleCard(Card CardInfo)
	{
		Transform ParentTrans;
		GameObject Card;
		BattleCard battleCard;
		
		// 화면에 띄워진 카드만 검색.
		for(int i = 0; i < m_transform.childCount; i++)
		{
			ParentTrans = m_transform.GetChild(i);
			
			for(int j = 0; j < ParentTrans.childCount; j++)
			{
				Card = ParentTrans.GetChild(j).gameObject;
				
				battleCard = Card.GetComponent<BattleCard>();
				
				// Children without a BattleCard component, such as the roster cards, are skipped
				// by the null check.
				if(Card.activeSelf && battleCard != null && battleCard.m_CardInfo == CardInfo)
					return battleCard;
			}
		}
		
		return null;
	}

	/// <summary>
	/// Each line push and kick-off parent holds a single slot named BattleCard0.
	/// </summary>
	public BattleCard GetLinePushCard(User player)
	{
		if(player is Player)
			return m_transform.Find(c_strUserLinePushParent).Find("BattleCard0").GetComponent<BattleCard>();
		else
			return m_transform.Find(c_strRivalLinePushParent).Find("BattleCard0").GetComponent<BattleCard>();
	}
	
	private BattleCard GetEnemyLinePushCard(User player)
	{
		if(player is Player)
			return m_transform.Find(c_strRivalLinePushParent).Find("BattleCard0").GetComponent<BattleCard>();
		else
			return m_transform.Find(c_strUserLinePushParent).Find("BattleCard0").GetComponent<BattleCard>();
	}
	
	private BattleCard GetKickOffCard(User player)
	{
		if(player is Player)
			return m_transform.Find(c_strUserKickOffParent).Find("BattleCard0").GetComponent<BattleCard>();
		else
			return m_transform.Find(c_strRivalKickOffParent).Find("BattleCard0").GetComponent<BattleCard>();
	}
	
	/// <summary>
	/// Activates the kick-off slot for the player's side, loads the card info into it and returns
	/// it for further setup.
	/// </summary>
	public BattleCard SetKickOffCard(Card CardInfo, User player)
	{
		// 알맞은 kickOffCard 불러오기.	
		BattleCard kickOff = GetKickOffCard(player);
		kickOff.gameObject.SetActive(true);
		kickOff.SetCardInfo(CardInfo, player);
		
		return kickOff;
	}
	
	/// <summary>
	/// Plays the kick-off slot's own tween backwards over 0.3 s, then deactivates the slot when it
	/// finishes.
	/// </summary>
	public void HideKickOffCard(BattleCard CardInfo)
	{
		TweenPosition tween = CardInfo.GetComponent<TweenPosition>();
		tween.duration = 0.3f;
		tween.Play(false);
		tween.Reset();
		tween.onFinished = EndHideKickOff;
	}
	
	private void EndHideKickOff(UITweener tween)
	{
		tween.gameObject.SetActive(false);	
	}
	
	/// <summary>
	/// Turns the player's line push slot into a copy of the attacking card: it takes the attacker's
	/// position pushed by the action depth and the attacker's card info and detail position. The
	/// slot stays hidden until ShowLinePushCard.
	/// </summary>
	public void SetLinePushCard(BattleCard AttackCard)
	{
		BattleCard battle = GetLinePushCard(AttackCard.m_Owner);
			
		battle.transform.localPosition = AttackCard.transform.localPosition + Vector3.forward * c_fActionCardDepthZ;			
		battle.LinePush = true;
		battle.gameObject.SetActive(false);
		
		// The stored origin is the attacker's position moved 600 down for the user side or 600 up
		// for the rival side.
		float fRevision = (AttackCard.m_Owner == BattleInfo.Instance.UserPlayer) ? ar_LinePushStartPosY[0] : ar_LinePushStartPosY[1];
		
		battle.SetOriginPos(AttackCard.transform.localPosition + Vector3.up * fRevision, AttackCard.transform.localScale);
			
		battle.SetCardInfo(AttackCard.m_CardInfo, AttackCard.m_Owner);
		battle.SetDetailPos(AttackCard.m_eDetailPos);			
	
		// Marks the loaded card info as a line push card; SetNormalAttackResult clears this bit
		// later.
		battle.m_CardInfo.m_Status |= CARDSTATUS.LINEPUSH;
		
		m_LinePushCard = battle;	// 지정
		
		// 먼저 되었던 정보 초기화 중앙공격수
		BattleCard battleEnemy = GetEnemyLinePushCard(AttackCard.m_Owner);
		// Only one side holds the line push role at a time, so the other side's flag is lowered.
		battleEnemy.LinePush = false;
		
		TweenPosition tween = battle.GetComponent<TweenPosition>();
		// Disables the slot's tween so that it does not move the card away from the position just
		// set.
		if(tween != null)
			tween.enabled = false;
	}
	
	public void SetStartAllCardATB()
	{
		// The flag is cleared before the per-card ATB components restart, so GetNowActionOrder
		// works again at once.
		m_bStopATB = false;
		
		SetStartCardATB(BattleInfo.Instance.UserPlayer);
		SetStartCardATB(BattleInfo.Instance.RivalPlayer);
	}
	
	/// <summary>
	/// Starts the ATB component on each active field card of the player.
	/// </summary>
	public void SetStartCardATB(User player)
	{
		Transform AllCardsParent = GetPlayerCardsParent(player);
		
		for(int i=0; i<AllCardsParent.childCount; i++)
		{
			GameObject obj = AllCardsParent.GetChild(i).gameObject;
			
			if(obj.activeSelf)
			{
				BattleCard battleCard = obj.GetComponent<BattleCard>();
				battleCard.GetComponent<CIncATBCompo>().Play();
			}
		}
	}
	
	public void SetStopAllCardATB()
	{
		// The flag is raised first, so no card is handed out as the next action while the
		// components stop.
		m_bStopATB = true;
				
		SetStopCardATB(BattleInfo.Instance.UserPlayer);
		SetStopCardATB(BattleInfo.Instance.RivalPlayer);
	}
	
	public void SetStopCardATB(User player)
	{
		Transform AllCardsParent = GetPlayerCardsParent(player);
		
		for(int i=0; i<AllCardsParent.childCount; i++)
		{
			GameObject obj = AllCardsParent.GetChild(i).gameObject;
			
			if(obj.activeSelf)
			{
				BattleCard battleCard = obj.GetComponent<BattleCard>();
				battleCard.GetComponent<CIncATBCompo>().Stop();
			}
		}
	}
	
	/// <summary>
	/// Grays or ungrays every active field card of one team. The line push card sits under its own
	/// parent, so it is not touched.
	/// </summary>
	public void SetGrayExceptLinePushCard(User Owner, bool bShowGray)
	{
		User user = Owner;
		
		// 유저가 없으면 Atb 가 false 인 경우다. 
		// 이때 나머지 한편은 Atb 가 Stop 되어 있다. 
		// 선제 플레이 한팀으로 유저를 대체한다. 
		if( user == null )
		{
			// With no owner given, the team is taken from the line push card in the turn order,
			// found on screen. If that lookup fails or the found card is not flagged as line push,
			// the method does nothing.
			Card linePushCard = Instance.GetLinePushCard ();
			
	    
	    	BattleCard battleEnemy = Instance.FindBattleCard( linePushCard );
			
			if( battleEnemy != null && battleEnemy.LinePush )
				user = battleEnemy.m_Owner;
			else
				return;
		}
		
		Transform AllCardsParent = GetPlayerCardsParent( user );
		
		for(int i = 0; i < AllCardsParent.childCount; i++)
		{
			GameObject obj = AllCardsParent.GetChild(i).gameObject;
			
			if(obj.activeSelf)
			{
				BattleCard battleCard = obj.GetComponent<BattleCard>();
				battleCard.SetShowGray(bShowGray);
			}
		}
	}

	/// <summary>
	/// Does nothing when there are no targets. Otherwise the move depends on whether the acting
	/// card's team holds the ball.
	/// </summary>
	public void MoveEnemyTargetCard(BattleCard ActionCard, UITweener.OnFinished EndMoveTargetCard = null)
	{
		if(m_TargetObjectList.Count == 0)
			return;
		
		// For the ball-owning team, every enabled enemy target moves into a row centered on the
		// acting card's X.
		if(ActionCard.m_Owner == BattlePlayManager.Instance.BallOwnCard.m_Owner)	// 볼 소유한 팀
		{
			List<int> TargetIndexList = new List<int>();
			Transform CardsParent = GetEnemyCardsParent(ActionCard.m_Owner);
			
			for(int i=0; i<CardsParent.childCount; i++)
			{
				GameObject obj = CardsParent.Find(string.Format("BattleCard{0}",i)).gameObject;
				
				if(obj.activeSelf)
				{
					BattleCard battle = obj.GetComponent<BattleCard>();
					if(battle.IsEnableTarget())
						TargetIndexList.Add(i);
				}
			}
			
			// The spacing and Y are those of the enemy side: if the user acts, the rival width 125
			// and Y 200 are used.
			float fToPosWidth = (ActionCard.m_Owner == BattleInfo.Instance.UserPlayer) ? ar_fCardWidth[1] : ar_fCardWidth[0];
			float fToPosY = (ActionCard.m_Owner == BattleInfo.Instance.UserPlayer) ? ar_TargetPosY[1] : ar_TargetPosY[0];
			
			float fFirstPosX = UIUtil.GetFirstPositionByCenterAlign(ActionCard.transform.localPosition.x, fToPosWidth, TargetIndexList.Count, 0);
			
			for(int i=0; i<TargetIndexList.Count; i++)
			{
				GameObject target = CardsParent.Find(string.Format("BattleCard{0}", TargetIndexList[i])).gameObject;	
				// Each target is brought to the action depth before its tween starts, and the
				// tween ends at the same depth.
				target.transform.localPosition = new Vector3(target.transform.localPosition.x, target.transform.localPosition.y, c_fActionCardDepthZ);
				
				Vector3	ToPos = Vector3.right * fFirstPosX + Vector3.right * (fToPosWidth * i) + Vector3.up * fToPosY + Vector3.forward * c_fActionCardDepthZ;
				
				TweenPosition tween = TweenPosition.Begin(target, c_fTargetMoveTime, ToPos);
				tween.onFinished = EndMoveTargetCard;
			}
		}
		else	// 볼을 빼앗긴 팀 (볼 소유자가 자동으로 타겟이 됨)
		{
			// Otherwise the acting card moves instead: it goes to its own side's target Y under
			// the ball owner's X.
			float fToPosY = (ActionCard.m_Owner == BattleInfo.Instance.UserPlayer) ? ar_TargetPosY[0] : ar_TargetPosY[1];
			Vector3 ToPos = Vector3.right * BattlePlayManager.Instance.BallOwnCard.transform.localPosition.x + Vector3.up * fToPosY + Vector3.forward * c_fActionCardDepthZ;
			
			TweenPosition tween = TweenPosition.Begin(ActionCard.gameObject, c_fTargetMoveTime, ToPos);
			tween.onFinished = EndMoveTargetCard;
		}
	}
	
	/// <summary>
	/// Like MoveEnemyTargetCard, but only one card moves, over 0.45 s. For the ball-owning team,
	/// that card is the first listed target, moved under the acting card.
	/// </summary>
	public void MoveEnemyLeaderCard(BattleCard ActionCard, UITweener.OnFinished EndMoveTargetLeaderCard)
	{
		if(Instance.m_TargetObjectList.Count == 0)
			return;
		
		if(ActionCard.m_Owner == BattlePlayManager.Instance.BallOwnCard.m_Owner)	// 볼 소유한 팀
		{
			float fToPosY = (ActionCard.m_Owner == BattleInfo.Instance.UserPlayer) ? ar_TargetPosY[1] : ar_TargetPosY[0];
			
			GameObject LeaderObj = Instance.m_TargetObjectList[0];
			LeaderObj.transform.localPosition = new Vector3(LeaderObj.transform.localPosition.x, LeaderObj.transform.localPosition.y, c_fActionCardDepthZ);
			Vector3 ToPos = Vector3.right * ActionCard.transform.localPosition.x + Vector3.up * fToPosY + Vector3.forward * c_fActionCardDepthZ;;
			
			TweenPosition tween = TweenPosition.Begin(LeaderObj, c_fLeaderMoveTime, ToPos);
			tween.onFinished = EndMoveTargetLeaderCard;
		}
		else	// 볼을 빼앗긴 팀 (볼 소유자가 자동으로 타겟이 됨)
		{
			float fToPosY = (ActionCard.m_Owner == BattleInfo.Instance.UserPlayer) ? ar_TargetPosY[0] : ar_TargetPosY[1];
			
			// For the other team, the ball owner is raised to the action depth, and the acting
			// card moves under it.
			GameObject LeaderObj = BattlePlayManager.Instance.BallOwnCard.gameObject;
			LeaderObj.transform.localPosition = new Vector3(LeaderObj.transform.localPosition.x, LeaderObj.transform.localPosition.y, c_fActionCardDepthZ);
			
			Vector3 ToPos = Vector3.right * LeaderObj.transform.localPosition.x + Vector3.up * fToPosY + Vector3.forward * c_fActionCardDepthZ;
			
			TweenPosition tween = TweenPosition.Begin(ActionCard.gameObject, c_fLeaderMoveTime, ToPos);
			tween.onFinished = EndMoveTargetLeaderCard;
		}
	}
	
	/// <summary>
	/// Moves off the field every active card of the team opposing the ball owner that is not a
	/// valid target, except the current action card. That team is remembered for
	/// MoveOutCardsBackToOrigin.
	/// </summary>
	public void MoveOutNonTargetCard()
	{
		m_MoveOutUser = BattlePlayManager.Instance.GetEnemyUser(BattlePlayManager.Instance.BallOwnCard.m_Owner);
		
		Transform CardsParent = GetPlayerCardsParent(m_MoveOutUser);
		
        for (int i = 0; i < CardsParent.childCount; i++)
        {
            GameObject obj = CardsParent.GetChild(i).gameObject;

            if (obj.activeSelf)
            {
                BattleCard battleCard = obj.GetComponent<BattleCard>();

				if(battleCard == m_BattleActionCard)
					continue;
                
				if(!battleCard.IsValidTarget())
				{
					battleCard.MoveOutTarget();
				} 
            }   
        }
	}
	
	/// <summary>
	/// Sends every active card of the remembered team back to its origin, whether or not it was
	/// moved out.
	/// </summary>
	public void MoveOutCardsBackToOrigin()
	{
		Transform CardsParent = GetPlayerCardsParent(m_MoveOutUser);
		
		for (int i = 0; i < CardsParent.childCount; i++)
        {
            GameObject obj = CardsParent.GetChild(i).gameObject;
			
			if(obj.activeSelf)
			{
				BattleCard battleCard = obj.GetComponent<BattleCard>();
				battleCard.BackToOrigin();
			}
		}
	}
	
	public void TargetListBackToOrigin()
	{     
    for (int i = 0; i < m_TargetObjectList.Count; i++)
    {
        m_TargetObjectList[i].GetComponent<BattleCard>().BackToOrigin();
    }
	}
	
	/// <summary>
	/// Maps a line position to its sprite name, or to an empty string for any other value. The
	/// element methods below follow the same pattern, one sprite name per element.
	/// </summary>
	public string GetPositionSpriteName(eBATTLEPLAY_POSITION Pos)
	{
		string Name;
		
		switch(Pos)
		{
			case eBATTLEPLAY_POSITION.POS_FW : Name = "position_FW";  break;
			case eBATTLEPLAY_POSITION.POS_MF : Name = "position_MF"; break;
			case eBATTLEPLAY_POSITION.POS_DF : Name = "position_DF";  break;
			case eBATTLEPLAY_POSITION.POS_GK : Name = "position_GK"; break;
			default : Name = string.Empty; break;
		}
		
		return Name;
	}
	
	public string GetElementSpriteName(eChElement ChElement)
	{
		string Name;
		
		switch(ChElement)
		{
			case eChElement.fire: 		Name = "icon_property_red"; break;
			case eChElement.electric: 	Name = "icon_property_blue";  break;
			case eChElement.wind: 		Name = "icon_property_green";  break;
			case eChElement.light: 		Name = "icon_property_yellow";  break;
			case eChElement.darkness: 	Name = "icon_property_violet";  break;
			default: 					Name = string.Empty;  break;
		}
		
		return Name;
	}
	
	public string GetCardFrameSprName(eChElement element)
	{
		switch(element)
		{
			case eChElement.fire:		return "cardFrame_red1";
			case eChElement.electric: 	return "cardFrame_blue1";
			case eChElement.wind:		return "cardFrame_green1";
			case eChElement.light: 		return "cardFrame_yellow1";
			case eChElement.darkness:	return "cardFrame_violet1";
			default: 					return string.Empty;
		}
	}
	
	public string GetCardBackSprName(eChElement element)
	{
		switch(element)
		{
			case eChElement.fire:		return "cardBack_red";
			case eChElement.electric: 	return "cardBack_blue";
			case eChElement.wind:		return "cardBack_green";
			case eChElement.light: 		return "cardBack_yellow";
			case eChElement.darkness:	return "cardBack_violet";
			default: 					return string.Empty;
		}		
	}
	
	public string GetBattleElement(eChElement element)
	{
		switch(element)
		{
			case eChElement.fire: 		return "element_red";
			case eChElement.electric: 	return "element_blue";
			case eChElement.wind: 		return "element_green";
			case eChElement.light: 		return "element_yellow";
			case eChElement.darkness: 	return "element_violet";
			default: 					return string.Empty;
		}	
	}
	
	public string GetEnableBattleElement(eChElement element)
	{
		switch(element)
		{
			case eChElement.fire: 		return "elementBtn_red";
			case eChElement.electric: 	return "elementBtn_blue";
			case eChElement.wind: 		return "elementBtn_green";
			case eChElement.light: 		return "elementBtn_yellow";
			case eChElement.darkness: 	return "elementBtn_violet";
			default: 					return string.Empty;
		}	
	}
	
	public string GetBattleElementIcon(eChElement element)
	{
		switch(element)
		{
			case eChElement.fire: 		return "elementCap_red_s";
			case eChElement.electric: 	return "elementCap_blue_s";
			case eChElement.wind: 		return "elementCap_green_s";
			case eChElement.light: 		return "elementCap_yellow_s";
			case eChElement.darkness: 	return "elementCap_violet_s";
			default: 					return string.Empty;
		}	
	}
	
	/// <summary>
	/// Looks up the skill in the database. An unknown index gives an empty string, background type
	/// 2 gives violet, and any other type gives yellow.
	/// </summary>
	public string GetSkillBGEffectName(int nSkillIndex)
	{
		Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(nSkillIndex);
		
		if(skill == null)
			return string.Empty;
			
		switch(skill.Sk_effect_bg_type)
		{
		case 1:		return "active_effectBg_yellow";
		case 2: 	return "active_effectBg_violet";
		default: 	return "active_effectBg_yellow";
		}
	}

	
	/// <summary>
	/// Searches the player's active field cards by card info reference first. Only if none matches
	/// does it check the line push slot, whether or not that slot is active.
	/// </summary>
	public BattleCard GetBattleCard(User player, Card CardInfo)
	{
		Transform CardsParent = GetPlayerCardsParent(player);
		
		for(int i=0; i<CardsParent.childCount; i++)
		{
			GameObject obj = CardsParent.GetChild(i).gameObject;
			
			if(obj.activeSelf)
			{			
				BattleCard battleCard = obj.GetComponent<BattleCard>();
				
				if(battleCard.m_CardInfo == CardInfo)
					return battleCard;
			}
		}
		
		BattleCard linePushBattleCard = GetLinePushCard(player);
		if(linePushBattleCard.m_CardInfo == CardInfo)
			return linePushBattleCard;
		
		return null;
	}
	
	
	/// <summary>
	/// First active field card of the player, in child order, at the given detail position, or
	/// null.
	/// </summary>
	public BattleCard GetBattleCard(User player, eDETAILPOS DetailPos)
	{
		Transform CardsParent = GetPlayerCardsParent(player);
		
		for(int i=0; i<CardsParent.childCount; i++)
		{
			GameObject obj = CardsParent.GetChild(i).gameObject;
			
			if(obj.activeSelf)
			{			
				BattleCard battleCard = obj.GetComponent<BattleCard>();
				if(battleCard.m_eDetailPos == DetailPos)
					return battleCard;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Index 0 is LEFT, the last index is RIGHT and every other index is CENTER. With a single
	/// card, index 0 is LEFT because that check comes first.
	/// </summary>
	public eDETAILPOS GetDetailPos(int nIndex, int nCount)
	{
		if(nIndex == 0)
			return eDETAILPOS.LEFT;
		else if(nIndex == nCount - 1)
			return eDETAILPOS.RIGHT;
		else
			return eDETAILPOS.CENTER;
	}
		
	// 패스 사용시 소유 카드들 ATB 증가
	public void SetIncCardATBByPass(User player, BattleCard PassUseCard)
	{
		// Every other active field card of the player gains ATB, by an amount worked out from the
		// passing card. Each card's ATB display is refreshed right away.
		Transform playerCards = GetPlayerCardsParent(player);
		
		for(int i=0; i<playerCards.childCount; i++)
		{
			GameObject obj = playerCards.GetChild(i).gameObject;
			
			// 패스 카드는 Continue
			if(obj.activeSelf)
			{
				BattleCard battleCard = obj.GetComponent<BattleCard>();
				if(battleCard == PassUseCard)	// 사용한 카드만 제외
					continue;
				
				battleCard.m_CardInfo.IncATBByPass( BattlePlayManager.Instance.GetIncAGByPass(PassUseCard.m_CardInfo));
				battleCard.UpdateATB();
			}
		}
	}
	
	public void SetDecBallOwnCardATBByBlock(BattleCard BlockCard)
	{
		// The ball owner loses the ATB amount derived from the blocking card, and the effect shows
		// it as a negative number.
		int nATB = BattlePlayManager.Instance.GetDecAGByBlock(BlockCard.m_CardInfo);
		
		BattlePlayManager.Instance.BallOwnCard.m_CardInfo.DecATBByBlock(nATB);
		BattlePlayManager.Instance.BallOwnCard.UpdateATB();
		BattlePlayManager.Instance.BallOwnCard.ShowBlockEffect(-nATB);
	}
	
	/// <summary>
	/// Applies the wait rule to the card's ATB and refreshes its display.
	/// </summary>
	public void SetHalfATBByWait(BattleCard WaitCard)
	{
		WaitCard.m_CardInfo.HalfATBByWait();
		WaitCard.UpdateATB();
	}
	
	/// <summary>
	/// Sums HP over all active field cards, including dead or blacked-out ones. GetCardsTotalMaxHP
	/// does the same for MaxHP.
	/// </summary>
	public float GetCardsTotalHP(User player)
	{
		float TotalHP = 0;
		
		Transform CardsParent = GetPlayerCardsParent(player);
		for(int i = 0; i < CardsParent.childCount; i++)
		{
			GameObject obj = CardsParent.GetChild(i).gameObject;
			
			if(obj.activeSelf)
			{			
				BattleCard battleCard = obj.GetComponent<BattleCard>();
				TotalHP += battleCard.m_CardInfo.HP;
			}
		}
		
		return TotalHP;
	}
	
	public float GetCardsTotalMaxHP(User player)
	{
		float TotalMaxHP = 0;
		
		Transform CardsParent = GetPlayerCardsParent(player);
		for(int i = 0; i < CardsParent.childCount; i++)
		{
			GameObject obj = CardsParent.GetChild(i).gameObject;
			
			if(obj.activeSelf)
			{
				BattleCard battleCard = obj.GetComponent<BattleCard>();
				TotalMaxHP += battleCard.m_CardInfo.MaxHP;
			}
		}
		
		return TotalMaxHP;
	}
	
	
	/// <summary>
	/// True when no active field card is both alive and not blacked out. A team with no active
	/// cards also counts as all dead.
	/// </summary>
	public bool AllDie(User player)
	{		
		bool bCheck = true;
		Transform CardsParent = GetPlayerCardsParent(player);
		
		for(int i=0; i<CardsParent.childCount; i++)
		{
			GameObject obj = CardsParent.GetChild(i).gameObject;
			
			if(obj.activeSelf)
			{			
				BattleCard battleCard = obj.GetComponent<BattleCard>();
				if(!battleCard.m_CardInfo.IsDie() && !battleCard.m_CardInfo.IsBlackOut())
					bCheck = false;
			}
		}
		
		return bCheck;
	}
	
	// 현재 플레이 하고 전술에 배치 되어 있는 카드
	public int LiveBattleCardCount(User player)
	{
		// Counts active field cards that are neither dead nor blacked out.
		int count = 0;
		Transform CardsParent = GetPlayerCardsParent(player);
		
		for(int i=0; i<CardsParent.childCount; i++)
		{
			GameObject obj = CardsParent.GetChild(i).gameObject;
			
			if(obj.activeSelf)
			{			
				BattleCard battleCard = obj.GetComponent<BattleCard>();
				if(!battleCard.m_CardInfo.IsDie() && !battleCard.m_CardInfo.IsBlackOut())
					count++;
			}
		}
		
		return count;
	}
	
	// KickOff 시작하면서 2번 장 등장
	public void ShowKickOffCard()
	{
		// Shows the ball owner's kick-off slot and plays its tween forward from the beginning.
		BattleCard kickOffCard = GetKickOffCard(BattlePlayManager.Instance.BallOwnCard.m_Owner);
			
		kickOffCard.gameObject.SetActive(true);
		kickOffCard.GetComponent<TweenPosition>().Play(true);
		kickOffCard.GetComponent<TweenPosition>().Reset();
	}
	
	// 턴제에서 사용 되었던 Depth 및 Origin 값 복구
	public void SetOriginDepthZ()
	{
		// Puts the action card and every listed target at 2 units below their origin z. For
		// example, an origin z of -1 becomes -3, and X and Y are kept.
		m_BattleActionCard.transform.localPosition = new Vector3(m_BattleActionCard.transform.localPosition.x,
		                                                         m_BattleActionCard.transform.localPosition.y,
		                                                         m_BattleActionCard.GetOriginPos().z - 2f);
		
		for(int i=0; i<m_TargetObjectList.Count; i++)
		{
			BattleCard battleCard = m_TargetObjectList[i].GetComponent<BattleCard>();
			
			battleCard.transform.localPosition = new Vector3(battleCard.transform.localPosition.x,
			                                                         battleCard.transform.localPosition.y,
			                                                         battleCard.GetOriginPos().z - 2f);
		}
	}
	
	// 선제킥이 있는 경우 선제 팀 카드 보여주기
	public void ShowLinePushCard()
	{
		// Reveals the line push slot of the side that won the line; SetLinePushCard left it
		// hidden.
		BattleCard linePushCard = GetLinePushCard(BattlePlayManager.Instance.LineWinner);
		linePushCard.gameObject.SetActive(true);
	}
	
	// 패스 대상 카드를 액션 후 136쪽 그림대로 다시 계산
	public void BallPassLinePushCardAfterAction(BattleCard ActionCard)
	{
		// Picks the new ball owner from the acting card's own team, among active cards that are
		// alive and not blacked out. The first card at the acting card's detail position wins;
		// failing that, the last such card in child order takes the ball. With no live card, the
		// ball owner is left unchanged.
		BattleCard backupCard = null;
		Transform CardsParent = GetPlayerCardsParent(ActionCard.m_Owner);
		// 볼소유자와 아무런카드가 같은 Detail을 갖고 있지 않으면, 해당카드.
		for(int i=0; i<CardsParent.childCount; i++)
		{
			GameObject obj = CardsParent.GetChild(i).gameObject;
			
			if(obj.activeSelf)
			{			
				BattleCard battleCard = obj.GetComponent<BattleCard>();
				// 죽었던가 경기장 밖의 카드는 continue.
				if (battleCard.m_CardInfo.IsDie() || battleCard.m_CardInfo.IsBlackOut())
					continue;
				
				// Detail이 갈 카드 찾기.
				if(ActionCard.m_eDetailPos == battleCard.m_eDetailPos)
				{
					BattlePlayManager.Instance.SetBallOwner(battleCard);
					return;
				}
				else
				{
					// 볼소유자와 같은 Detail을 갖는 카드가 없는 경우를 대비.
					// 현재 보고 있는 카드를 백업. 가장 마지막 카드.
					backupCard = battleCard;
				}
			}
		}
		
		// 볼소유자와 Detail이 같은 카드가 없으니, 마지막에 봤던 카드에게.
		if(backupCard != null)
		{
			BattlePlayManager.Instance.SetBallOwner(backupCard);
		}
	}
	
	/// <summary>
	/// Same search as BallPassLinePushCardAfterAction, but it returns the chosen card, or null,
	/// instead of setting the ball owner.
	/// </summary>
	public BattleCard GetBallPassLinePushCardAfterActionCard(BattleCard ActionCard)
	{
		BattleCard backupCard = null;
		Transform CardsParent = GetPlayerCardsParent(ActionCard.m_Owner);
		// 볼소유자와 아무런카드가 같은 Detail을 갖고 있지 않으면, 해당카드.
		for(int i=0; i<CardsParent.childCount; i++)
		{
			GameObject obj = CardsParent.GetChild(i).gameObject;
			
			if(obj.activeSelf)
			{			
				BattleCard battleCard = obj.GetComponent<BattleCard>();
				// 죽었던가 경기장 밖의 카드는 continue.
				if (battleCard.m_CardInfo.IsDie() || battleCard.m_CardInfo.IsBlackOut())
					continue;
				
				// Detail이 갈 카드 찾기.
				if(ActionCard.m_eDetailPos == battleCard.m_eDetailPos)
				{
					return battleCard;	
				}
				else
				{
					// 볼소유자와 같은 Detail을 갖는 카드가 없는 경우를 대비.
					// 현재 보고 있는 카드를 백업. 가장 마지막 카드.
					backupCard = battleCard;
				}
			}
		}
		
		return backupCard;

	}
	
	// 볼 소유자 a -> 볼 소유자 b = a.49f > b.49f
	// 볼 소유자 a -> 내 소유한팀의 볼 소유자 b = b.49f - a.49f
	public void SetBallMove(BattleCard PassCard, BattleCard ReceiveCard, UITweener.OnFinished EndMoveCardToCard, Action ActionEndBallMove)
	{
		// 볼 꺼져라~ 패스 준비하지~
		BattlePlayManager.Instance.BallOwnCard.EnableBallOwnAnim( false );
		
 		// 볼 소유자도 뒤로 돌아가야지~
		PassCard.BallPassMove(
			tween=> { EndMoveBallPassCard(tween, PassCard, ReceiveCard, EndMoveCardToCard, ActionEndBallMove); }, ReceiveCard );
		
 		// The ball owner's animation has already been switched off, and the pass card's move is
 		// running; its callback continues in EndMoveBallPassCard.
 		CSoundManager.Instance.PlaySound( "snd_match_pass_part1" );
		
		Debug.Log( "SetBallMove" );
	}
	
	/// <summary>
	/// Runs when the pass card's move ends: the card returns to its origin, then the ball flight
	/// starts with the callbacks passed through from SetBallMove.
	/// </summary>
	private void EndMoveBallPassCard(UITweener tween, BattleCard PassCard, BattleCard ReceiveCard, UITweener.OnFinished EndMoveCardToCard, Action ActionEndBallMove)
	{	
				// 공격하는카드는 뒤로 빼고
		PassCard.BackToOrigin();
		
		// Ball 준비
		m_BallMove.SetBallMove(PassCard, ReceiveCard, EndMoveCardToCard, ActionEndBallMove);
	}
	/// <summary>
	/// Forwards the ground-placement steps to the ball mover.
	/// </summary>
	public void PlayBallMovePutGround()
	{
		m_BallMove.PlayPutGround();
	}
	
	public void SetPlayLongPassPutGround(Vector3 StartPos, Action EndLongPassMove)
	{
		m_BallMove.SetPlayLongPassPutGround(StartPos, EndLongPassMove);
	}
	
	/// <summary>
	/// Tween callback: the finished tween's object must carry a BattleCard component.
	/// </summary>
	public void EndShootMove(UITweener tween)
	{	
		// 정면에 카드 부각
		StartCoroutine(PlayShootDirection(tween.GetComponent<BattleCard>()));
	}
	
	/// <summary>
	/// After a 0.3 s pause, it pulls the shooter back and keeps the position it had before, then
	/// switches the SWF panel to the shoot state. The shoot state component is looked up only after
	/// the switch, and it is used only if it is present.
	/// </summary>
	private IEnumerator PlayShootDirection(BattleCard ShootCard)
	{
		yield return new WaitForSeconds(c_fShootDirectionDelay);
		
		Vector3 ShootBeforePos = ShootCard.SetBackBeforeShoot();
		
		SWFPanelManager.Instance.ChangeSWFState(eBATTLESWFSTATE.SWF_SHOOT);
		
		if(SWFPanelManager.Instance.GetComponent<BattleSWFState_Shoot>() != null)
		{
			SWFPanelManager.Instance.GetComponent<BattleSWFState_Shoot>().SetShootState(ShootCard, ShootBeforePos);
		}
	}
	
	/// <summary>
	/// Long pass counterpart of EndShootMove.
	/// </summary>
	public void EndLongPassMove(UITweener tween)
	{
		// 정면에 카드 부각
		StartCoroutine(PlayLongPassDirection(tween.GetComponent<BattleCard>()));
	}
	
	/// <summary>
	/// After a 0.3 s pause, it pulls the passer back, then changes the battle scene state before
	/// switching the SWF panel to the long pass.
	/// </summary>
	private IEnumerator PlayLongPassDirection(BattleCard LongPassCard)
	{
		yield return new WaitForSeconds(c_fLongPassDirectionDelay);
		
		LongPassCard.SetBackBeforeLongPass();
		
		BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_LONGPASSMOVE);
		
		SWFPanelManager.Instance.ChangeSWFState(eBATTLESWFSTATE.SWF_LONGPASS);
	}
	
	/// <summary>
	/// Slides every active field card of the player 700 units vertically over 0.4 s: down when the
	/// user team holds the ball and up otherwise. The direction depends on the ball owner, not on
	/// the player passed in.
	/// </summary>
	public void MoveOutByLongPass(User player)
	{
		float fPosY = (BattlePlayManager.Instance.BallOwnCard.m_Owner is Player) ? c_fLongPassOutPosY : 700;
		
		Transform CardsParent = GetPlayerCardsParent(player);
		
		for(int i=0; i<CardsParent.childCount; i++)
		{
			GameObject obj = CardsParent.GetChild(i).gameObject;
			
			if(obj.activeSelf)
			{
				BattleCard battleCard = obj.GetComponent<BattleCard>();
				
				Vector3 vtEnd = obj.transform.localPosition + Vector3.up * fPosY;
				
				TweenPosition tween = TweenPosition.Begin(obj, c_fLongPassMoveOutTime, vtEnd);
				tween.delay = 0;
				tween.method = UITweener.Method.EaseInOut;
				tween.Reset();
			}
		}
	}
	
	/// <summary>
	/// Same move for a single card, with the direction taken from that card's own side.
	/// </summary>
	public void MoveOutByLongPass(BattleCard OutCard)
	{
		float fPosY = (OutCard.m_Owner is Player) ? c_fLongPassOutPosY : 700;
		
		GameObject obj = OutCard.gameObject;
		
		Vector3 vtEnd = obj.transform.localPosition + Vector3.up * fPosY;
		
		TweenPosition tween = TweenPosition.Begin(obj, c_fLongPassMoveOutTime, vtEnd);
		tween.delay = 0;
		tween.method = UITweener.Method.EaseInOut;
		tween.Reset();
	}
	
	/// <summary>
	/// Brings every active field card of the player back from 700 units away to its settled spot
	/// over 0.6 s. The start is offset opposite to the move-out direction, and EndCardEnterScene2
	/// stores the result as the new origin.
	/// </summary>
	public void MoveInByLongPass(User player)
	{
		eCARDPLAYERINDEX eINDEX = (player is Player) ? eCARDPLAYERINDEX.IDX_USER : eCARDPLAYERINDEX.IDX_RIVAL;
		
		Transform CardsParent = GetPlayerCardsParent(player);
		int	nActiveChildCount = Util.GetActiveChildCount(CardsParent);
		float fCenterPosX = GetFirstPosX(eINDEX, nActiveChildCount);
		
		float fPosY = (BattlePlayManager.Instance.BallOwnCard.m_Owner is Player) ? 700 : c_fLongPassOutPosY;
				
		for(int i=0; i<CardsParent.childCount; i++)
		{
			GameObject obj = CardsParent.GetChild(i).gameObject;
			
			if(obj.activeSelf)
			{
				BattleCard battleCard = obj.GetComponent<BattleCard>();
				
				// 원래 위치
				Vector3 vtStart = new Vector3(fCenterPosX +  ar_fCardWidth[(int)eINDEX] * i, 0, -1f);
				
				// Target 위치
				Vector3 vtEnd = GetCardEnterMovePos(eINDEX, i, nActiveChildCount, fCenterPosX, 
					battleCard.m_Owner.m_CurrentPosition, battleCard.m_eDetailPos);

				// The start Y is the settled Y plus the offset, so only X uses the base slot.
				vtStart.y = vtEnd.y + fPosY;
				
				// LEFT and RIGHT cards start further out, as in CardEnterScene, and settle at the
				// smaller end offset.
				if(battleCard.m_eDetailPos == eDETAILPOS.LEFT)
				{
					float revision = ar_DetalPosRevision[nActiveChildCount - 1, (int)eINDEX];
					vtStart += Vector3.right * -revision;
				}
				else if(battleCard.m_eDetailPos ==eDETAILPOS.RIGHT)
				{
					float revision = ar_DetalPosRevision[nActiveChildCount - 1, (int)eINDEX];
					vtStart += Vector3.right * revision;
				}
				
				TweenPosition tween = TweenPosition.Begin(obj, c_fLongPassMoveInTime, vtEnd);
				tween.method = UITweener.Method.EaseInOut;
				tween.from = vtStart;
				tween.Reset();
				tween.onFinished = EndCardEnterScene2;
			}
		}
	}
	
	/// <summary>
	/// Only runs when the acting card's team holds the ball.
	/// </summary>
	public void ShowCollaborationDefense()
	{
		if(BattlePlayManager.Instance.BallOwnCard.m_Owner != m_BattleActionCard.m_Owner)
			return;
		
		// 방어 체크할 대상자들 중에 (Detail 45도) 가운데.
		bool bCenter = false;
		// bCenter records whether any target shares the acting card's detail position.
		for(int i=0; i<m_TargetObjectList.Count; i++)
		{
			BattleCard battleCard = m_TargetObjectList[i].GetComponent<BattleCard>();
			
			if(battleCard.m_eDetailPos == m_BattleActionCard.m_eDetailPos)
				bCenter = true;
		}
		
		// Every other target is flagged as a collaboration defender, with that center flag passed
		// along.
		for(int i=0; i<m_TargetObjectList.Count; i++)
		{
			BattleCard battleCard = m_TargetObjectList[i].GetComponent<BattleCard>();
			
			if(battleCard.m_eDetailPos == m_BattleActionCard.m_eDetailPos)
				continue;
			
			battleCard.SetCollabo(true, bCenter);
		}
	}
	
	/// <summary>
	/// Picks the live, active card with the highest ATB, leaving out the given card. It starts at 0
	/// and uses &lt;=, so ties go to the later child, and a card with 0 ATB can still be chosen.
	/// The result is null only when no card qualifies.
	/// </summary>
	public BattleCard GetHighestATBCard(User player, BattleCard ExceptionCard)
	{
		BattleCard HighestATBBattleCard = null;
		
		int ATB = 0;
		
		Transform CardsParent = GetPlayerCardsParent(player);
		
		for(int i = 0; i < CardsParent.childCount; i++)
		{
			GameObject obj = CardsParent.GetChild(i).gameObject;
			
			if(obj.activeSelf)
			{		
				BattleCard battleCard = obj.GetComponent<BattleCard>();

				if(battleCard.m_CardInfo.IsDie() || battleCard.m_CardInfo.IsBlackOut())
					continue;
				
				if(battleCard == ExceptionCard)
					continue;
				
				// <= 상대방 팀의 카드를 공격할 경우, ATB가 같으면 오른 쪽 카드를 불러올 수 있게 함.
				if(ATB <= battleCard.m_CardInfo.ATB)
				{
					ATB = battleCard.m_CardInfo.ATB;
					HighestATBBattleCard = battleCard;
				}

			}
		}
		
		return HighestATBBattleCard;
	}
	
	/// <summary>
	/// First active field card of the player that reports being a goalkeeper, or null.
	/// </summary>
	public BattleCard GetGKBattleCard(User player)
	{
		Transform CardsParent = GetPlayerCardsParent(player);
		
		for(int i=0; i<CardsParent.childCount; i++)
		{
			GameObject obj = CardsParent.GetChild(i).gameObject;
			
			if(obj.activeSelf)
			{			
				BattleCard battleCard = obj.GetComponent<BattleCard>();
				
				if(battleCard.IsGK())
					return battleCard;
			}
		}
		
		return null;
	}

	/// <summary>
	/// Refreshes the skill effect icon on each active field card.
	/// </summary>
	public void CardsUpdateSkillEffectIcon(User player)
	{
		Transform CardsParent = GetPlayerCardsParent(player);
		
		for(int i=0; i<CardsParent.childCount; i++)
		{
			GameObject obj = CardsParent.GetChild(i).gameObject;
			
			if(obj.activeSelf)
			{
				BattleCard battleCard = obj.GetComponent<BattleCard>();
				battleCard.UpdateSkillEffectIcon();
			}
		}
	}
	
	/// <summary>
	/// Saves the card's current position as its prepare-fight position before it moves.
	/// SetBackMoveToPrepareFightPos returns the card to that saved position, so this must run
	/// first.
	/// </summary>
	public void SetPrepareFightMoveCard(BattleCard ActionCard, UITweener.OnFinished EndPrepareMove)
	{
		ActionCard.PrepareFightPos = ActionCard.transform.localPosition;
		
		float fRevision = (ActionCard.m_Owner == BattleInfo.Instance.UserPlayer) ? ar_CardFightPrepareY[0] : ar_CardFightPrepareY[1];
		
		Vector3 vtEnd = ActionCard.transform.localPosition + Vector3.up * fRevision;
		
		TweenPosition tween = TweenPosition.Begin(ActionCard.gameObject, c_fPrepareFightMoveTime, vtEnd);
		tween.method = UITweener.Method.Linear;
		tween.onFinished = EndPrepareMove;
	}
	
	/// <summary>
	/// Group version: each listed card saves its own position and moves by the team's prepare
	/// offset. Every card shares the one callback, so it fires once per card.
	/// </summary>
	public void SetPrepareFightMoveCard(User player, List<GameObject> MoveCardList, UITweener.OnFinished EndPrepareMove)
	{
		float fRevision = (player == BattleInfo.Instance.UserPlayer) ? ar_CardFightPrepareY[0] : ar_CardFightPrepareY[1];
		
		for(int i=0; i<MoveCardList.Count; i++)
		{
			GameObject movecard = MoveCardList[i];
			BattleCard battleCard = movecard.GetComponent<BattleCard>();
			
			battleCard.PrepareFightPos = battleCard.transform.localPosition;
			
			Vector3 vtEnd = battleCard.transform.localPosition + Vector3.up * fRevision;
			
			TweenPosition tween = TweenPosition.Begin(movecard, c_fPrepareFightMoveTime, vtEnd);
			tween.method = UITweener.Method.Linear;
			tween.onFinished = EndPrepareMove;
		}		
	}
	
	/// <summary>
	/// Sends one card to the strike point at CenterPosX and the side's fight Y, with z 0, over 0.1
	/// s.
	/// </summary>
	public void SetFightMoveCard(BattleCard ActionCard, float CenterPosX, UITweener.OnFinished EndFightMove)
	{
		float fTopPosY = (ActionCard.m_Owner == BattleInfo.Instance.UserPlayer) ? ar_CardFightPosY[0] : ar_CardFightPosY[1];
		float nWidthdWidth = (ActionCard.m_Owner == BattleInfo.Instance.UserPlayer) ? ar_CardFightWidth[0] : ar_CardFightWidth[1];
		
		Vector3 vtEnd = Vector3.right * CenterPosX + Vector3.up * fTopPosY;
		
		TweenPosition tween = TweenPosition.Begin(ActionCard.gameObject, c_fFightMoveTime, vtEnd);
		// The curve set next shapes the motion: it starts with slope 0 and ends with slope about
		// 3.36, so the card speeds up into the strike.
		tween.method = UITweener.Method.Linear;
		// 특수 커브로 애니메이션 가속도 만들기.
		tween.animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 0), new Keyframe(1, 1, 3.35982f, 3.35982f));
		tween.onFinished = EndFightMove;
	}
	
	/// <summary>
	/// Group strike: the cards are centered on CenterPosX, spaced 80 for the user side or 60 for
	/// the rival side, all at the side's fight Y.
	/// </summary>
	public void SetFightMoveCard(User player, List<GameObject> MoveCardList, float CenterPosX, UITweener.OnFinished EndFightMove)
	{
		float fTopPosY = (player == BattleInfo.Instance.UserPlayer) ? ar_CardFightPosY[0] : ar_CardFightPosY[1];
		float fWidth = (player == BattleInfo.Instance.UserPlayer) ? ar_CardFightWidth[0] : ar_CardFightWidth[1];
		
		float fFirstPosX = UIUtil.GetFirstPositionByCenterAlign(CenterPosX, fWidth, MoveCardList.Count, 0);
		
		for(int i=0; i<MoveCardList.Count; i++)
		{
			GameObject movecard = MoveCardList[i];
			BattleCard battleCard = movecard.GetComponent<BattleCard>();
			
			Vector3 vtEnd = Vector3.right * fFirstPosX + Vector3.right * i * fWidth + Vector3.up * fTopPosY;
		
			TweenPosition tween = TweenPosition.Begin(movecard, c_fFightMoveTime, vtEnd);
			tween.method = UITweener.Method.Linear;
						
			// 특수 커브로 애니메이션 가속도 만들기.
			tween.animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 0), new Keyframe(1, 1, 3.35982f, 3.35982f));
			
			tween.onFinished = EndFightMove;
		}		
	}
	
	/// <summary>
	/// Returns the card to its saved prepare-fight position over 1 s. This curve starts with slope
	/// about 3.23 and ends flat, so the card leaves fast and slows as it arrives.
	/// </summary>
	public void SetBackMoveToPrepareFightPos(BattleCard BackMoveCard, UITweener.OnFinished EndBackMove)
	{
		TweenPosition tween = TweenPosition.Begin(BackMoveCard.gameObject, c_fFightBackMoveTime, BackMoveCard.PrepareFightPos);
		tween.method = UITweener.Method.Linear;
		
		// 특수 커브로 애니메이션 가속도 만들기.
		tween.animationCurve = new AnimationCurve(new Keyframe(0, 0, 3.23125f, 3.23125f), new Keyframe(1, 1, 0, 0));
		
		tween.onFinished = EndBackMove;
	}
	
	/// <summary>
	/// X offset of the line push move, taken from the three-card row of the settled-offset table.
	/// CENTER gives 0, LEFT gives -300 for the user side or -220 for the rival, and RIGHT gives the
	/// positive values.
	/// </summary>
	public float GetLinePushMovePosX(BattleCard LinePushBattleCard)
	{
		float fEnd = 0f;
		
		switch(LinePushBattleCard.m_eDetailPos)
		{
		case eDETAILPOS.CENTER :
			fEnd = 0f;
			break;
		case eDETAILPOS.LEFT :
			fEnd = (LinePushBattleCard.m_Owner == BattleInfo.Instance.UserPlayer) ? -ar_DetalPosRevisionEnd[2,0] : -ar_DetalPosRevisionEnd[2,1];
			break;
		case eDETAILPOS.RIGHT :
			fEnd = (LinePushBattleCard.m_Owner == BattleInfo.Instance.UserPlayer) ? ar_DetalPosRevisionEnd[2,0] : ar_DetalPosRevisionEnd[2,1];
			break;
		}
		
		return fEnd;
	}
	
	/// <summary>
	/// Target Y for the side the player belongs to, -170 for a Player and 200 otherwise.
	/// </summary>
	public float GetTargetPosY(User player)
	{
		if(player is Player)
			return ar_TargetPosY[0];
		else
			return ar_TargetPosY[1];
	}
	
	/// <summary>
	/// Puts a new card prefab under the chosen side's kick-off slot, then initializes the slot. It
	/// adds another child on each call.
	/// </summary>
	public void CreateKickOffBattleCard(bool bUserKickOff)
	{
		Transform CardsParent = null;
		GameObject obj = null;
		
		UnityEngine.Object Pref = Resources.Load("Prefab/Battle_New/BattleCard");

		if(bUserKickOff)
			CardsParent = m_transform.Find(c_strUserKickOffParent).Find("BattleCard0");
		else
			CardsParent = m_transform.Find(c_strRivalKickOffParent).Find("BattleCard0");
		
		obj = Instantiate(Pref) as GameObject; 
		obj.transform.parent = CardsParent;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.name = "BattleCard";

	// As with the field slots, the slot's own BattleCard is initialized after its visual child
	// exists.
	CardsParent.GetComponent<BattleCard>().Initialize();
	}
	

	/// <summary>
	/// Same setup for both line push slots, user side first, then rival side.
	/// </summary>
	public void CreateLinePushObject()
	{
		
		Transform CardsParent = null;
		GameObject obj = null;
		UnityEngine.Object Pref = Resources.Load("Prefab/Battle_New/BattleCard");

		// user
		CardsParent = m_transform.Find(c_strUserLinePushParent).Find("BattleCard0");
		obj = Instantiate(Pref) as GameObject; 
		obj.transform.parent = CardsParent;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.name = "BattleCard";

	CardsParent.GetComponent<BattleCard>().Initialize();
		
		// rival
		CardsParent = m_transform.Find(c_strRivalLinePushParent).Find("BattleCard0");
		obj = Instantiate(Pref) as GameObject; 
		obj.transform.parent = CardsParent;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.name = "BattleCard";

	CardsParent.GetComponent<BattleCard>().Initialize();
	}
	
	/// <summary>
	/// Adds eleven roster cards under the player's full-roster parent; InitAllCardsPosition then
	/// fills and places them in child order.
	/// </summary>
	public void CreateAllEnterCard (User player)
	{
		GameObject obj = null;
		
		Transform CardsParent = GetPlayerAllCardsParent(player);
		
		UnityEngine.Object Pref = Resources.Load( "Prefab/Battle_New/BattleEnterCard" );
		
		for( int i = 0; i < 11; ++i )
		{
			obj = Instantiate(Pref) as GameObject;
			obj.transform.parent = CardsParent;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			obj.name = "BattleEnterCard";
		}
	}
	
	/// <summary>
	/// Destroys every field slot of the player, then the player's line push and kick-off slot
	/// objects. Unity destroys them at the end of the frame, so they can still be found until then.
	/// </summary>
	public void DestoryAllBattleCard(User player)
	{
		Transform cardsParent = null;
		
		cardsParent = GetPlayerCardsParent(player);
		foreach (Transform cardParent in cardsParent)
		{
			Destroy(cardParent.gameObject);
		}
		
		BattleCard LinePushCard = GetLinePushCard(player);
		if (LinePushCard != null)
		{
			Destroy(LinePushCard.gameObject);
		}
		
		BattleCard KickOffCard = GetKickOffCard(player);
		if (KickOffCard != null)
		{
			Destroy(KickOffCard.gameObject);	
		}
	}
}
