/*
 * Runs after a goal. Awake adds a point to the scoring side, freezes all ATB and the round tick,
 * and sends both sides' cards off the scene. A coroutine then waits one second for that exit.
 * After the wait it destroys every battle card and any open menu or card-info popup.
 */
using System;
using System.Collections;
using UnityEngine;

public class BattleState_Goal : BattleState
{
	public BattleState_Goal()
	{
	}

	private void Awake()
	{
		// The side that put the ball in scores; the goal's reward was looked up by the score before it.
		BattlePlayManager.Instance.GetGameContent(BattlePlayManager.Instance.GoalInUser).Score++;
		CardPanelManager.Instance.SetStopAllCardATB();
		BattlePlayManager.Instance.SetRoundTick(false);
		CardPanelManager.Instance.CardLeaveInScene(Singleton<BattleInfo>.Instance.UserPlayer, null);
		CardPanelManager.Instance.CardLeaveInScene(Singleton<BattleInfo>.Instance.RivalPlayer, null);
		base.StartCoroutine(this.DestroyAllCards());
	}

	private IEnumerator DestroyAllCards()
	{
		yield return new WaitForSeconds(1f);
		CardPanelManager.Instance.DestoryAllBattleCard(Singleton<BattleInfo>.Instance.UserPlayer);
		CardPanelManager.Instance.DestoryAllBattleCard(Singleton<BattleInfo>.Instance.RivalPlayer);
		// Each popup is destroyed only if its created flag is set, so its transform is never
		// touched when it does not exist.
		if (PopupPanelManager.Instance.CreatedObjectMenu)
		{
			UnityEngine.Object.Destroy(PopupPanelManager.Instance.TransformMenu.gameObject);
		}
		if (PopupPanelManager.Instance.CreatedObjectBattleCardInfo)
		{
			UnityEngine.Object.Destroy(PopupPanelManager.Instance.TransformBattleCardInfo.gameObject);
		}
		yield break;
	}
}
