/*
 * Finishes a line move. Awake reinitializes the players and card list positions, and can show
 * tutorial step STEP_MATCH_4_7 when the rival stands at POS_FW. Start then moves to
 * STATE_TURNSTART.
 */
using UnityEngine;

public class BattleState_LineMoveEnd : BattleState
{
    //===============================================================================
    void Awake()
    {
        BattlePlayManager.Instance.UpdateInitPlayer();

        CardPanelManager.Instance.InitCardListPosition();

        // All three checks must pass. The tutorial instance is read only when CreateInstance is
        // true.
        if (TutorialManager.CreateInstance
            && Singleton<BattleInfo>.Instance.RivalPlayer.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_FW
            && SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_MATCH_4_7))
        {
            SingletonBehaviour<TutorialManager>.Instance.GetCurState().ShowState(true);
        }
    }

    void Start()
    {
        BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_TURNSTART);
    }
}
