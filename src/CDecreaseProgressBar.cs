/*
 * Moves a UISlider from its value at enable time toward a goal over m_fTotalTime while flickering.
 * Every m_fChangeTickTime it alternates between the interpolated value and the final value. At the
 * end it sets the final value, passes it to the callback and disables itself. SetParam must follow
 * OnEnable, because it measures the change from the value OnEnable captured.
 */
using UnityEngine;

public class CDecreaseProgressBar : MonoBehaviour
{
    public float m_fTotalTime = 0;
    public float m_fChangeTickTime = 0;

    private UISlider m_ProgressBar = null;

    private float m_fCurrentValue = 0;
    private float m_fGoalValue = 0;
    private float m_fLocalTime = 0;
    private float m_fTickLocalTime = 0;

    private bool m_bFullValueFlag = true;

    public delegate void EndAction(float fValue);
    private EndAction m_EndAction = null;

    void Awake()
    {
        m_ProgressBar = transform.GetComponent<UISlider>();
    }

    void OnEnable()
    {
        m_fLocalTime = 0;
        m_fTickLocalTime = 0;
        m_bFullValueFlag = true;

        m_fCurrentValue = m_ProgressBar.sliderValue;
    }

    public void SetParam(float GoalValue, EndAction EndFunc)
    {
        // Stores the change, not the target: a slider at 0.8 and a goal of 0.3 give -0.5.
        m_fGoalValue = GoalValue - m_fCurrentValue;
        m_EndAction = EndFunc;
    }

    void FixedUpdate()
    {
        m_fLocalTime += Time.fixedDeltaTime;
        m_fTickLocalTime += Time.fixedDeltaTime;
        
        if (m_fLocalTime >= m_fTotalTime)
        {
            m_ProgressBar.sliderValue = m_fCurrentValue + m_fGoalValue;

            if (m_EndAction != null)
                m_EndAction(m_ProgressBar.sliderValue);

            // Stops FixedUpdate; enabling again runs OnEnable, which resets the timers and rereads
            // the slider.
            enabled = false;
        }

        if (m_fTickLocalTime >= m_fChangeTickTime)
        {
            m_fTickLocalTime = 0;
            m_bFullValueFlag = !m_bFullValueFlag;

            // The flag starts true and flips before this test, so the first tick shows the
            // interpolated value; with 1 s total, at 0.5 s it shows 0.8 - 0.25 = 0.55.
            if (m_bFullValueFlag)
                m_ProgressBar.sliderValue = m_fCurrentValue + m_fGoalValue;
            else
                m_ProgressBar.sliderValue = m_fCurrentValue + (m_fGoalValue / m_fTotalTime * m_fLocalTime);
        }
    }
}
