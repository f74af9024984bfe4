/*
 * Runs the battle panel's visual layer as a scene-wide singleton: it fades the background, passes
 * attack and counter-attack matchups to the SWF fight and movie states, flies the shoot ball with
 * success or fail effects, and slides a minimap frame between three rows. Special attacks follow a
 * fixed chain: a Show method stops card ATB and the round tick and puts the attack and target
 * cards on BattlePlayManager, the command background moves, that tween's callback plays the movie
 * clip, and EndAttackMovieClip then picks the next scene state. Initialize must run before the
 * effect methods because it wires the sprite-animation finish callbacks.
 */
using pumpkin.events;
using UnityEngine;
using FiveBattleEnum;
using System;
using FiveManaged;

public class BattlePanelManager : MonoBehaviour
{
	private const float c_fIncreaseNumTime = 0.4f;
	private const float c_fPointUnShowInvokeTime = 0.7f;

	private Transform m_transform;
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so Instance is null before this panel wakes and after
	/// it is destroyed.
	/// </summary>
	private static BattlePanelManager s_Instance = null;
	public static BattlePanelManager Instance
	{
		get { return s_Instance; }
	}

	public Transform m_BackBG;
	public Transform m_ActionList;
	public Transform m_TargetEffect;
	public Transform m_ZoomEffect;
	/// <summary>
	/// Two cards stored by SetAttackAndTargetLeader; the Show methods copy them, sometimes swapped,
	/// into BattlePlayManager's AttackCard and TargetCard.
	/// </summary>
	public CSprAnimInstantEffect m_SprAnimInstant;
	public BattleCard m_AttackCard;
	public BattleCard m_TargetCard;

	public Transform m_ParentFightBackEffect;

	public Transform m_ParentFightFrontEffect;

	public Transform m_ParentMinimap;

	/// <summary>
	/// Saved by ShowMiniMap and read only after the slide-in tween ends, when MinimapPositionMove
	/// animates the frame from the previous row to the current one.
	/// </summary>
	private eBATTLEPLAY_POSITION m_UserPrevPosition;
	private eBATTLEPLAY_POSITION m_UserMovePosition;

	public Transform m_ParentShootBall;

	public Transform m_ParentShootSuccess;

	public Transform m_ParentShootSuccessEffect;

	public Transform m_ParentShootFail;

	public Transform m_ParentTimeOver;

	/// <summary>
	/// End point for the shoot success and fail effects, written by SetShootBallMove; after
	/// Initialize it is zero until a shot is set up.
	/// </summary>
	private Vector3 m_ShootEffectPos;

	// Minimap
	private float m_fMinimapPosX = 485.0f;
	/// <summary>
	/// Indexed by the position enum cast to int, so the enum values used here must be 0, 1 or 2;
	/// the same Y is used for the clip range and the frame.
	/// </summary>
	private float[] ar_MinimapPosY = { -70.0f, -150.0f, -230.0f };
	/// <summary>
	/// Row 0 is used when the shooting card belongs to the user player and row 1 otherwise; column
	/// 0 is the ball's X and column 1 is a Y offset added to the card's Y.
	/// </summary>
	private float[,] ar_ShootStartPos = { { 70.0f, -100.0f }, { 60, -80 } };
	/// <summary>
	/// Start and end ball scales: a user shot shrinks from 1.0 to 0.8, an opponent shot grows from
	/// 0.8 to 1.0.
	/// </summary>
	private float[] ar_BallScale = { 1.0f, 0.8f };

	// Awake
	void Awake()
	{
		s_Instance = this;
		m_transform = this.transform;
		// Overwrites any BackBG set in the inspector with the child named "BG", so the background
		// methods depend on that child existing.
		m_BackBG = m_transform.Find("BG");
	}

	// On Destroy
	void OnDestroy()
	{
		s_Instance = null;
	}

