/*
 * Plays two TweenScale components in turn, grow then shrink, chaining them through onFinished
 * callbacks; each completed shrink counts one cycle. FixedUpdate stops the tweens and deactivates
 * the object after m_nEffectCount cycles or m_fTotalTime seconds, whichever comes first. OnEnable
 * resets the counters and restarts the grow tween.
 */
using UnityEngine;

public class CLightEffect : MonoBehaviour
{
    public TweenScale TScaleMax;
    public TweenScale TScaleMin;

    public float m_fTotalTime = 0f;
    public int m_nEffectCount = 0;

    private float m_fLocalTime = 0f;
    private int m_nCount = 0;

    void Start()
    {
        TScaleMax.enabled = true;
        TScaleMax.onFinished = TScaleMaxComplete;
    }

    void OnEnable()
    {
        Initialize();

        TScaleMax.enabled = true;
        TScaleMax.onFinished = TScaleMaxComplete;

        TScaleMax.Reset();
        TScaleMin.Reset();
    }

    void TScaleMaxComplete(UITweener Tweener)
    {
        if (m_nCount < m_nEffectCount)
        {
            TScaleMin.Reset();
            TScaleMin.enabled = true;
            TScaleMin.onFinished = TScaleMinComplete;
        }
    }

    void TScaleMinComplete(UITweener Tweener)
    {
        m_nCount++;

        if (m_nCount < m_nEffectCount)
        {
            TScaleMax.Reset();
            TScaleMax.enabled = true;
            TScaleMax.onFinished = TScaleMaxComplete;
        }
    }

    void FixedUpdate()
    {
        m_fLocalTime += Time.fixedDeltaTime;

        if (m_nCount >= m_nEffectCount || m_fLocalTime >= m_fTotalTime)
        {
            TScaleMax.enabled = false;
            TScaleMin.enabled = false;

            Initialize();

            // The component is disabled as well, so reactivating the object alone does not run
            // OnEnable; the component must also be enabled again.
            this.enabled = false;
            this.gameObject.SetActive(false);
        }
    }

    void Initialize()
    {
        m_fLocalTime = 0f;
        m_nCount = 0;
    }
}
