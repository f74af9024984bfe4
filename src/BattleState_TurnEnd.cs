/*
 * Closes a turn from Start: fades the background out, increments TurnCount and switches to
 * STATE_LINEMOVE. As a result, every normal turn end leads into a line move, and EndCardMove
 * follows the same path.
 */
using pumpkin.events;
using UnityEngine;

public class BattleState_TurnEnd : BattleState
{
  //Class Private
  bool m_bStageEnd;

  //===============================================================================
  void Awake()
  {
  }

  //===============================================================================
  void Start()
  {
    StartNormalTurnEnd();
  }

  //===============================================================================
  void StartSkillTurnEnd()
  {
  }

  void StartNormalTurnEnd()
  {
    // Fade out BG!
    BattlePanelManager.Instance.BGFadeOut();
    // The count goes up before the state change, so STATE_LINEMOVE already sees the new turn
    // number.
    BattlePlayManager.Instance.TurnCount++;

    BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_LINEMOVE);
  }

  void EndCardMove()
  {
    StartNormalTurnEnd();
  }
}
