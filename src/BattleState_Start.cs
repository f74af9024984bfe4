/*
 * Starts live play after the kick-off. Start clears each player's selections, hides the kick-off
 * background and creates the line-push object. It then brings both sides' cards in, builds the
 * action order and creates the start passive skills. StartPlay waits c_fControlStart (1.5 s)
 * before starting ATB and the round tick and switching to STATE_FIGHT.
 */
using System.Collections;
using System.Collections.Generic;
using pumpkin.events;
using UnityEngine;

public class BattleState_Start : BattleState
{
  // Class constant
  const float c_fEnterCardDelay = 0.7f;
  const float c_fControlStart = 1.5f;

  //===============================================================================
  void Start()
  {
    Debug.Log("BattleState_Start");

    Singleton<BattleInfo>.Instance.UserPlayer.ClearSelectElementList();
    Singleton<BattleInfo>.Instance.RivalPlayer.ClearSelectElementList();
    BackBarPanelManager.Instance.HideKickOffBG();
    CardPanelManager.Instance.CreateLinePushObject();

    CardPanelManager.Instance.CardEnterScene(eCARDPLAYERINDEX.IDX_USER);
    CardPanelManager.Instance.CardEnterScene(eCARDPLAYERINDEX.IDX_RIVAL);
    // The action order is built after both sides' cards have entered and before start passives are
    // created.
    CardPanelManager.Instance.SetActionOrderList();

    Singleton<BattleInfo>.Instance.UserPlayer.CreateStartPassiveSkill();
    Singleton<BattleInfo>.Instance.RivalPlayer.CreateStartPassiveSkill();

    StartCoroutine(StartPlay());
  }

  //===============================================================================
  public override IEnumerator StartPlay(BattleCard TargetCard = null)
  {
    // ATB and the round tick stay stopped during this delay, so no card acts until the fight state
    // begins.
    yield return new WaitForSeconds(c_fControlStart);

    CardPanelManager.Instance.SetStartAllCardATB();
    BattlePlayManager.Instance.SetRoundTick(true);
    BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_FIGHT);
  }

  void EndZoomOut(UITweener tween)
  {
    BattlePanelManager.Instance.EnableZoomEffect(false);
  }
}
