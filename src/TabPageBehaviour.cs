/*
 * Switches tab pages with tween animations, using a static pointer to the page that is fading out.
 * OnStateChange(false) hides any earlier fading page at once and plays this page's tweens
 * backwards. OnStateChange(true) retries every frame while another page is still fading out, then
 * shows this page and plays its tweens forward. The screen cover is shown while tweens run and
 * hidden when they finish or the page is disabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TabPageBehaviour : MonoBehaviour 
{
	/// <summary>
	/// Shared by every page, and InitCompo resets it to null.
	/// </summary>
	private static TabPageBehaviour m_PrevTabPage = null;

	public GameObject m_ScreenCover;
	public List<UITweener> m_TweenList = new List<UITweener>();

	public bool IsPhaseOuting { get; private set; }

	void Activate ()
	{
		OnStateChange(true);
	}

	public void InitCompo ()
	{
		m_PrevTabPage = null;
		gameObject.SetActive(false);
	}

	public void OnStateChange (bool flag)
	{
		if(flag == false) // 행위 종료 전 처리
		{
			// Cancels a pending retry so that a page closed while it waits is not shown later.
			CancelInvoke("Activate");
			if(gameObject.activeSelf == false)
				return;

			if(m_ScreenCover != null)
				m_ScreenCover.gameObject.SetActive(true);

			if(m_PrevTabPage != null)
				m_PrevTabPage.gameObject.SetActive(false);
			
			m_PrevTabPage = this;
			IsPhaseOuting = true;
			m_PrevTabPage.StartCoroutine(PhaseOutRoutine());
		}
		else // 행위 진입 준비
		{
			if(gameObject.activeSelf == true)
			{
				// Already visible and not fading out means nothing to do. If it is fading out, the
				// fade stops and the page shows again.
				if(IsPhaseOuting == false)
					return;
				StopAllCoroutines();
				IsPhaseOuting = false;
			}

			if(m_PrevTabPage != null && m_PrevTabPage.gameObject.activeSelf && m_PrevTabPage.IsPhaseOuting)
			{
				// Retries after one frame's worth of seconds until the other page finishes fading.
				Invoke("Activate", Time.deltaTime);
				return;
			}

			if(m_ScreenCover != null)
				m_ScreenCover.SetActive(true);

			gameObject.SetActive(true);

			m_PrevTabPage = null;
			StartCoroutine(PhaseInRoutine());
		}
	}

	protected virtual IEnumerator PhaseInRoutine ()
	{	// Default TweenAnim Position Reset & Play
		foreach(UITweener tw in m_TweenList)
		{
			tw.Play(true);
			tw.Reset();
		}

		// The wait matters only for hiding the cover, so with no cover the routine ends right
		// after starting the tweens.
		if(m_ScreenCover != null)
		{
			bool isIng = true;
			while(isIng)	// Tween 이 완료될때까지 대기
			{
				yield return null;

				isIng = false;
				// A tween counts as running while it is enabled. An empty list ends the wait after
				// one frame.
				foreach(UITweener tw in m_TweenList)
				{
					if(tw.enabled == true)
					{
						isIng = true;
						break;
					}
				}
			}

			m_ScreenCover.SetActive(false);
		}
	}

	protected virtual IEnumerator PhaseOutRoutine ()
	{	// Default TweenAnim 거꾸로 플레이
		foreach(UITweener tw in m_TweenList)
		{
			tw.Play(false);
			tw.Reset();
		}

		bool isIng = true;
		while(isIng)	// Tween 이 완료될때까지 대기
		{
			yield return null;

			isIng = false;
			foreach(UITweener tw in m_TweenList)
			{
				if(tw.enabled == true)
				{
					isIng = true;
					break;
				}
			}
		}

		gameObject.SetActive(false);
	}

	void OnDisable ()
	{
		// A page disabled mid-fade clears the flag, so a later OnStateChange(true) does not treat
		// it as still fading.
		if(IsPhaseOuting)
		{
			gameObject.SetActive(false);
			IsPhaseOuting = false;
		}

		if(m_ScreenCover != null)
			m_ScreenCover.SetActive(false);
	}
}
