/*
 * Runs the kick-off intro. Both teams' cards enter the scene, Util.IsSuccessProbability(100, 50)
 * decides which side kicks off, and a kick-off movie clip plays. Two asynchronous events must both
 * finish before the kick-off card is shown: the user's card-enter tween and the clip's stop frame.
 * Each one sets its own flag, and whichever arrives second calls ExeuteKickOffCard. When the
 * command background has finished moving, the ball owner either waits for a kick-off command or
 * passes through a coroutine after c_fAIKickOffDelay. Then both players' card parents are
 * destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using pumpkin.display;
using pumpkin.events;
using UnityEngine;

public class BattleState_Intro : BattleState
{
  // Class Constant.
  const float c_fAIKickOffDelay = 0.6f;

  bool m_CompleteMC;
  bool m_CompleteCardMove;

  MovieClip m_MCKickOff;

  //===============================================================================
  void Awake()
  {
    //-------------------------------------
    // Step1. Init Objects
    //---------------------------------------
    CardPanelManager.Instance.AllCardsEnterScene(Singleton<BattleInfo>.Instance.UserPlayer, EndMoveAllCardEnter);
    // Only the user's enter tween has a completion callback. The rival passes null, so the user's
    // card movement alone gates the kick-off.
    CardPanelManager.Instance.AllCardsEnterScene(Singleton<BattleInfo>.Instance.RivalPlayer, null);


    bool kickOffWide = Util.IsSuccessProbability(100, 50);
    // A tutorial can force the result. The SetKickOffWin flag is consumed here by resetting it to
    // false, and KickOffWin replaces the random roll.
    if (TutorialManager.CreateInstance && SingletonBehaviour<TutorialManager>.Instance.SetKickOffWin)
    {
      SingletonBehaviour<TutorialManager>.Instance.SetKickOffWin = false;
      kickOffWide = SingletonBehaviour<TutorialManager>.Instance.KickOffWin;
    }
    CardPanelManager.Instance.CreateKickOffBattleCard(kickOffWide);
    SWFPanelManager.Instance.PlayKickOff(kickOffWide , LastFrameKickOff, StopFrameKickOff);

    //-------------------------------------
    // Step2. Create Kick Off BattleCard & Set to Card Panel
    //-------------------------------------
    BattleCard t_kickOffCard = null;
    // true means the user's formation card at POS_FW index 2 kicks off; false means the rival's
    // card at the same slot. That card becomes the ball owner.
    if (kickOffWide)
    {
      t_kickOffCard = CardPanelManager.Instance.SetKickOffCard(Singleton<BattleInfo>.Instance.UserPlayer.GetFormationCard(eBATTLEPLAY_POSITION.POS_FW, 2), Singleton<BattleInfo>.Instance.UserPlayer);
    }
    else
    {
      t_kickOffCard = CardPanelManager.Instance.SetKickOffCard(Singleton<BattleInfo>.Instance.RivalPlayer.GetFormationCard(eBATTLEPLAY_POSITION.POS_FW, 2), Singleton<BattleInfo>.Instance.RivalPlayer);
    }
    BattlePlayManager.Instance.SetBallOwner(t_kickOffCard);

    //-------------------------------------
    // Step3. Show BackBar Ace Skill Info Bar
    //---------------------------------------
    if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.LEAGUE)
    {
      // LEAGUE bars pass null for the friend and help card. Elsewhere, the user's bar includes
      // them and the rival's bar comes from the match ace skill. Both branches set an end time of
      // 45.
      BackBarPanelManager.Instance.ShowAceSkillInfoBar(Singleton<BattleInfo>.Instance.UserPlayer, Singleton<BattleInfo>.Instance.UserPlayer.GetAceCard(), null, null);
      BackBarPanelManager.Instance.ShowAceSkillInfoBar(Singleton<BattleInfo>.Instance.RivalPlayer, Singleton<BattleInfo>.Instance.RivalPlayer.GetAceCard(), null, null);
      BattlePlayManager.Instance.BattleEndTime = 45;
    }
    else
    {
      BackBarPanelManager.Instance.ShowAceSkillInfoBar(Singleton<BattleInfo>.Instance.UserPlayer, Singleton<BattleInfo>.Instance.UserPlayer.GetAceCard(), Singleton<BattleInfo>.Instance.Friend, Singleton<BattleInfo>.Instance.m_eHelpCard);
      BackBarPanelManager.Instance.ShowAceSkillInfoBar(Singleton<BattleInfo>.Instance.RivalPlayer, Singleton<BattleInfo>.Instance.BattleMatch.match_player_ace_skill);

      BattlePlayManager.Instance.BattleEndTime = 45;
    }

    // The command timer stays off until EndMoveCommandBGByKickOff turns it back on.
    CommandPanelManager.Instance.SetEnableTime(false);
    //-------------------------------
    Debug.Log("BattleState_Intro");
  }

  void StopFrameKickOff(CEvent e)
  {
    // The clip is stored so that PlayStopKickOffMovieClip can resume it. That method relies on
    // this callback having already run.
    m_MCKickOff = (MovieClip)e.target;

    m_MCKickOff.stop();

    m_CompleteMC = true;
    // If the card tween has already finished, both flags are now true, so this callback starts the
    // kick-off. Only the flag it just set is cleared.
    if (m_CompleteMC && m_CompleteCardMove)
    {
      m_CompleteMC = false;
      ExeuteKickOffCard();
    }
  }

  public void PlayStopKickOffMovieClip()
  {
    m_MCKickOff.play();
  }

  void LastFrameKickOff(pumpkin.events.CEvent e)
  {
    SWFPanelManager.Instance.StopKickOff();
  }

  //===============================================================================
  void EndMoveAllCardEnter(UITweener tween)
  {
    m_CompleteCardMove = true;
    // The same gate as in StopFrameKickOff, seen from the tween side. Whichever callback runs
    // second triggers the kick-off.
    if (m_CompleteMC && m_CompleteCardMove)
    {
      m_CompleteCardMove = false;
      ExeuteKickOffCard();
    }
    // The ace skill info is hidden as soon as the user's cards finish entering, whether or not the
    // kick-off has started.
    BackBarPanelManager.Instance.UnShowAceSkillInfo();
  }

  void ExeuteKickOffCard()
  {
    CardPanelManager.Instance.ShowKickOffCard();
    // Uses the ball owner set in Awake through SetBallOwner. Its owner and character ID choose the
    // command background.
    BackBarPanelManager.Instance.EnableCommandBG(BattlePlayManager.Instance.BallOwnCard.m_Owner, true, BattlePlayManager.Instance.BallOwnCard.m_CardInfo.data.CharInfo.Ch_ID, EndMoveCommandBGByKickOff);
  }

  void EndMoveCommandBGByKickOff(UITweener tween)
  {
    BattleAutoAIManager.Instance.SetEnableAutoAI();

    // AutoAIPlaying is forced to false right after enabling, so the user-side test below turns
    // only on m_EnableAuto.
    BattleAutoAIManager.Instance.AutoAIPlaying = false;
    CommandPanelManager.Instance.SetEnableTime(true);
    // A user ball owner with auto off gets the manual kick-off command. With auto on, or when the
    // rival owns the ball, the pass runs through the delayed coroutine.
    if (BattlePlayManager.Instance.BallOwnCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer)
    {
      if (BattleAutoAIManager.Instance.m_EnableAuto && !BattleAutoAIManager.Instance.AutoAIPlaying)
      {
        StartCoroutine(AIKickOffCoroutine());
      }
      else
      {
        CommandPanelManager.Instance.SetKickOffCommand(BattlePlayManager.Instance.BallOwnCard);
      }
    }
    else
    {
      StartCoroutine(AIKickOffCoroutine());
    }

    // Both players' card parents are destroyed once the kick-off path has been chosen.
    Destroy(CardPanelManager.Instance.GetPlayerAllCardsParent(Singleton<BattleInfo>.Instance.UserPlayer).gameObject);
    Destroy(CardPanelManager.Instance.GetPlayerAllCardsParent(Singleton<BattleInfo>.Instance.RivalPlayer).gameObject);
  }

  IEnumerator AIKickOffCoroutine()
  {
    yield return new WaitForSeconds(c_fAIKickOffDelay);

    // Fires after c_fAIKickOffDelay (0.6 s), taking the same pass action as the kick-off button.
    BattlePlayManager.Instance.BallOwnCard.KickOffPassBtnClick();
  }
}
