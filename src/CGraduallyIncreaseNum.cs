/*
 * Counts a UILabel's number up from a start value to a goal over fixed steps, with an optional
 * prefix and optional comma grouping. Either setter stores the settings as 64-bit values.
 * FixedUpdate shows the start value during the delay, then interpolates linearly in float and
 * clamps at the goal. When total time passes, it runs the callback and removes only this
 * component.
 */
using UnityEngine;

//숫자 증가 연출
public class CGraduallyIncreaseNum : MonoBehaviour
{
    UILabel m_Label;

    private float m_fTotalTime;
    private float m_fLocalTime;
    private float m_fDelayTime;

    private long m_nStartNum;
    private long m_nGoalNum;


    private System.Action m_EndAction;
    private string m_AddString;

    private bool m_bIsComma = false;

    void Awake()
    {
        m_Label = transform.GetComponent<UILabel>();
    }

    //@param int StartNum		시작 숫자
    //@param int GoalNum		목표 숫자
    //@param float fTTime		총 연출 시간
    //@param float fDTime		딜레이 시간
    public void SetIncreaseNumber(int StartNum, int GoalNum, float fTTime, float fDTime, System.Action EndAction = null, string AddString = null)
    {
        m_nStartNum = StartNum;
        m_nGoalNum = GoalNum;
        m_fTotalTime = fTTime;
        m_fDelayTime = fDTime;
        m_EndAction = EndAction;
        m_AddString = AddString;
    }

    /// <summary>
    /// Works like SetIncreaseNumber but takes 64-bit values; EndAction has no default here.
    /// </summary>
    public void SetIncreaseNumber64(long StartNum, long GoalNum, float fTTime, float fDTime, System.Action EndAction, string AddString = null)
    {
        m_nStartNum = StartNum;
        m_nGoalNum = GoalNum;
        m_fTotalTime = fTTime;
        m_fDelayTime = fDTime;
        m_EndAction = EndAction;
        m_AddString = AddString;
    }    

    public void SetComma(bool Comma)
    {
        m_bIsComma = Comma;
    }

    void FixedUpdate()
    {
        long nTemp = 0;

        m_fLocalTime += Time.fixedDeltaTime;

        if (m_fDelayTime < m_fLocalTime)
        {
            float fStartEndGap = m_nGoalNum - m_nStartNum;
            float fActionTime = m_fTotalTime - m_fDelayTime;
            float fLocalActionTime = m_fLocalTime - m_fDelayTime;

            // Example: counting from 0 to 1000 with total 3s and delay 1s, at 2s this gives 1000 /
            // 2 * 1 = 500. Past 3s the result exceeds 1000 and is clamped to the goal.
            nTemp = (long)((fStartEndGap / fActionTime) * fLocalActionTime) + m_nStartNum;
            if (nTemp >= m_nGoalNum)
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

        if (m_bIsComma)
        {
            // Reads back the number just written, then shows UIUtil.ConvertToNumStrWithComma's
            // result in its place.
            m_Label.text = UIUtil.ConvertToNumStrWithComma(long.Parse(m_Label.text.ToString()));
        }

        if (m_fLocalTime > m_fTotalTime)
        {
            if (m_EndAction != null)
                m_EndAction();

            Destroy(this);
        }
    }
}