	// Initialize
	public void Initialize()
	{
		// Every child starts inactive; only the two effect containers are turned back on, while
		// their own effect parents stay hidden until a Show call.
		Util.AllActiveChildObject(m_transform, false);
		m_transform.Find("FightEffect").gameObject.SetActive(true);
		m_transform.Find("ShootEffect").gameObject.SetActive(true);
		// The finish callbacks hide each fight effect parent when its sprite animation ends, so
		// ShowFightEffect only has to activate and reset them.
		m_ParentFightBackEffect.Find("SprAnimEffect").GetComponent<UISpriteAnimationInstant>().OnFinished = BackSprAnimEndAction;
		m_ParentFightFrontEffect.Find("SprAnimEffect").GetComponent<UISpriteAnimationInstant>().OnFinished = FrontSprAnimEndAction;
		// Clears the last shot's effect point so no stale position is reused before
		// SetShootBallMove runs again.
		m_ShootEffectPos = Vector3.zero;
	}
	#region [ Background ]

	// Back BackGround
	public void BGFadeOut()
	{
		m_BackBG.gameObject.SetActive(true);
		CFadeInOut fadeBG = m_BackBG.GetComponent<CFadeInOut>();
		fadeBG.PlayFadeOut();
	}

	// Front BackGround 
	public void BGFadeIn()
	{
		m_BackBG.gameObject.SetActive(true);
		CFadeInOut fadeBG = m_BackBG.GetComponent<CFadeInOut>();
		fadeBG.PlayFadeIn();
		// Clears any finish handler left on the fade-in tween so a later fade-in does not fire an
		// earlier caller's callback.
		fadeBG.FadeIn.onFinished = null;
	}

	// BackGround Hide
	public void BGHide()
	{
		m_BackBG.gameObject.SetActive(false);
	}

	// BackGround Show
	public void BGShow()
	{
		m_BackBG.gameObject.SetActive(true);
		// Forces full alpha, because an earlier fade may have left the sprite transparent.
		m_BackBG.GetComponent<UISprite>().alpha = 1.0f;
	}
	#endregion

	#region [ Attack ]
	/// <summary>
	/// Must be called before ShowNormalAttack, ShowSpecialCounterAttack or
	/// ShowSpecialAttackDefense, which all read these two fields.
	/// </summary>
	public void SetAttackAndTargetLeader(BattleCard AttackCard, BattleCard TargetLeaderCard)
	{
		m_AttackCard = AttackCard;
		m_TargetCard = TargetLeaderCard;
	}

	// Show Normal Attack
	public void ShowNormalAttack(Action ActionEndFight = null)
	{
		// The state must become SWF_FIGHT before the BattleSWFState_Fight component gets its cards
		// and end callback.
		SWFPanelManager.Instance.ChangeSWFState(eBATTLESWFSTATE.SWF_FIGHT);
		SWFPanelManager.Instance.GetComponent<BattleSWFState_Fight>().SetActionAndTargetLeader(m_AttackCard, m_TargetCard);
		SWFPanelManager.Instance.GetComponent<BattleSWFState_Fight>().SetActionEndFight(ActionEndFight);
		BattlePlayManager.Instance.AttackCard = m_AttackCard;
		BattlePlayManager.Instance.TargetCard = m_TargetCard;
	}	

