/*
 * Pumps an object's scale by alternating two TweenScale components, grow then shrink, through
 * their onFinished callbacks; each finished shrink adds one to the count. FixedUpdate stops
 * pumping after m_nPumpingCount cycles or m_fPumpingTime seconds and holds m_PauseScale. Once
 * m_fTotalTime is reached, it calls the end action and disables itself. OnEnable and OnDisable
 * both reset the counters and tweens.
 */
using UnityEngine;

//스케일 확대, 축소 반복
public class CScalePumping : MonoBehaviour
{
    public TweenScale TScaleMax;
    public TweenScale TScaleMin;

    public float m_fPumpingTime = 0f;       //확대 축소 반복 시간
    public float m_fTotalTime = 0f;         //수행 시간
    public int m_nPumpingCount = 0;         //수행 횟수
    public Vector3 m_PauseScale;

    private float m_fLocalTime = 0f;
    private int m_nCount = 0;

    System.Action EndPumpingAction;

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

        // Sets both tweens back to their start point.
        TScaleMax.tweenFactor = 0;
        TScaleMin.tweenFactor = 0;
    }

    void OnDisable()
    {
        Initialize();

        TScaleMax.enabled = false;
        TScaleMin.enabled = false;
    }

    public void SetEndAction(System.Action EndAction)
    {
        EndPumpingAction = EndAction;
    }

    void TScaleMaxComplete(UITweener Tweener)
    {
        if (m_nCount < m_nPumpingCount)
        {
            TScaleMin.enabled = true;
            TScaleMin.onFinished = TScaleMinComplete;
        }
    }

    void TScaleMinComplete(UITweener Tweener)
    {
        m_nCount++;

        if (m_nCount < m_nPumpingCount)
        {
            TScaleMax.enabled = true;
            TScaleMax.onFinished = TScaleMaxComplete;
        }
    }

    void FixedUpdate()
    {
        m_fLocalTime += Time.fixedDeltaTime;

        if (m_nCount >= m_nPumpingCount || m_fLocalTime >= m_fPumpingTime)
        {
            TScaleMax.enabled = false;
            TScaleMin.enabled = false;

            // Runs on every step of the pause, so the scale keeps being set to m_PauseScale.
            transform.localScale = m_PauseScale;

            // Example: with a pumping time of 1s and a total of 2s, the object pumps for 1s, then
            // holds the pause scale for 1s before ending.
            if (m_fLocalTime >= m_fTotalTime)
            {
                Initialize();

                if (EndPumpingAction != null)
                    EndPumpingAction();

                this.enabled = false;

                // Only objects that have a UILabel are deactivated.
                if (transform.GetComponent<UILabel>() != null)
                {
                    gameObject.SetActive(false);
                }
            }
        }
    }

    public void Initialize()
    {
        m_fLocalTime = 0f;
        m_nCount = 0;
    }
}
