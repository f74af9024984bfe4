/*
 * Shows the time-over display in Awake, then a coroutine started in Start waits EndTimeOver (2 s)
 * and switches to STATE_STAGEEND.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleState_TimeOver : BattleState
{
  // Class Constant
  const float EndTimeOver = 2f;

  //===============================================================================
  void Awake()
  {
    BattlePanelManager.Instance.ShowTimeOver();
  }

  void Start()
  {
    StartCoroutine(EndTimeOverCoroutine());
  }

  IEnumerator EndTimeOverCoroutine()
  {
    yield return new WaitForSeconds(EndTimeOver);

    BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_STAGEEND);
  }
}