	// Show Special Counter Attack
	public void ShowSpecialCounterAttack(bool bAttackCounter)
	{
		// Does nothing unless BattlePlayManager's CounterAttack flag is already set; the
		// assignment below sets it again.
		if (BattlePlayManager.Instance.CounterAttack)
		{
			CardPanelManager.Instance.SetStopAllCardATB();
			BattlePlayManager.Instance.SetRoundTick(false);
			// With bAttackCounter true the roles are swapped: the stored target strikes back as
			// the attacker and the stored attacker becomes the target.
			if (bAttackCounter)
			{
				BattlePlayManager.Instance.AttackCard = m_TargetCard;
				BattlePlayManager.Instance.TargetCard = m_AttackCard;
			}
			else
			{
				BattlePlayManager.Instance.AttackCard = m_AttackCard;
				BattlePlayManager.Instance.TargetCard = m_TargetCard;
			}
			BattlePlayManager.Instance.CounterAttack = true;

			// The counter-attack passive skill is checked on whichever card is the attacker after
			// the swap.
			if (BattleSkillManager.Instance.IsHavePassiveSkill(BattlePlayManager.Instance.AttackCard.m_CardInfo, eSKCONDITION.SK_Con_CounterAttack))
			{
				BattleSkillManager.Instance.CreateTimingPassiveSkill(BattlePlayManager.Instance.AttackCard.m_CardInfo, eSKCONDITION.SK_Con_CounterAttack);
			}

			// Each card gets its critical set against the other before damage is computed, so both
			// Set…Damage calls below see those results.
			BattlePlayManager.Instance.TargetCard.SetCritical(BattlePlayManager.Instance.AttackCard);
			BattlePlayManager.Instance.AttackCard.SetCritical(BattlePlayManager.Instance.TargetCard);

			BattlePlayManager.Instance.TargetCard.SetStealDamage(BattlePlayManager.Instance.AttackCard, BattlePlayManager.Instance.TargetCard, 1);

			BattlePlayManager.Instance.AttackCard.SetAttackDamage(BattlePlayManager.Instance.TargetCard, BattlePlayManager.Instance.AttackCard, 1);
			// A counter blow never kills the attacker. Example: HP 10 and Damage 12 gives (int)(10
			// - 0.5) = 9, leaving 1 HP, and m_bGreat is raised so the Great clip plays after the
			// background move.
			if (BattlePlayManager.Instance.AttackCard.m_CardInfo.HP - BattlePlayManager.Instance.AttackCard.Damage <= 0.0f)
			{
				BattlePlayManager.Instance.AttackCard.Damage = (int)(BattlePlayManager.Instance.AttackCard.m_CardInfo.HP - 0.5f);
				SWFPanelManager.Instance.m_bGreat = true;
			}
			// Each card's InflictDamage is reset and then set to the other card's Damage, so it
			// holds the damage that card deals in this exchange.
			BattlePlayManager.Instance.AttackCard.m_CardInfo.InflictDamage = 0;
			BattlePlayManager.Instance.AttackCard.m_CardInfo.InflictDamage += BattlePlayManager.Instance.TargetCard.Damage;

			BattlePlayManager.Instance.TargetCard.m_CardInfo.InflictDamage = 0;
			BattlePlayManager.Instance.TargetCard.m_CardInfo.InflictDamage += BattlePlayManager.Instance.AttackCard.Damage;

			// The clip plays only when this background tween ends, in
			// EndMoveCommandBGCounterAttack.
			BackBarPanelManager.Instance.MoveBGBySpecialAttackDefense(EndMoveCommandBGCounterAttack);

			BattlePlayManager.Instance.SetBallOwner(BattlePlayManager.Instance.AttackCard);
			BattlePlayManager.Instance.AttackCard.EnableBallOwnAnim(false);
		}
	}

	// Dodge Attack
	public void ShowSpecialAttackDefense(BattleCard HPLowTargetCard)
	{
		CardPanelManager.Instance.SetStopAllCardATB();
		BattlePlayManager.Instance.SetRoundTick(false);
		BattlePlayManager.Instance.AttackCard = m_AttackCard;
		BattlePlayManager.Instance.TargetCard = HPLowTargetCard;
		BackBarPanelManager.Instance.MoveBGBySpecialAttackDefense(EndMoveCommandBGAttackDefense);
	}

