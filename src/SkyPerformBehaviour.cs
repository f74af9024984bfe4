/*
 * Scrolls a sky texture and spawns meteors from a fixed pool. Two coroutines run together: one
 * shifts the texture's UV offset every frame, and the other rolls for meteors every
 * m_MeteorGenInterval seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkyPerformBehaviour : MonoBehaviour
{
	public UITexture m_SkyTexture;
	public List<MeteorPerformBehaviour> m_MeteorList;
	public float m_MovSkyPixelPerSec = 20.0f;
	public float m_MeteorGenInterval = 3.0f;
	public int m_MeteorGenPercent = 40;
	public int m_DoubleMeteorPercent = 25;

	void OnEnable()
	{
		DateTime now = DateTime.Now;
		UnityEngine.Random.seed = now.Millisecond + now.Second;
		StartMove();
	}

	public void StartMove()
	{
		// Stopping first keeps repeated calls from stacking duplicate routines.
		StopAllCoroutines();
		StartCoroutine(MoveRoutine());
		StartCoroutine(MeteorGenRoutine());
	}

	private IEnumerator MoveRoutine()
	{
		while(true)
		{
			yield return null;
			Rect uvRect = m_SkyTexture.uvRect;
			// With the default of 20, x advances by 20/1138 per second and wraps at 1, giving one
			// cycle about every 57 seconds.
			uvRect.x += (m_MovSkyPixelPerSec / 1138) * Time.deltaTime;
			uvRect.x %= 1.0f;
			m_SkyTexture.uvRect = uvRect;
		}
	}

	private IEnumerator MeteorGenRoutine()
	{
		while(true)
		{
			yield return new WaitForSeconds(m_MeteorGenInterval);
			if(Util.CheckPercent(m_MeteorGenPercent))
			{
				GenMeteor(Util.CheckPercent(m_DoubleMeteorPercent) ? 2 : 1);
			}
		}
	}

	private void GenMeteor(int cnt)
	{
		// Only inactive meteors are reused; if fewer than cnt are free, fewer spawn.
		foreach(MeteorPerformBehaviour obj in m_MeteorList)
		{
			if(!obj.gameObject.activeSelf)
			{
				obj.Gen();
				if(--cnt <= 0)
					break;
			}
		}
	}
}
