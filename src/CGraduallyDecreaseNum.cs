/*
 * Counts a UILabel's number down from a start value to a goal over fixed steps, with an optional
 * prefix string. SetDecreaseNumber stores the settings. FixedUpdate adds up time and shows the
 * start value through the delay. It then interpolates linearly toward the goal and clamps at it.
 * Once total time passes, it runs the callback and removes this component.
 */
using UnityEngine;

//숫자 감소 연출
public class CGraduallyDecreaseNum : MonoBehaviour {
    UILabel m_Label;

    private float m_fTotalTime;
    private float m_fLocalTime;
    private float m_fDelayTime;

    private int m_nStartNum;
    private int m_nGoalNum;

    private System.Action m_EndAction;
    private string m_AddString;

	void Awake()
	{
        m_Label = transform.GetComponent<UILabel>();
	}

    //@param int StartNum		시작 숫자
    //@param int GoalNum		목표 숫자
    //@param float fTTime		총 연출 시간
    //@param float fDTime		딜레이 시간
    public void SetDecreaseNumber(int StartNum, int GoalNum, float fTTime, float fDTime, System.Action EndAction = null, string AddString = null)
    {
        // m_fLocalTime is not reset here, so timing runs from the component's first fixed step,
        // not from this call.
        m_nStartNum = StartNum;
        m_nGoalNum = GoalNum;
        m_fTotalTime = fTTime;
        m_fDelayTime = fDTime;
        m_EndAction = EndAction;
        m_AddString = AddString;

    }

    void FixedUpdate()
    {
        int nTemp = 0;

        m_fLocalTime += Time.fixedDeltaTime;

        if (m_fDelayTime < m_fLocalTime)
        {
            float fStartEndGap = m_nGoalNum - m_nStartNum;
            float fActionTime = m_fTotalTime - m_fDelayTime;
            float fLocalActionTime = m_fLocalTime - m_fDelayTime;

            // Example: counting from 100 to 0 with total 2s and delay 1s, at 1.5s this gives -100
            // / 1 * 0.5 = -50, plus 100, so 50 is shown.
            nTemp = (int)((fStartEndGap / fActionTime) * fLocalActionTime) + m_nStartNum;
            if (nTemp <= m_nGoalNum)
            {
                nTemp = m_nGoalNum;
            }

            if (string.IsNullOrEmpty(m_AddString))
            {
                m_Label.text = nTemp.ToString();
            }
            else
            {
                m_Label.text = m_AddString + nTemp.ToString();
            }
        }
        else
        {
            m_Label.text = m_nStartNum.ToString();
        }

        if (m_fLocalTime > m_fTotalTime)
        {
            if (m_EndAction != null)
                m_EndAction();


            Destroy(this);
        }
    }
}
