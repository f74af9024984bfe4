/*
 * Moves play to a new line after a line push. It stops ATB and the round tick, gives the ball to
 * the line winner's push card, and moves both sides' cards out. It then updates player positions
 * and runs the scene's line move. When that move finishes, EndLineMove switches to
 * STATE_LINEMOVEEND.
 */
using UnityEngine;

public class BattleState_LineMove : BattleState
{
    const float c_fChangeStateTime = 0.9f;

    //===============================================================================
    void Awake()
    {
        Debug.Log("BattleState_TurnMove");
    }

    void Start()
    {
        // Step1. Stop ATB
        CardPanelManager.Instance.SetStopAllCardATB();
        // With ATB and the round tick stopped, nothing advances during the move animation.
        BattlePlayManager.Instance.SetRoundTick(false);

        //=======================================
        // Step2. Line Player Move Cards & Background
        //=======================================
        CardPanelManager.Instance.ShowLinePushCard();

        BattleCard t_pushCard = CardPanelManager.Instance.GetLinePushCard(BattlePlayManager.Instance.LineWinner);
        // Ownership is set before the cards leave, so the push card is the ball owner from here
        // on.
        BattlePlayManager.Instance.SetBallOwner(t_pushCard);

        CardPanelManager.Instance.CardLeaveInScene(Singleton<BattleInfo>.Instance.UserPlayer, null);
        CardPanelManager.Instance.CardLeaveInScene(Singleton<BattleInfo>.Instance.RivalPlayer, null);

        // Captured before UpdatePlayerPosition changes the user's line, so the mini map can show
        // where the user came from and where they went.
        eBATTLEPLAY_POSITION prevPosition = Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition;
        BattlePlayManager.Instance.UpdatePlayerPosition();
        BattleSceneManager.Instance.LineMove(EndLineMove);

        BackBarPanelManager.Instance.SetEnableStatusGK(false, Singleton<BattleInfo>.Instance.UserPlayer);
        BackBarPanelManager.Instance.SetEnableStatusGK(false, Singleton<BattleInfo>.Instance.RivalPlayer);
        BattlePanelManager.Instance.ShowMiniMap(true, Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition, prevPosition);
    }

    void EndLineMove(UITweener tween)
    {
        BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_LINEMOVEEND);
    }
}
