/*
 * Plays a two-stage enchant animation: a list of tweeners runs first, then a list of sprite
 * effects, and a third list of limit-break effects can be reset by index. Start hooks only the
 * first tweener's completion to the handler that hides alpha tweens and resets the second-stage
 * effects. It hooks only the first sprite effect's completion to OnFinished, so those first
 * entries set the timing. Play calls Start itself if Unity has not yet, while Stop does nothing
 * until Start has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnchantBasePerfomBehaviour : MonoBehaviour
{
    #region members
    /// <summary>
    /// Keeps the callback hookup from repeating when Play calls Start before Unity does, and lets
    /// Stop return early before setup.
    /// </summary>
    private bool					m_IsStarted;
	#endregion

	#region fields
	public List< UITweener >		m_1stTweeners			= new List< UITweener >();
	public List< UISpriteAnimationInstant >
									m_2ndEffects			= new List< UISpriteAnimationInstant >();
	public List< UISpriteAnimationInstant >
									m_LimitBreakEffects		= new List< UISpriteAnimationInstant >();

	public System.Action			OnFinished { get; set; }
    #endregion

    #region mono
    private void Start()
    {
        if (!m_IsStarted)
        {
			if (m_1stTweeners.Count > 0)
			{
            	// The other tweeners finish without being observed, so the first one should be the
            	// longest.
            	m_1stTweeners[ 0 ].onFinished = new UITweener.OnFinished(On1stFinished);
			}
			if (m_2ndEffects.Count > 0)
			{
				m_2ndEffects[ 0 ].OnFinished = On2ndFinished;
			}
            m_IsStarted = true;
        }
    }
    #endregion

	#region public methods
	public void Play(int pingPongCnt = 0)
	{
        if (!m_IsStarted)
		{
			Start();
		}

		foreach (UITweener tween in m_1stTweeners)
		{
			tween.gameObject.SetActive(true);
			// Every tweener gets the same ping-pong count, which defaults to 0.
			tween.pingPongCount = pingPongCnt;
			tween.Play(true);
			tween.Reset();
		}
	}

    private void On1stFinished(UITweener tween)
    {
		foreach (UITweener t in m_1stTweeners)
		{
			// Only alpha tweens are hidden here, and scale tweens stay visible.
			if (t is TweenAlpha)
			{
				t.gameObject.SetActive(false);
			}
		}
		foreach (UISpriteAnimationInstant eff in m_2ndEffects)
		{
			eff.Reset();
		}
    }

    private void On2ndFinished()
    {
        if (OnFinished != null)
        {
            OnFinished();
        }
    }

    public void PlayLimitBreakEffect(List< int > idxs)
    {
        if (idxs == null || idxs.Count < 1)
        {
            return;
        }
        foreach (int i in idxs)
        {
            // Indexes at or past the end are skipped, for example idxs {0, 5} with three effects
            // resets only effect 0.
            if (i < m_LimitBreakEffects.Count)
            {
                m_LimitBreakEffects[ i ].Reset();
            }
        }
    }

	public void Stop()
	{
        if (!m_IsStarted)
        {
            return;
        }
		foreach (UITweener tween in m_1stTweeners)
		{
			if (tween is TweenAlpha)
			{
				tween.gameObject.SetActive(false);
			}
            else if (tween is TweenScale)
            {
                // Scale tweens are returned to unit scale and disabled rather than hidden.
                TweenScale t = tween as TweenScale;
                t.scale = Vector3.one;
                t.enabled = false;
            }
		}
		foreach (UISpriteAnimationInstant eff in m_2ndEffects)
		{
			eff.gameObject.SetActive(false);
			eff.enabled = false;
		}
	}
	#endregion
}
