/*
 * After a goal, Start resets play for the next stage, hides both goalkeepers' back-bar status and
 * switches straight to the stage-end state without waiting.
 */
using UnityEngine;

public class BattleState_GoalEnd : BattleState
{
	private const float c_fChangeStateTime = 1f;

	public BattleState_GoalEnd()
	{
	}

	private void Awake()
	{
	}

	private void Start()
	{
		BattlePlayManager.Instance.SetInitAfterGoal();
		BackBarPanelManager.Instance.SetEnableStatusGK(false, Singleton<BattleInfo>.Instance.UserPlayer);
		BackBarPanelManager.Instance.SetEnableStatusGK(false, Singleton<BattleInfo>.Instance.RivalPlayer);
		this.ChangeStateTurnMoveEnd();
	}

	private void ChangeStateTurnMoveEnd()
	{
		BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_STAGEEND);
	}
}