	/// <summary>
	/// Runs only when CounterByAttackSteal is set; it picks a defender from the target list to
	/// counter against the stored attacker.
	/// </summary>
	public void ShowSpeicalCounterByAttackSteal()
	{
		if (BattlePlayManager.Instance.CounterByAttackSteal)
		{
			// 피 흡수로 인해 카운터 어택이 발동 되었을 때 수비하는 카드를 찾음
			CardPanelManager.Instance.SetStopAllCardATB();
			BattlePlayManager.Instance.SetRoundTick(false);
			BattleCard HigesttDFCard = null;
			// Each matching card overwrites m_TargetCard, so the last non-GK card in list order
			// whose HP minus Damage is zero or more is the one kept.
			for (int i = 0; i < CardPanelManager.Instance.m_TargetObjectList.Count; i++)
			{
				BattleCard TargetCard = CardPanelManager.Instance.m_TargetObjectList[i].GetComponent<BattleCard>();
				if (TargetCard.IsGK() == false && TargetCard.m_CardInfo.HP - TargetCard.Damage >= 0)
				{
					m_TargetCard = TargetCard;
					HigesttDFCard = TargetCard;
				}
			}

			// If no non-GK card qualified, a second pass lets any card qualify, GK included; if
			// still none, m_TargetCard keeps its previous value.
			if (HigesttDFCard == null)
			{
				for (int i = 0; i < CardPanelManager.Instance.m_TargetObjectList.Count; i++)
				{
					BattleCard TargetCard = CardPanelManager.Instance.m_TargetObjectList[i].GetComponent<BattleCard>();
					if (TargetCard.m_CardInfo.HP - TargetCard.Damage >= 0)
					{
						m_TargetCard = TargetCard;
					}
				}
			}

			BattlePlayManager.Instance.AttackCard = m_TargetCard;
			BattlePlayManager.Instance.TargetCard = m_AttackCard;
			// The current ball owner's user is saved before ownership moves to the countering card
			// two lines below.
			BattlePlayManager.Instance.PrevBallOwnUser = BattlePlayManager.Instance.BallOwnCard.m_Owner;
			BackBarPanelManager.Instance.MoveBGBySpecialAttackDefense(EndMoveCommandBGCounterAttack);
			BattlePlayManager.Instance.SetBallOwner(BattlePlayManager.Instance.AttackCard);
		}
	}

	// 커멘드 배경 이동 후 종료 함수
	private void EndMoveCommandBGCounterAttack(UITweener tween)
	{
		// Plays the counter clip with EndAttackMovieClip as its end handler, so the next scene
		// state is chosen only when the clip ends.
		SWFPanelManager.Instance.PlayCounterAttack(BattlePlayManager.Instance.AttackCard, BattlePlayManager.Instance.TargetCard, EndAttackMovieClip);

		if (SWFPanelManager.Instance.m_bGreat)
		{
			SWFPanelManager.Instance.PlayMCGreat(EndGreat);
		}

		BackBarPanelManager.Instance.HideCommandCardTexture();
		CardPanelManager.Instance.SetOriginDepthZ();
		BattlePlayManager.Instance.BallOwnCard.EnableBallOwnAnim(false);
	}

	/// <summary>
	/// Same follow-up as the counter handler, but plays the attack-defense clip instead of the
	/// counter clip.
	/// </summary>
	private void EndMoveCommandBGAttackDefense(UITweener tween)
	{
		SWFPanelManager.Instance.PlayAttackDefense(BattlePlayManager.Instance.AttackCard, BattlePlayManager.Instance.TargetCard, EndAttackMovieClip);

		if (SWFPanelManager.Instance.m_bGreat)
		{
			SWFPanelManager.Instance.PlayMCGreat(EndGreat);
		}

		BackBarPanelManager.Instance.HideCommandCardTexture();
		CardPanelManager.Instance.SetOriginDepthZ();
		BattlePlayManager.Instance.BallOwnCard.EnableBallOwnAnim(false);
	}

