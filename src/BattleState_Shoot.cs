/*
 * After Start, waits c_fShootDelay (1 s) in a coroutine, then resets card list positions, hides
 * the background and switches the SWF panel to its shoot state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleState_Shoot : BattleState
{
  // Class Constant
  const float c_fShootDelay = 1f;

  //Class private
  Card FWCard;

  //===============================================================================
  void Awake()
  {
    
  }

  void Start()
  {
    StartCoroutine(SetShootState());
  }

  //===============================================================================
  IEnumerator SetShootState()
  {
    yield return new WaitForSeconds(c_fShootDelay);

    CardPanelManager.Instance.InitCardListPosition();
    BattlePanelManager.Instance.BGHide();
    SWFPanelManager.Instance.ChangeSWFState(eBATTLESWFSTATE.SWF_SHOOT);
  }
}
