/*
 * Base behaviour for the shoot movie clips. OnStart hooks the clip's "White_P1" frame to the hit
 * effects and its "snd_match_shoot" frame to the shot sound. SetObject must run first so
 * WhiteFlash knows the attacker and up to three targets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CBattleMCShoot : BasePumpkinBehaviour
{
	protected GameObject m_AtkObject;
	protected GameObject[] m_arTargetObject = new GameObject[3];

	public override void OnStart()
	{
		base.OnStart();
		((pumpkin.swf.MovieClipPlayer)root).addFrameScript("White_P1", new pumpkin.swf.MovieClipPlayer.FrameCallback(WhiteFrameCallBack));
		((pumpkin.swf.MovieClipPlayer)root).addFrameScript("snd_match_shoot", PlaySound);
	}

	/// <summary>
	/// Damage goes to every object in CardPanelManager's target list, not to the targets given to
	/// SetObject, which only receive the white flash.
	/// </summary>
	protected virtual void WhiteFrameCallBack(pumpkin.events.CEvent e)
	{
		WhiteFlash(e);
		BackBarPanelManager.Instance.GetComponent<CCameraShake>().enabled = true;
		BackBarPanelManager.Instance.GetComponent<CCameraShake>().Shake(false);
		BackGroundPanelManager.Instance.EnableCameraShake();
		for (int i = 0; i < CardPanelManager.Instance.m_TargetObjectList.Count; i++)
		{
			GameObject gameObject = CardPanelManager.Instance.m_TargetObjectList[i];
			gameObject.GetComponent<BattleCard>().DecreaseHPByDamage();
		}
		if (CardPanelManager.Instance.m_BattleActionCard.m_CardInfo.Critical)
		{
			BattleLogManager.Instance.CreateLog(CardPanelManager.Instance.m_BattleActionCard.m_Owner, eBATTLELOG.LOG_Critical, 0, 0, 0);
		}
	}

	public void SetObject(GameObject AtkObject, List<GameObject> TargetList)
	{
		m_AtkObject = AtkObject;
		// Slots past TargetList.Count are nulled, so targets from an earlier shot are not flashed
		// again: two targets leave slot 2 null.
		for (int i = 0; i < m_arTargetObject.Length; i++)
		{
			if (i < TargetList.Count)
			{
				m_arTargetObject[i] = TargetList[i];
			}
			else
			{
				m_arTargetObject[i] = null;
			}
		}
	}

	public virtual void WhiteFlash(pumpkin.events.CEvent e)
	{
		if (m_AtkObject != null)
		{
			m_AtkObject.GetComponent<BattleCard>().SetFightWhiteFlash();
		}
		for (int i = 0; i < m_arTargetObject.Length; i++)
		{
			if (m_arTargetObject[i] != null)
			{
				m_arTargetObject[i].GetComponent<BattleCard>().SetFightWhiteFlash();
			}
		}
	}

	public virtual void PlaySound(pumpkin.events.CEvent e)
	{
		CSoundManager.Instance.PlaySound("snd_match_shoot");
	}
}
