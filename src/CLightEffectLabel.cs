/*
 * Puts a label one depth above a given depth, centers its pivot, and tweens its scale up,
 * optionally back to 1 when that finishes. Start reads the settings only once, so SetLightEffect
 * has to run before Start.
 */
using UnityEngine;

public class CLightEffectLabel : MonoBehaviour
{
    UILabel m_Label;
    private float m_fTotalTime;

    private float m_fScale;
    private int m_nDepth;

    private bool m_bBackScale;
    private UITweener.Method m_Method;

    void Start()
	{
        m_Label = transform.GetComponent<UILabel>();
        m_Label.pivot = UIWidget.Pivot.Center;
        m_Label.depth = m_nDepth + 1;
        TweenScale tw = TweenScale.Begin(gameObject, m_fTotalTime, new Vector3(m_fScale, m_fScale, 1));
        tw.method = m_Method;

        tw.onFinished = TweenScaleEnd;
	}

    public void SetLightEffect(float fTime, float fScale, int nDepth, bool BackScale, UITweener.Method method)
    {
        m_fTotalTime = fTime;
        m_fScale = fScale;
        m_nDepth = nDepth;
        m_bBackScale = BackScale;
        m_Method = method;
    }

    void TweenScaleEnd(UITweener tween)
    {
        if (m_bBackScale)
        {
            // The return tween uses the same duration and easing method as the outward one.
            TweenScale tw = TweenScale.Begin(gameObject, m_fTotalTime, new Vector3(1, 1, 1));
            tw.method = m_Method;
        }
    }
}
