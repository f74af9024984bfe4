/*
 * While playing, this raises a card's ATB gauge at a fixed interval and calls the supplied
 * callbacks so displays can refresh. SetATB stores the card and callbacks that FixedUpdate and
 * InitATB use, so it must run before Play or InitATB. InitATB stops ticking and resets the gauge.
 */
using UnityEngine;

public class CIncATBCompo : MonoBehaviour
{
    /// <summary>
    /// Seconds between increments. For example, with a 0.02 s fixed step the total reaches 0.04
    /// after two steps, so an increment fires every second FixedUpdate.
    /// </summary>
    private const float         c_fTickTime     = 0.025f;

    private Card                m_CardInfo;

    private bool                m_bPlay;
    private float               m_fTickTime;

    private System.Action       m_ActionATBUpdate;
    private System.Action       m_ActionHPUpdate;

    private System.Action       m_ActionCompleteMaxATB;

    //--------------------------------------------------------
    public void SetATB(Card CardInfo, System.Action ActionATBUpdate, System.Action ActionHPUpdate)
    {
        m_CardInfo = CardInfo;
        m_ActionATBUpdate = ActionATBUpdate;
        m_ActionHPUpdate = ActionHPUpdate;
    }

    public void Play()
    {
        m_bPlay = true;

        // Clearing leftover time means the first increment comes a full interval after Play.
        m_fTickTime = 0.0f;
    }

    public void Stop()
    {
        m_bPlay = false;
    }

    //--------------------------------------------------------
    void FixedUpdate()
    {
        if(m_bPlay == false)
        {
            return;
        }

        m_fTickTime += Time.fixedDeltaTime;
        if(m_fTickTime >= c_fTickTime)
        {
            // Resetting to zero instead of subtracting the interval drops any surplus, so there is
            // at most one increment per FixedUpdate.
            m_fTickTime = 0.0f;

            m_CardInfo.IncATB();
            m_CardInfo.HaveOneMoreAction = false;

            m_ActionATBUpdate();
            m_ActionHPUpdate();
        }
    }

    public void InitATB()
    {
        m_bPlay = false;

        // Only the ATB callback follows the reset; the HP callback is not called here.
        m_CardInfo.InitATB();

        m_ActionATBUpdate();
    }
}
