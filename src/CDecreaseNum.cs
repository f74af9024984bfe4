/*
 * Counts a UILabel's number linearly from a start value down to a goal over a set time, optionally
 * with a prefix, then runs a callback and removes this component.
 */
using UnityEngine;
using System;

public class CDecreaseNum : MonoBehaviour 
{
    private UILabel m_Label = null;

    private float m_fTotalTime = 0;
    private float m_fLocalTime = 0;
    private int m_nCurrentNum = 0;
    private int m_nGoalNum = 0;

    private System.Action m_EndAction = null;
    private string m_AddString = null;

	void Awake () 
    {
        m_Label = transform.GetComponent<UILabel>();
	}

    public void SetDecreaseNumber(int CurrentNum, int GoalNum, float fTime, System.Action EndAction, string AddString = null)
    {
        m_nCurrentNum = CurrentNum;
        m_nGoalNum = GoalNum;
        m_fTotalTime = fTime;
        m_EndAction = EndAction;
        m_AddString = AddString;
    }

    void FixedUpdate()
    {
        int nNum = 0;
        m_fLocalTime += Time.fixedDeltaTime;

        int nDecreaseValue = m_nGoalNum - m_nCurrentNum;
        // With start 100, goal 40 and 2 s, at 0.5 s this is 100 + (int)(-60 / 2 * 0.5) = 85; the
        // cast truncates toward zero.
        nNum = m_nCurrentNum + (int)((float)nDecreaseValue / m_fTotalTime * m_fLocalTime);

        // The clamp assumes counting down: if the goal is above the start, every value is at or
        // below it, so the label shows the goal from the first step.
        if (nNum <= m_nGoalNum)
            nNum = m_nGoalNum;

        if (string.IsNullOrEmpty(m_AddString))
            m_Label.text = nNum.ToString();
        else
            m_Label.text = m_AddString + nNum.ToString();

        if (m_fLocalTime >= m_fTotalTime)
        {
            if (m_EndAction != null)
                m_EndAction();
            // Destroys only this component; the label keeps its final text.
            Destroy(this);
        }
    }
}
