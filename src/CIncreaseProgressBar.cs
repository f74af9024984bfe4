/*
 * Moves a UISlider from its value at enable time to a goal over m_fTotalTime. On each tick it
 * flickers between the goal and the current interpolated value. OnEnable captures the start value
 * and SetParam stores the goal as an offset from it, so SetParam must follow enabling. At the end
 * the bar is set to the goal, the callback gets the final value, and the component disables
 * itself.
 */
using UnityEngine;

public class CIncreaseProgressBar : MonoBehaviour
{
    public float m_fTotalTime = 0f; //전체 연출 시간
    public float m_fChangeTickTime = 0f; //두께 변이 시간

    private UISlider m_ProgressBar;

    private float m_fCurrentValue = 0f; //변경 전 시작 할 게이지 위치
    private float m_fGoalValue = 0f; //목표 치 게이지 위치

    private float m_fLocalTime = 0f;
    private float m_fTickLocalTime = 0f;

    private EndAction m_EndAction;
    public delegate void EndAction(float fValue);

    private bool m_bFullValueFlag = true;

    void Awake()
    {
        m_ProgressBar = transform.GetComponent<UISlider>();
    }

    void OnEnable()
    {
        m_fLocalTime = 0f;
        m_fTickLocalTime = 0f;
        m_bFullValueFlag = true;

        m_fCurrentValue = m_ProgressBar.sliderValue;
    }

    public void SetParam(float GoalValue, EndAction EndFunc)
    {
        // Example: with the bar at 0.2 and a goal of 0.8, this stores 0.6; halfway through a 1s
        // run the in-between frame shows 0.5.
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

            enabled = false;
        }

        if (m_fTickLocalTime >= m_fChangeTickTime)
        {
            m_fTickLocalTime = 0f;
            m_bFullValueFlag = !m_bFullValueFlag;

            if (m_bFullValueFlag)
            {
                m_ProgressBar.sliderValue = m_fCurrentValue + m_fGoalValue;
            }
            else
            {
                m_ProgressBar.sliderValue = m_fCurrentValue + (m_fGoalValue / m_fTotalTime * m_fLocalTime);
            }
        }
    }
}