	// Action End
	private void EndAttackMovieClip(CEvent e)
	{
		// Central branch after any special clip: a goal check on the target comes first, then a
		// line-move check, and otherwise the cards go back and the camera zooms out.
		BackBarPanelManager.Instance.InitPosCommandBG();

		// 특수능력이 발동 되었을 경우 카드 강조 효과 업데이트
		CardPanelManager.Instance.UpdateTargetBySpecialAttack(BattlePlayManager.Instance.TargetCard.gameObject, BattlePlayManager.Instance.AttackCard.gameObject);

		if (BattlePlayManager.Instance.CounterByAttackSteal)
		{
			CardPanelManager.Instance.m_BattleActionCard.BackToOrigin();
		}

		if (BattlePlayManager.Instance.CounterAttack)
		{
			SWFPanelManager.Instance.StopCounterAttack();
		}
		if (BattlePlayManager.Instance.CounterByAttackSteal)
		{
			SWFPanelManager.Instance.StopCounterAttack();
		}

		// The attack-defense clip is stopped only when one of the success flags is set.
		if (BattlePlayManager.Instance.AttackSuccess || BattlePlayManager.Instance.DefenseSuccess)
		{
			SWFPanelManager.Instance.StopAttackDefense();
		}

		// Ball Assign
		if (BattlePlayManager.Instance.IsGoal(BattlePlayManager.Instance.TargetCard))
		{
			// A success flag during a goal check means a scored goal: the attacker's user wins the
			// line and a reward is shown from that user's score.
			if (BattlePlayManager.Instance.AttackSuccess || BattlePlayManager.Instance.DefenseSuccess)
			{
				BattlePlayManager.Instance.SetLineWinner(BattlePlayManager.Instance.AttackCard.m_Owner, BattlePlayManager.Instance.GetEnemyUser(BattlePlayManager.Instance.AttackCard.m_Owner));
				BattlePlayManager.Instance.SetGoalInUserGoalKeepUser(BattlePlayManager.Instance.AttackCard.m_CardInfo);
				CBattleGameContent GameContent = BattlePlayManager.Instance.GetGameContent(BattlePlayManager.Instance.AttackCard.m_Owner);
				byte byRewardItemType = Singleton<BattleInfo>.Instance.GetRewardType(GameContent.Score);
				int ID = Singleton<BattleInfo>.Instance.GetRewardID(GameContent.Score);
				int iCost = 0;
				// Reward type 0 reads the character's Ch_Value and type 1 the item's It_Value; any
				// other type leaves the cost at 0.
				if (byRewardItemType == 0)
				{
					Character charInfo = SingletonBehaviour<DBManager>.Instance.GetCharacter(Singleton<BattleInfo>.Instance.GetRewardID(GameContent.Score));
					iCost = charInfo.Ch_Value;
				}
				else if (byRewardItemType == 1)
				{
					Item itemInfo = SingletonBehaviour<DBManager>.Instance.GetItem(Singleton<BattleInfo>.Instance.GetRewardID(GameContent.Score));
					iCost = itemInfo.It_Value;
				}
				SWFPanelManager.Instance.ChangeSWFState(eBATTLESWFSTATE.SWF_GOAL);
				SWFPanelManager.Instance.GetComponent<BattleSWFState_Goal>().SetGoal(iCost, byRewardItemType, ID);
				BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_GOAL);
			}
			else
			{
				// Without a success flag the goal check only leads to the shoot state, with the
				// attacker's user as line winner.
				BattlePlayManager.Instance.SetLineWinner(BattlePlayManager.Instance.AttackCard.m_Owner, BattlePlayManager.Instance.TargetCard.m_Owner);
				BattlePlayManager.Instance.SetGoalInUserGoalKeepUser(BattlePlayManager.Instance.AttackCard.m_CardInfo);
				BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_SHOOT);
			}
		}
		else if (BattlePlayManager.Instance.IsLineMove(BattlePlayManager.Instance.TargetCard))
		{
			// After a counter attack the target is pushed back only when the two cards'
			// eSkillEffPos values differ.
			if(BattlePlayManager.Instance.CounterAttack && BattlePlayManager.Instance.TargetCard.m_CardInfo.eSkillEffPos != BattlePlayManager.Instance.AttackCard.m_CardInfo.eSkillEffPos)
			{
				BattlePlayManager.Instance.TargetCard.BackToOriginLinePush();
			}
			
			BattlePlayManager.Instance.CounterByStealForLineMove = false;
			BattlePlayManager.Instance.SetLineWinner(BattlePlayManager.Instance.AttackCard.m_Owner, BattlePlayManager.Instance.TargetCard.m_Owner);
			CardPanelManager.Instance.SetLinePushCard(BattlePlayManager.Instance.AttackCard);
			BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_LINEMOVE);
		}
		else
		{
			BattleCard ActionCard = CardPanelManager.Instance.m_BattleActionCard;
			// A line-push action card that is not in a counter attack passes the ball first; the
			// return skips the zoom-out here, which EndActionLinePushCardPass does once the ball
			// arrives.
			if(ActionCard.gameObject.GetComponent<BattleLinePushComponent>() != null && BattlePlayManager.Instance.CounterAttack ==false)
			{ 
				BattleCard PassCard = CardPanelManager.Instance.GetBallPassLinePushCardAfterActionCard(ActionCard);
			
				//패스 목표 지점까지 밀어
				BattlePlayManager.Instance.PassReceiveCard = PassCard;
				CardPanelManager.Instance.SetBallMove(ActionCard, PassCard, ActionCard.EndBallMoveCardToCardByPass, EndActionLinePushCardPass);
				return;
			}

			// Show Zoom Out Blur, 타겟카드 돌아가고 카메라 페이드 아웃 되기 전에 ATB 재시작
			CardPanelManager.Instance.m_BattleActionCard.BackToOrigin();
			CardPanelManager.Instance.TargetListBackToOrigin();
			CardPanelManager.Instance.MoveOutCardsBackToOrigin();
			// ATB is restarted as the zoom-out's callback, after the cards have been sent back.
			BattleSceneManager.Instance.NormalZoomOut(BattleSceneManager.Instance.ReStartATB);
		}
	}

	//라인 밀기 카드가 패스 카드 존재 밀고 밀려난경우 발생
	void EndActionLinePushCardPass()
	{
		CardPanelManager.Instance.m_BattleActionCard.BackToOrigin();
		CardPanelManager.Instance.TargetListBackToOrigin();
		CardPanelManager.Instance.MoveOutCardsBackToOrigin();
		BattlePlayManager.Instance.SetBallOwner(BattlePlayManager.Instance.PassReceiveCard);
		BattlePlayManager.Instance.PassReceiveCard = null;
		
		// Show Zoom Out Blur, 타겟카드 돌아가고 카메라 페이드 아웃 되기 전에 ATB 재시작
		BattleSceneManager.Instance.NormalZoomOut(BattleSceneManager.Instance.ReStartATB);
	}

	private void EndGreat(CEvent e)
	{
		SWFPanelManager.Instance.StopMCGreat();
	}
	#endregion

	#region [ Zoom Effect ]
	// Get Attack Effect Name
	private string GetAttackEffectName(eChElement element)
	{
		switch (element)
		{
			case eChElement.fire:
				return "EF_atk_wave_red";
			case eChElement.electric:
				return "EF_atk_wave_blue";
			case eChElement.wind:
				return "EF_atk_wave_green";
			case eChElement.light:
				return "EF_atk_wave_yellow";
			case eChElement.darkness:
				return "EF_atk_wave_violet";
		}
		return string.Empty;
	}

	// Enable Zoom Effect
	public void EnableZoomEffect(bool bEnable)
	{
		m_ZoomEffect.gameObject.SetActive(bEnable);
	}
	#endregion

	#region [ Fight Background Effect ]
	// Back SprAnim End
	private void BackSprAnimEndAction()
	{
		m_ParentFightBackEffect.gameObject.SetActive(false);
	}

	// Front SprAnim End
	private void FrontSprAnimEndAction()
	{
		m_ParentFightFrontEffect.gameObject.SetActive(false);
	}
	#endregion

	#region [ Fight Effect ]
	// Show Fight Back Effect
	public void ShowFightEffect()
	{
		m_ParentFightBackEffect.gameObject.SetActive(true);
		m_ParentFightBackEffect.Find("SprAnimEffect").GetComponent<UISpriteAnimationInstant>().Reset();
		m_ParentFightFrontEffect.gameObject.SetActive(true);
		m_ParentFightFrontEffect.Find("SprAnimEffect").GetComponent<UISpriteAnimationInstant>().Reset();
	}
	#endregion

	#region [ Shoot ]

	/// <summary>
	/// Places the ball beside the shooting card with full alpha. Example: a user card at Y 50 gives
	/// local position (70, -50, 0); an opponent card at Y 50 gives (60, -30, 0).
	/// </summary>
	public void ShowPrepareShootBall(BattleCard ShootCard)
	{
		m_ParentShootBall.gameObject.SetActive(true);
		// Alpha is restored here because HideShootBall on a goal fades the ball out without
		// deactivating it.
		m_ParentShootBall.Find("SprBall").GetComponent<UISprite>().alpha = 1;
		int i = (ShootCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer) ? 0 : 1;
		m_ParentShootBall.transform.localPosition = Vector3.up * ShootCard.transform.localPosition.y + Vector3.right * ar_ShootStartPos[i, 0] + Vector3.up * ar_ShootStartPos[i, 1];
	}

	public void SetShootBallMove(BattleCard ShootCard, Vector3 ShootBeforePos, UITweener.OnFinished EndBallMove)
	{
		m_ParentShootBall.gameObject.SetActive(true);
		m_ParentShootBall.Find("SprBall").GetComponent<UISprite>().alpha = 1;
		int i = (ShootCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer) ? 0 : 1;
		// Same start point as ShowPrepareShootBall but built from ShootBeforePos, the card's Y
		// before the shot; Z is 0 because only up and right vectors are summed.
		m_ParentShootBall.transform.localPosition = Vector3.up * ShootBeforePos.y + Vector3.right * ar_ShootStartPos[i, 0] + Vector3.up * ar_ShootStartPos[i, 1];

		User EnemyUserInfo = BattlePlayManager.Instance.GetEnemyUser(ShootCard.m_Owner);
		float fTargetPosY = CardPanelManager.Instance.GetTargetPosY(EnemyUserInfo);
		// The ball ends at X 0 on the enemy user's target Y and keeps the start Z.
		Vector3 EndPos = new Vector3(0.0f, fTargetPosY, m_ParentShootBall.transform.localPosition.z);
		TweenPosition Tween = m_ParentShootBall.GetComponent<TweenPosition>();
		Tween.from = m_ParentShootBall.transform.localPosition;
		Tween.to = EndPos;
		Tween.Play(true);
		Tween.Reset();
		// The caller's callback is set after Play; it fires only when the move finishes.
		Tween.onFinished = EndBallMove;

		float fBeforeBallScale = (ShootCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer) ? ar_BallScale[0] : ar_BallScale[1];
		float fAfterBallScale = (ShootCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer) ? ar_BallScale[1] : ar_BallScale[0];
		TweenScale TweenBallScale = m_ParentShootBall.GetComponent<TweenScale>();
		TweenBallScale.from = new Vector3(fBeforeBallScale, fBeforeBallScale, 1.0f);
		TweenBallScale.to = new Vector3(fAfterBallScale, fAfterBallScale, 1.0f);
		TweenBallScale.Play(true);
		TweenBallScale.Reset();

		// Success and fail effects appear 20 units above where the ball lands.
		m_ShootEffectPos = EndPos + Vector3.up * 20f;
	}

	// 슛 성공
	public void ShowShootSuccess(Action EndSprAnim)
	{
		// Success and fail are mutually exclusive: showing one hides the other.
		m_ParentShootSuccess.gameObject.SetActive(true);
		m_ParentShootFail.gameObject.SetActive(false);

		m_ParentShootSuccess.transform.localPosition = m_ShootEffectPos;

		// Success Effect
		m_ParentShootSuccessEffect.transform.localPosition = m_ShootEffectPos;

		m_ParentShootSuccess.Find("SprAnimEffect").GetComponent<UISpriteAnimationInstant>().Reset();
		// Reset restarts the sprite animation and the caller's Action runs when it finishes.
		m_ParentShootSuccess.Find("SprAnimEffect").GetComponent<UISpriteAnimationInstant>().OnFinished = EndSprAnim;
	}

	// 슛 실패
	public void ShowShootFail(Action EndSprAnim)
	{
		m_ParentShootFail.gameObject.SetActive(true);
		m_ParentShootSuccess.gameObject.SetActive(false);

		m_ParentShootFail.transform.localPosition = m_ShootEffectPos;

		m_ParentShootFail.Find("SprAnimEffect").GetComponent<UISpriteAnimationInstant>().Reset();
		m_ParentShootFail.Find("SprAnimEffect").GetComponent<UISpriteAnimationInstant>().OnFinished = EndSprAnim;
	}

	// 슛 성공 이펙트
	public void ShowSootSuccessEffect()
	{
		m_ParentShootSuccessEffect.gameObject.SetActive(true);
		TweenScale Tween = m_ParentShootSuccessEffect.GetComponent<TweenScale>();
		Tween.Play(true);
		Tween.Reset();
		// The effect hides itself through EndShootSuccessEffect when its scale tween ends.
		Tween.onFinished = EndShootSuccessEffect;
	}

	// 슛 종료
	private void EndShootSuccessEffect(UITweener tween)
	{
		tween.gameObject.SetActive(false);
	}

	// 슛 골 공 숨기기
	public void HideShootBall(bool bGoal)
	{
		// On a goal the ball fades out through its alpha tween and stays active; on a miss it is
		// hidden at once.
		if (bGoal)
		{
			TweenAlpha tween = m_ParentShootBall.GetComponent<TweenAlpha>();
			tween.Play(true);
			tween.Reset();
		}
		else
		{
			m_ParentShootBall.gameObject.SetActive(false);
		}
	}
	#endregion

	#region [ Minimap ]

	// Hide Minimap
	public void HideMinimap()
	{
		m_ParentMinimap.gameObject.SetActive(false);
	}

	// Show Minimap
	public void ShowMiniMap(bool bShow, eBATTLEPLAY_POSITION eUserCurPosition, eBATTLEPLAY_POSITION eUserPrevPosition)
	{
		// Both positions are stored even when hiding, but only the show path uses them, after its
		// slide-in tween.
		m_UserMovePosition = eUserCurPosition;
		m_UserPrevPosition = eUserPrevPosition;
		if (bShow)
		{
			m_ParentMinimap.gameObject.SetActive(true);
			
			TweenPosition TweenPos = m_ParentMinimap.GetComponent<TweenPosition>();
			TweenPos.Play(true);
			// The frame move waits for the panel slide-in to finish, through EndShowMove.
			TweenPos.onFinished = EndShowMove;

			Transform ClipMap = m_ParentMinimap.Find("ClipMap");
			ClipMap.Find("FrameUser").gameObject.SetActive(false);
			ClipMap.Find("FrameRival").gameObject.SetActive(false);
		}
		else
		{
			TweenPosition TweenPos = m_ParentMinimap.GetComponent<TweenPosition>();
			// Plays the same position tween in reverse, and EndUnShowMove deactivates the minimap
			// when it ends.
			TweenPos.Play(false);
			TweenPos.onFinished = EndUnShowMove;
		}
	}

	private void EndShowMove(UITweener tween)
	{
		MinimapPositionMove();
	}

	private void EndUnShowMove(UITweener tween)
	{
		m_ParentMinimap.gameObject.SetActive(false);
	}

	private void MinimapPositionMove()
	{

		Transform ClipMap = m_ParentMinimap.Find("ClipMap");

		int iPrevPosition = (int)m_UserPrevPosition;
		int iCurPosition = (int)m_UserMovePosition;

		// 게임 배틀 정보 설정
		Vector4 ClipInfo = ClipMap.GetComponent<UIPanel>().clipRange;
		// Only the clip range's Y changes, to the current row, so the visible window scrolls to
		// that row.
		Vector4 TargetClipInfo = new Vector4(ClipInfo.x, ar_MinimapPosY[iCurPosition], ClipInfo.z, ClipInfo.w);
		ClipMap.GetComponent<CPanelClippingMove>().enabled = true;
		ClipMap.GetComponent<CPanelClippingMove>().SetPosition(TargetClipInfo);

		ClipMap.Find("FrameUser").gameObject.SetActive(false);
		ClipMap.Find("FrameRival").gameObject.SetActive(false);
		
		Transform Frame;
		// The user frame is shown when the user player won the line and the rival frame otherwise;
		// both are hidden first so only one is ever visible.
		if (Singleton<BattleInfo>.Instance.UserPlayer == BattlePlayManager.Instance.LineWinner)
		{
			Frame = ClipMap.Find("FrameUser");
		}
		else
		{
			Frame = ClipMap.Find("FrameRival");
		}
		Frame.gameObject.SetActive(true);

		Vector3 EndPosition = new Vector3(m_fMinimapPosX, ar_MinimapPosY[iCurPosition], 0f);
		// Moves the frame over 0.5 seconds from the previous row to the current one. Example:
		// previous 0 and current 1 moves it from (485, -70) to (485, -150).
		TweenPosition MoveFrameTween = TweenPosition.Begin(Frame.gameObject, 0.5f, EndPosition);
		MoveFrameTween.from = new Vector3(m_fMinimapPosX, ar_MinimapPosY[iPrevPosition], 0f);

	}
	#endregion

	public void ShowTimeOver()
	{
		m_ParentTimeOver.gameObject.SetActive(true);
	}

}
