/*
 * Base state component whose StartPlay and UpdatePlay coroutines only yield one frame unless a
 * subclass overrides them.
 */
using System.Collections;
using UnityEngine;

public class BattleState : MonoBehaviour
{
	protected float m_fLocalTime;

	public BattleState()
	{
	}

	public virtual IEnumerator StartPlay(BattleCard TargetCard = null)
	{
		yield return null;
	}

	public virtual IEnumerator UpdatePlay(BattleCard TargetCard = null)
	{
		yield return null;
	}
}
