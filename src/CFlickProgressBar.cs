/*
 * Blinks a UISlider between its current value and an end value every tick until EndFlick puts the
 * start value back and removes this component. SetFlick fetches the slider, so it must be called
 * before the first FixedUpdate.
 */
using UnityEngine;

public class CFlickProgressBar : MonoBehaviour 
{
    private float m_fStartValue = 0;
    private float m_fEndValue = 0;
    private float m_fTickTime = 0;

    private float m_fLocalTime = 0;
    private bool m_bFlag = false;
    
    private UISlider m_ProgressBar = null;

    public void SetFlick(float EndValue, float TickTime)
    {
        m_ProgressBar = transform.GetComponent<UISlider>();
        m_fStartValue = m_ProgressBar.sliderValue;
        m_fEndValue = EndValue;
        m_fTickTime = TickTime;

        m_fLocalTime = 0;
        m_bFlag = false;
    }

    void FixedUpdate()
    {
        m_fLocalTime += Time.fixedDeltaTime;

        if (m_fLocalTime >= m_fTickTime)
        {
            m_fLocalTime = 0;
            // The flag starts false, so the first tick shows the end value.
            m_ProgressBar.sliderValue = m_bFlag ? m_fStartValue : m_fEndValue;
            m_bFlag = !m_bFlag;
        }
    }

    public void EndFlick()
    {
        m_ProgressBar.sliderValue = m_fStartValue;
        Destroy(this);
    }
}
