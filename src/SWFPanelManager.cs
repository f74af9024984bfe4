/*
 * Single scene component that plays the battle cut-in movie clips and their text and effect
 * tweens, reached through the static Instance set in Awake. Awake builds the static state machine
 * and fills m_dicFSM before ChangeSWFState looks up state names in it. Most Play methods follow
 * one pattern: activate a clip, rewind it to frame 0 and play, then register the caller's callback
 * as a frame script on its last frame. The matching Stop methods rewind the clip and deactivate
 * it. PlayAttackDefense and PlayCounterAttack record an outcome in m_eAttackStatus, and
 * ShowAttackStatus later turns it into a sprite name.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// isMyCard == true : 유저 입장 / false : 상대방 입장
/// </summary>
public class SWFPanelManager : MonoBehaviour
{
	private Transform					m_transform;

	/// <summary>
	/// Only the five keys added in SetStateMachine exist, so ChangeSWFState with any other enum
	/// value throws KeyNotFoundException.
	/// </summary>
	public Dictionary<eBATTLESWFSTATE, string> m_dicFSM;
	
	/// <summary>
	/// Static, so it is shared by every instance: the latest Awake replaces it and OnDestroy sets
	/// it to null.
	/// </summary>
	public static CStateMachine<BattleSWFState>		m_BattleSWFStateMachine;
	public eBATTLESWFSTATE							m_CurrentBattleSWFState;

	public CCameraShake							m_CameraShake;

	public MovieClipBehaviour			m_MC_Battle_LineMove_L_R;		//전투 선으로 이동(우 ->좌)
	public MovieClipBehaviour			m_MC_Battle_LineMove_R_L;		//전투 선으로 이동(좌 ->우)

	public MovieClipBehaviour			m_MC_Battle_Counter_L_L;		//난이도 패널티
	public MovieClipBehaviour			m_MC_Battle_Counter_R_R;		//난이도 보너스

	private MovieClipBehaviour			m_MC_CounterTextInfo;

	public MovieClipBehaviour			m_MC_BattleRankUp;
	public UILabel						m_LabelRank;

	public GameObject					m_BlockRankUp;					// 계급업 연출중 잠시 막기

	public CBattleMCGoal_Goal			m_MC_Goal_Goal;

	public MovieClipBehaviour			m_MC_KickOffWin;				// 킥오프 연출(승)
	public MovieClipBehaviour			m_MC_KickOffLose;				// 킥오프 연출(패)

	/// <summary>
	/// Remembers which kick-off clip PlayKickOff chose, so StopKickOff stops that same clip; it is
	/// null until PlayKickOff has run once.
	/// </summary>
	private MovieClipBehaviour			m_MC_PlayKickOff;

	public TweenScale					m_GreatTwScaleText;
	public GameObject					m_GreatSprText;
	public TweenScale					m_TwScaleText;
	public UILocalizeSprite				m_SprText;
	public TweenScale					m_TwScaleEffect1;
	public UISprite						m_SprEffect1;
	public TweenScale					m_TwScaleEffect2;
	public UISprite						m_SprEffect2;

	public MovieClipBehaviour			m_MC_Great;

	public MovieClipBehaviour			m_MC_LongPassUser;
	public MovieClipBehaviour			m_MC_LongPassRival;

	public CBattleMCAllStarWarning		m_MC_AllStarWarning;			// 강적 출현 경고 연출

	public float						m_PanelDepthZ;

	public bool m_bGreat;
	/// <summary>
	/// Written by PlayAttackDefense and PlayCounterAttack from the user's point of view, and read
	/// only when ShowAttackStatus picks its sprite.
	/// </summary>
	public eATTACKSTATUS m_eAttackStatus;

	public Transform					m_ParentBubbleUser;
	public Transform					m_ParentBubbleRival;

	private static SWFPanelManager s_Instance = null;
	public static SWFPanelManager Instance
	{
		get	{
			return s_Instance;
		}
	}
	
	void Awake()
	{
		// Instance returns null before Awake runs and after OnDestroy.
		s_Instance = this;
		m_transform = transform;
		
		// 스테이지 매니져 생성
		m_BattleSWFStateMachine = new CStateMachine<BattleSWFState>( gameObject );
		
		// 스테이지 매니져에 스테이지들을 추가해준다.
		SetStateMachine();
		
		// Must come after SetStateMachine, because the dictionary lookup in ChangeSWFState needs
		// the entries to exist.
		ChangeSWFState(eBATTLESWFSTATE.SWF_NORMAL);

		// For example, a panel at local z = 2 gives a depth of 50.
		m_PanelDepthZ = m_transform.localPosition.z + 48f;	// Panel 은 depth 가 다섯 개, 그 중 가장 뒷면임
	}

	void OnDestroy()
	{
		s_Instance = null;
		m_BattleSWFStateMachine = null;
	}
	
	/// <summary>
	/// 상태 추가
	/// </summary>
	private void SetStateMachine()
	{
		m_dicFSM = new Dictionary<eBATTLESWFSTATE, string>();
		
		m_dicFSM.Add( eBATTLESWFSTATE.SWF_NORMAL,					"BattleSWFState_Normal" );				//평상시
		m_dicFSM.Add( eBATTLESWFSTATE.SWF_SHOOT,					"BattleSWFState_Shoot" );				//슛
		m_dicFSM.Add( eBATTLESWFSTATE.SWF_GOAL,						"BattleSWFState_Goal" );				//골 연출
		m_dicFSM.Add( eBATTLESWFSTATE.SWF_FIGHT,					"BattleSWFState_Fight" );				//Fight!
		m_dicFSM.Add( eBATTLESWFSTATE.SWF_LONGPASS,					"BattleSWFState_LongPass" );
	}
	
	/// <summary>
	/// SWFState 를 변경해준다.
	/// </summary>
	public void ChangeSWFState( eBATTLESWFSTATE State )
	{
		// The enum is recorded only after the lookup and ChangeState succeed, so a missing key
		// leaves m_CurrentBattleSWFState unchanged.
		m_BattleSWFStateMachine.ChangeState( m_dicFSM[State]);
		m_CurrentBattleSWFState = State;
	}

	public BattleSWFState GetCurState()
	{
		return m_BattleSWFStateMachine.CurrentState;
	}

	/// <summary>
	/// 패널에서 MC를 보여준다.
	/// MC이기때문에 쉐이크는 MC의 MovieClipPlayer에서 제어가 안된다.
	/// 그래서 Awake에서 한번만 처리하고, 이후에 Shake()를 호출시키면 문제없다.
	/// </summary>
	public void EnableCameraShake()
	{
		m_CameraShake.enabled = true;
		m_CameraShake.Shake(false);
	}

	public void PlayMCAllStarWarning( RMatch matchInfo, bool isHero, System.Action onEndFunc = null )
	{
		// The bool returned by Play is dropped; a null matchInfo makes the clip call onEndFunc at
		// once without showing anything.
		m_MC_AllStarWarning.Play( matchInfo, isHero, onEndFunc );
	}

	/// <summary>
	/// Works as a frame callback: it treats the event target as the clip and the clip's parent as a
	/// Stage, hides the GameObject that hosts that stage, and rewinds the clip.
	/// </summary>
	public void EndGageEffect( pumpkin.events.CEvent e, MovieClipBehaviour MCBehaviour)
	{
		pumpkin.display.MovieClip	movieClip = (pumpkin.display.MovieClip)(object)e.target;
		pumpkin.display.Stage		stage = (pumpkin.display.Stage)(object)movieClip.parent;
		Component					host = stage.host;

		host.transform.gameObject.SetActive(false);

		movieClip.gotoAndStop(0);
	}

	///_____________________________________________________________________________________
	///SWF_GOAL 메소드
	///_____________________________________________________________________________________

	public void PlaySWFGoal( int rarity, byte GoalRewardType, int GoalRewardId, pumpkin.swf.MovieClipPlayer.FrameCallback EndFunc )
	{
		m_MC_Goal_Goal.gameObject.SetActive(true);

		Card GoalInCard = BattlePlayManager.Instance.GoalInCard;
		// The goalkeeper shown is the first card at the GK position of the conceding user's
		// formation.
		Card GoalKeepCard = BattlePlayManager.Instance.GoalKeepUser.GetFormationCard( eBATTLEPLAY_POSITION.POS_GK, 0 );
		
		m_MC_Goal_Goal.GetComponent<CBattleMCGoal_Goal>().SetMCGoal( GoalInCard, GoalKeepCard, rarity, GoalRewardType, GoalRewardId, EndFunc );

		// The clip is started only after SetMCGoal has been given the cards and reward, so it
		// plays with that data already in place.
		m_MC_Goal_Goal.GetComponent<CBattleMCGoal_Goal>().GetComponent<MovieClipBehaviour>().movieClip.gotoAndPlay(0);
	}

	public void StopSWFGoal()
	{
		m_MC_Goal_Goal.GetComponent<CBattleMCGoal_Goal>().StopGoal();
		m_MC_Goal_Goal.gameObject.SetActive(false);
	}

	///_____________________________________________________________________________________
	///SWF_RANKUP 메소드
	///_____________________________________________________________________________________

	public void PlayMCRankUp( pumpkin.swf.MovieClipPlayer.FrameCallback EndMCRankUp )
	{
		// Touch blocking and the back-button Waiting flag are both turned on here and both turned
		// off again in StopRankUp.
		m_BlockRankUp.SetActive(true);			// 터치 블록 활성화

		m_MC_BattleRankUp.gameObject.SetActive(true);
		m_MC_BattleRankUp.movieClip.gotoAndPlay(0);

		m_MC_BattleRankUp.movieClip.addFrameScript( m_MC_BattleRankUp.movieClip.totalFrames, EndMCRankUp );

		CSoundManager.Instance.PlaySound( "snd_upgrade_rankup" );

		AppBackButtonManager.Instance.Waiting = true;
	}

	public void StopRankUp()
	{
		m_BlockRankUp.SetActive(false);

		m_MC_BattleRankUp.movieClip.gotoAndStop(0);
		m_MC_BattleRankUp.gameObject.SetActive(false);

		// StopRankUp also hides the rank label, which PlayMCRankUp itself never shows.
		m_LabelRank.gameObject.SetActive(false);

		AppBackButtonManager.Instance.Waiting = false;
	}


	///_____________________________________________________________________________________
	///SWF_SHOOT, SWF_FIGHT 메소드
	///_____________________________________________________________________________________

	public void PlayAttackDefense( BattleCard AttackCard, BattleCard TargetCard, pumpkin.swf.MovieClipPlayer.FrameCallback EndFunc )
	{
		// The side is chosen by the attacker's owner. When the user attacks, the L_R clip plays
		// and a success gives ATTACK and a failure STEAL. When the rival attacks, the R_L clip
		// plays and a success gives ATTACKED and a failure STOLEN.
		if( AttackCard.m_Owner == BattleInfo.Instance.UserPlayer )
		{
			m_MC_Battle_LineMove_L_R.gameObject.SetActive(true);
			m_MC_Battle_LineMove_L_R.movieClip.gotoAndPlay(0);

			m_MC_Battle_LineMove_L_R.GetComponent<CBattleMCAttackDefense>().SetImage( AttackCard, TargetCard );

			m_MC_Battle_LineMove_L_R.movieClip.addFrameScript( m_MC_Battle_LineMove_L_R.movieClip.totalFrames, EndFunc );

			if( BattlePlayManager.Instance.AttackSuccess )
			{
				m_eAttackStatus =  eATTACKSTATUS.ATTACK;
			}
			else
			{
				m_eAttackStatus =  eATTACKSTATUS.STEAL;
			}
		}
		else
		{
			m_MC_Battle_LineMove_R_L.gameObject.SetActive(true);
			m_MC_Battle_LineMove_R_L.movieClip.gotoAndPlay(0);
			
			m_MC_Battle_LineMove_R_L.GetComponent<CBattleMCAttackDefense>().SetImage( AttackCard, TargetCard );
			
			m_MC_Battle_LineMove_R_L.movieClip.addFrameScript( m_MC_Battle_LineMove_R_L.movieClip.totalFrames, EndFunc );

			if( BattlePlayManager.Instance.AttackSuccess )
			{
				m_eAttackStatus = eATTACKSTATUS.ATTACKED;
			}
			else
			{
				m_eAttackStatus =  eATTACKSTATUS.STOLEN;
			}
		}
		
	}
	
	public void StopAttackDefense()
	{
		// Both directions are reset because this method does not know which one played; the status
		// text and effects are hidden as well.
		m_MC_Battle_LineMove_L_R.movieClip.gotoAndStop(0);
		m_MC_Battle_LineMove_L_R.gameObject.SetActive(false);
		m_MC_Battle_LineMove_L_R.GetComponent<CBattleMCAttackDefense>().EndMovieClip();

		m_MC_Battle_LineMove_R_L.movieClip.gotoAndStop(0);
		m_MC_Battle_LineMove_R_L.gameObject.SetActive(false);
		m_MC_Battle_LineMove_R_L.GetComponent<CBattleMCAttackDefense>().EndMovieClip();

		HideAttackStatus();
		HideAttackStatusEffect();
	}
	
	public void PlayCounterAttack( BattleCard AttackCard, BattleCard TargetCard, pumpkin.swf.MovieClipPlayer.FrameCallback EndFunc )
	{
		// With a null target no clip plays and EndFunc is never registered, so that callback never
		// fires.
		if( TargetCard == null )
		{
			return;
		}

		// Unlike PlayAttackDefense, the side here is chosen by the target's owner. A user target
		// plays L_L and a rival target plays R_R.
		if( TargetCard.m_Owner == BattleInfo.Instance.UserPlayer )
		{
			m_MC_Battle_Counter_L_L.gameObject.SetActive(true);
			
			m_MC_Battle_Counter_L_L.movieClip.gotoAndPlay(0);
			
			m_MC_Battle_Counter_L_L.GetComponent<CBattleMCCounterAttack>().SetImage( AttackCard, TargetCard );

			m_MC_Battle_Counter_L_L.movieClip.addFrameScript( m_MC_Battle_Counter_L_L.movieClip.totalFrames, EndFunc );

			// Example: a counter that came from a steal, with the user as target and previous ball
			// owner, gives STOLEN. The same counter with the rival as previous owner gives
			// ATTACKED. A counter that did not come from a steal gives COUNTERLOSE.
			if( BattlePlayManager.Instance.CounterByAttackSteal )
			{
				if( BattlePlayManager.Instance.PrevBallOwnUser == BattleInfo.Instance.UserPlayer )
				{
					m_eAttackStatus = eATTACKSTATUS.STOLEN;
				}
				else
				{
					m_eAttackStatus =  eATTACKSTATUS.ATTACKED;
				}
			}
			else
			{
				m_eAttackStatus =  eATTACKSTATUS.COUNTERLOSE;
			}
		}
		else
		{
			m_MC_Battle_Counter_R_R.gameObject.SetActive(true);
			
			m_MC_Battle_Counter_R_R.movieClip.gotoAndPlay(0);
			
			m_MC_Battle_Counter_R_R.GetComponent<CBattleMCCounterAttack>().SetImage( AttackCard, TargetCard );

			m_MC_Battle_Counter_R_R.movieClip.addFrameScript( m_MC_Battle_Counter_R_R.movieClip.totalFrames, EndFunc );

			// For a rival target the results are mirrored: ATTACK if the user last held the ball,
			// STEAL otherwise, and COUNTERWIN when the counter did not come from a steal.
			if( BattlePlayManager.Instance.CounterByAttackSteal )
			{
				if( BattlePlayManager.Instance.PrevBallOwnUser == BattleInfo.Instance.UserPlayer )
				{
					m_eAttackStatus = eATTACKSTATUS.ATTACK;
				}
				else
				{
					m_eAttackStatus =  eATTACKSTATUS.STEAL;
				}
			}
			else
			{
				m_eAttackStatus =  eATTACKSTATUS.COUNTERWIN;
			}
		}
	}
	
	public void StopCounterAttack()
	{
		m_MC_Battle_Counter_L_L.movieClip.gotoAndStop(0);
		
		m_MC_Battle_Counter_L_L.gameObject.SetActive(false);
		m_MC_Battle_Counter_L_L.GetComponent<CBattleMCCounterAttack>().EndMovieClip();
		
		m_MC_Battle_Counter_R_R.movieClip.gotoAndStop(0);
		
		m_MC_Battle_Counter_R_R.gameObject.SetActive(false);
		m_MC_Battle_Counter_R_R.GetComponent<CBattleMCCounterAttack>().EndMovieClip();

		HideAttackStatus();
		HideAttackStatusEffect();
	}

	public void ShowGreatTxt( pumpkin.events.CEvent e )
	{
		m_GreatSprText.SetActive(true);
		// Play followed by Reset restarts the tween from its start on every call.
		m_GreatTwScaleText.Play( true );
		m_GreatTwScaleText.Reset();
	}

	public void ShowAttackStatus()
	{		
		// If the status matches none of the six cases, the sprite name is an empty string.
		m_SprText.spriteName = GetSprNameByAttackStatus();
		m_SprText.gameObject.SetActive(true);

		// The original scale is set after the sprite name changes, so the size follows the new
		// image.
		Singleton<ResourceManager>.Instance.SetSpriteOriginScale(m_SprText);

		m_TwScaleText.Play( true );
		m_TwScaleText.Reset();
	}

	public void ShowAttackStatusEffect()
	{
		m_TwScaleEffect1.Play( true );
		m_TwScaleEffect1.Reset();
		// Only the first effect hides itself when its tween ends; the second stays visible until
		// HideAttackStatusEffect runs.
		m_TwScaleEffect1.onFinished = EndTwScaleEffect1;
		m_SprEffect1.gameObject.SetActive(true);

		m_TwScaleEffect2.Play( true );
		m_TwScaleEffect2.Reset();
		m_SprEffect2.gameObject.SetActive(true);
	}

	private void EndTwScaleEffect1(UITweener tween)
	{
		m_SprEffect1.gameObject.SetActive(false);
	}

	public void HideGreatTxt()
	{
		m_GreatSprText.gameObject.SetActive(false);
		m_GreatTwScaleText.enabled = false;
	}

	private void HideAttackStatus()
	{
		m_SprText.gameObject.SetActive(false);
		m_TwScaleText.enabled = false;
	}

	private void HideAttackStatusEffect()
	{
		m_TwScaleEffect1.enabled = false;
		m_SprEffect1.gameObject.SetActive(false);

		m_TwScaleEffect2.enabled = false;
		m_SprEffect2.gameObject.SetActive(false);
	}

	private string GetSprNameByAttackStatus()
	{
		string SprName = string.Empty;
		
		switch( m_eAttackStatus )
		{
		case eATTACKSTATUS.ATTACK:
			SprName = "battle_txt_Successful";
			break;
		case eATTACKSTATUS.STEAL:
			SprName = "battle_txt_Steal";
			break;
		case eATTACKSTATUS.ATTACKED:
			SprName = "battle_txt_Penetrated";
			break;
		case eATTACKSTATUS.STOLEN:
			SprName = "battle_txt_Stolen";
			break;
		case eATTACKSTATUS.COUNTERWIN:
			SprName = "battle_txt_Counterattack";
			break;
		case eATTACKSTATUS.COUNTERLOSE:
			SprName = "battle_txt_Counterattacked";
			break;
		}

		return SprName;
	}

	///_____________________________________________________________________________________
	///SWF_KICKOFF 메소드
	///_____________________________________________________________________________________

	public void PlayKickOff( bool bWin, pumpkin.swf.MovieClipPlayer.FrameCallback EndFunc, pumpkin.swf.MovieClipPlayer.FrameCallback StopFunc )
	{
		if( bWin )
		{
			m_MC_PlayKickOff = m_MC_KickOffWin;
		}
		else
		{
			m_MC_PlayKickOff = m_MC_KickOffLose;
		}

		m_MC_PlayKickOff.gameObject.SetActive(true);
		m_MC_PlayKickOff.movieClip.gotoAndPlay(0);
		
		m_MC_PlayKickOff.movieClip.addFrameScript( m_MC_PlayKickOff.movieClip.totalFrames, EndFunc );
		// Two scripts are registered: EndFunc on the last frame and StopFunc on the frame labelled
		// Stop_P.
		m_MC_PlayKickOff.movieClip.addFrameScript( "Stop_P", StopFunc );
	}

	public void StopKickOff()
	{
		m_MC_PlayKickOff.movieClip.gotoAndStop(0);
		m_MC_PlayKickOff.gameObject.SetActive( false );
	}

	///_____________________________________________________________________________________
	///SWF_GREAT 메소드
	///_____________________________________________________________________________________

	public void PlayMCGreat( pumpkin.swf.MovieClipPlayer.FrameCallback EndFunc )
	{
		m_MC_Great.gameObject.SetActive(true);
		m_MC_Great.movieClip.gotoAndPlay(0);
		// The great text appears at frame 100 through ShowGreatTxt, and StopMCGreat hides it
		// again.
		m_MC_Great.movieClip.addFrameScript( 100, ShowGreatTxt);
		m_MC_Great.movieClip.addFrameScript( m_MC_Great.movieClip.totalFrames, EndFunc );
	}

	public void StopMCGreat()
	{
		HideGreatTxt();
		m_MC_Great.movieClip.gotoAndStop(0);
		m_MC_Great.gameObject.SetActive(false);
	}

	///_____________________________________________________________________________________
	///SWF_LONGPASS 메소드
	///_____________________________________________________________________________________

	public void PlayMCLongPass( User player, pumpkin.swf.MovieClipPlayer.FrameCallback EndFunc )
	{
		MovieClipBehaviour mcLongPass = null;

		// This is a type test: a Player gets the user clip, and any other User, including null,
		// gets the rival clip.
		if( player is Player )
		{
			mcLongPass = m_MC_LongPassUser;
		}
		else
		{
			mcLongPass = m_MC_LongPassRival;
		}

		mcLongPass.gameObject.SetActive(true);
		mcLongPass.movieClip.gotoAndPlay(0);
		mcLongPass.movieClip.addFrameScript( mcLongPass.movieClip.totalFrames, EndFunc );
	}

	public void StopMCLongPass()
	{
		m_MC_LongPassUser.movieClip.gotoAndStop(0);
		m_MC_LongPassUser.gameObject.SetActive(false);

		m_MC_LongPassRival.movieClip.gotoAndStop(0);
		m_MC_LongPassRival.gameObject.SetActive(false);
	}

///_____________________________________________________________________________________
///_____________________________________________________________________________________
public Transform GetBubbleParent( User player )
{
	// Follows the same rule as PlayMCLongPass: a Player gets the user parent, and anything else,
	// null included, gets the rival parent.
	if( player is Player )
	{
		return m_ParentBubbleUser;
	}
	else
	{
		return m_ParentBubbleRival;
	}
}
}
