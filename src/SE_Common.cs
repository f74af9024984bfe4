/*
 * Base behaviour for story event steps: the manager adds a subclass by name, hands it a table row
 * through SetStoryEventData, then calls StartComponent, which runs the subclass's StartScript at
 * once or after the row's delay. That call order matters, since the row and the delay exist only
 * after SetStoryEventData.
 */
using UnityEngine;

public class SE_Common : MonoBehaviour
{
    protected const float c_fCommandWidth                       = 115.0f;
    protected const float c_fCommandHeight                      = 120.0f;

    protected StoryEvent m_StoryEventData;                          // StoryTable
    private float m_fDelayTime;
    protected string   m_strObjName;

    #region StoryTable Proc
    public StoryEvent StoryEventData { get { return m_StoryEventData; } }
    public void SetStoryEventData(StoryEvent StoryEventData)
    {
        m_StoryEventData = StoryEventData;
        // SE_Delay is read as milliseconds, so 1500 becomes 1.5 seconds.
        m_fDelayTime = m_StoryEventData.SE_Delay * 0.001f;
    }
    #endregion

    public void StartComponent()
    {
        // A zero or negative delay runs StartScript before StartComponent returns.
        if(m_fDelayTime <= 0.0f)
        {
            StartScript();          // Delay 없으면 바로 실행.
        }
        else
        {
            // Invoke looks the method up by its name, so StartScript must keep that name for
            // delayed rows to run.
            Invoke("StartScript", m_fDelayTime);
        }        
    }

    public virtual void StartScript()
    {

    }

    

    #region TouchScreen
    public virtual void EndTutorial()
    {

    }

    public virtual void NextStep()
    {
        // Passes the manager this row's own step number, which it checks against the table's last
        // step before running that step's rows.
        SingletonBehaviour<StoryEventManager>.Instance.SetStoryEventStep(m_StoryEventData.SE_Step);
    }
    #endregion

}
