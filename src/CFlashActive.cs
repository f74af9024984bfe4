/*
 * Blinks the UITexture on its GameObject by toggling enabled each time fixed-step time passes the
 * tick interval, then destroys only this component once the toggle count exceeds the total. With
 * the defaults of 0.05 seconds, four and a start flag of true, five toggles run and the texture
 * ends disabled.
 */
using System;
using UnityEngine;

public class CFlashActive : MonoBehaviour
{
	private bool m_bFlag = true;

	private Transform m_transform;

	private float m_fTickTime;

	private int m_nTotalCount;

	private int m_nCount;

	private float m_fLocalTime;

	private UITexture m_Texture;

	private void Awake()
	{
		m_transform = base.transform;
		m_Texture = m_transform.GetComponent<UITexture>();
		m_fTickTime = 0.05f;
		m_nTotalCount = 4;
	}

	public void SetParam(float fTickTime, int nCount, bool bFlag)
	{
		m_fTickTime = fTickTime;
		m_nTotalCount = nCount;
		m_bFlag = bFlag;
	}

	private void FixedUpdate()
	{
		m_fLocalTime += Time.fixedDeltaTime;
		if (m_fLocalTime > m_fTickTime)
		{
			m_nCount++;
			m_fLocalTime = 0f;
			m_bFlag = !m_bFlag;
			m_Texture.enabled = m_bFlag;
		}
		if (m_nCount > m_nTotalCount)
		{
			UnityEngine.Object.Destroy(this);
		}
	}
}
