/*
 * After a failed goal attempt, Start resets play state, scrolls the background, fades the backdrop
 * and sends both sides' cards out. It then changes to the line-move-end state one second later.
 */
using UnityEngine;

public class BattleState_GoalFail : BattleState
{
	private const float c_fChangeStateTime = 1f;

	public BattleState_GoalFail()
	{
	}

	private void Awake()
	{
	}

	private void Start()
	{
		BattlePlayManager.Instance.SetInitAfterGoalFail();
		BackGroundPanelManager.Instance.LineMoveBackGround();
		BattlePanelManager.Instance.BGFadeOut();
		CardPanelManager.Instance.CardLeaveInScene(Singleton<BattleInfo>.Instance.UserPlayer, null);
		CardPanelManager.Instance.CardLeaveInScene(Singleton<BattleInfo>.Instance.RivalPlayer, null);
		// Invoke finds the method by its name string, so renaming ChangeStateTurnMoveEnd would
		// quietly stop the transition.
		base.Invoke("ChangeStateTurnMoveEnd", 1f);
	}

	private void ChangeStateTurnMoveEnd()
	{
		BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_LINEMOVEEND);
	}
}
