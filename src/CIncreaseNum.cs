using UnityEngine;

//숫자 증가 연출
public class CIncreaseNum : MonoBehaviour
{
    UILabel m_Label;

    private float m_fTotalTime;
    private float m_fLocalTime;

    private int m_nStartNum;
    private int m_nGoalNum;

    private System.Action m_EndAction;

    private string m_AddString;
    private string m_AddString2;

    void Awake()
    {
        m_Label = transform.GetComponent<UILabel>();

        //기본 0
        m_nStartNum = 0;
    }

    //@param int Goal Num	    목표 숫자
    //@param float fTime        총 연출 시간
    public void SetIncreaseNumber(int GoalNum, float fTime, System.Action EndAction, string AddString = null, string AddString2 = null)
    {
        m_nGoalNum = GoalNum;
        m_fTotalTime = fTime;
        m_EndAction = EndAction;
        m_AddString = AddString;
        m_AddString2 = AddString2;

    }

    //@param int StartNum       연출 시작 숫자
    //@param int Goal Num		목표 숫자
    //@param float fTime		총 연출 시간
    public void SetIncreaseNumber(int StartNum, int GoalNum, float fTime, System.Action EndAction, string AddString = null, string AddString2 = null)
    {
        m_nStartNum = StartNum;
        m_nGoalNum = GoalNum;
        m_fTotalTime = fTime;
        m_EndAction = EndAction;
        m_AddString = AddString;
        m_AddString2 = AddString2;

    }

    /// <summary>
    /// Needs a CScalePumping on the same object; passing false does not turn off one that is
    /// already running.
    /// </summary>
    public void SetScalePumping(bool bScalePumping)
    {
        if (bScalePumping)
        {
            CScalePumping script = transform.GetComponent<CScalePumping>();
            script.enabled = true;
        }
    }

    void FixedUpdate()
    {
        int nTemp = 0;

        m_fLocalTime += Time.fixedDeltaTime;

        int StartEndGap = m_nGoalNum - m_nStartNum;
        // Divides by total time first. Example: 0 to 300 over 1.5s shows 100 at 0.5s. Once the
        // total time is reached (a zero total time included) the goal is shown directly, and the
        // end check finishes on that tick.
        if (m_fLocalTime >= m_fTotalTime)
            nTemp = m_nGoalNum;
        else
            nTemp = m_nStartNum + (int)(StartEndGap / m_fTotalTime * m_fLocalTime);

        if (nTemp >= m_nGoalNum)
        {
            nTemp = m_nGoalNum;
        }

        // Prefix and suffix are added only if one of them is set; a null one joins as empty text.
        if (string.IsNullOrEmpty(m_AddString) && string.IsNullOrEmpty(m_AddString2))
        {
            m_Label.text = nTemp.ToString();
        }
        else
        {
            m_Label.text = m_AddString + nTemp.ToString() + m_AddString2;
        }

        // Uses >= where the Gradually classes use >, so this one can finish one tick earlier.
        if (m_fLocalTime >= m_fTotalTime)
        {
            if (m_EndAction != null)
                m_EndAction();

            Destroy(this);
        }
    }
}
