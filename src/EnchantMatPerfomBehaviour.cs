/*
 * Moves this object in two tweened legs using the TweenTransform on the same object. The first leg
 * goes from its own transform to m_StopTrans over 0.5 s after an optional delay. The second leg
 * goes to m_DestinationTrans over 0.2 s after a 0.2 s delay, while the start effect plays. On
 * arrival it restores the local transform recorded in Start, deactivates itself and raises
 * OnFinished. Stop cancels a run midway by clearing both callbacks, disabling the tween and
 * effect, and restoring the transform.
 */
using UnityEngine;

public class EnchantMatPerfomBehaviour : MonoBehaviour
{
	#region fields
	public Transform					m_StopTrans;
	public Transform					m_DestinationTrans;
	public UISpriteAnimationInstant		m_PerfomStartEff;
	public System.Action				OnFinished { get; set; }
	#endregion

    #region members
	private Vector3						m_OriPos;
	private Quaternion					m_OriRot;
	private Vector3						m_OriScale;
    /// <summary>
    /// Makes the original transform be recorded once, so a later Play cannot record an already
    /// moved position.
    /// </summary>
    private bool						m_IsStarted;
    #endregion

    #region mono
    private void Start()
    {
        if (!m_IsStarted)
        {
			m_OriPos = this.transform.localPosition;
			m_OriRot = this.transform.localRotation;
			m_OriScale = this.transform.localScale;
            m_IsStarted = true;
        }
    }
    #endregion

	#region public methods
	public void Play(float delay = 0)
	{
        if (!m_IsStarted)
		{
			Start();
		}

		gameObject.SetActive(true);

		TweenTransform t = GetComponent< TweenTransform >();
		t.from = transform;
		t.to = m_StopTrans;
		t.delay = delay;
		t.duration = 0.5f;
		t.onFinished = OnArriveStop;
		t.Play(true);
		t.Reset();
	}

	private void PlayEff()
	{
		m_PerfomStartEff.Reset();
	}

	private void OnArriveStop(UITweener tween)
	{
		TweenTransform t = tween as TweenTransform;
		// The same tween component is reused for the second leg by rewiring its targets and
		// callback inside its own finish handler.
		t.from = transform;
		t.to = m_DestinationTrans;
		t.delay = 0.2f;
		t.duration = 0.2f;
		t.onFinished = OnArriveDestination;
		t.Play(true);
		t.Reset();

		PlayEff();
	}

	private void OnArriveDestination(UITweener tween = null)
	{
        this.transform.localPosition = m_OriPos;
        this.transform.localRotation = m_OriRot;
        this.transform.localScale = m_OriScale;

		gameObject.SetActive(false);
        if (OnFinished != null)
        {
            OnFinished();
        }
	}

	public void Stop()
	{
		if (!m_IsStarted)
		{
			return;
		}

        // Cleared first so a stopped run never reports completion, and callers must set OnFinished
        // again before the next Play.
        OnFinished = null;

		m_PerfomStartEff.gameObject.SetActive(false);
		m_PerfomStartEff.enabled = false;
		TweenTransform t = GetComponent< TweenTransform >();
        t.onFinished = null;
		t.enabled = false;

        // Returns the object to the values recorded in Start, as OnArriveDestination does at the
        // end of a normal run.
        this.transform.localPosition = m_OriPos;
        this.transform.localRotation = m_OriRot;
        this.transform.localScale = m_OriScale;
    }
	#endregion
}
