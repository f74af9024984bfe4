/*
 * Runs table-driven story events. ExecuteProcStart starts every step-1 row for a match and event
 * type by adding the row's SE_Type as a component on a shared parent, and those components spawn,
 * refresh or destroy that parent's children. SetNextStep and SetStoryEventStep either run all rows
 * of the new step or, past the last step, clear the children, reset the state and call the end
 * callback once. Steps share their objects through GetObject's name lookup.
 */
using System;
using UnityEngine;

public class StoryEventManager : SingletonBehaviour<StoryEventManager>
{
    /// <summary>
    /// Every story object is a direct child of this object, which GetObject and ClearCurrentObject
    /// scan.
    /// </summary>
    public GameObject       m_ParentCurObject;              // 현재씬에 표시되는 오브젝트

    public int              m_CurrentMatchId;               // 보여지는 스토리이벤트의 MatchID
    public int              m_CurrentStep;                  // 보여지는 스토리이벤트의 스탭
    public eSE_EVENTTYPE    m_CurrentEventType;             // 보여지는 스토리이벤트의 EventType

    private Action m_EndActionStoryEventProc;               // void m_EndActionStoryEventProc()

    #region EventSystem

    private void Awake()
    {
        base.Awake();
        transform.gameObject.layer = 8;                     // Layer 8 : UI

        m_ParentCurObject               = new GameObject("CurObjects");
        m_ParentCurObject.transform.parent = transform;
        m_ParentCurObject.layer = 8;
        // The UIPanel gives the NGUI widgets spawned under this parent a panel to draw them.
        m_ParentCurObject.AddComponent<UIPanel>();          // UI Panel
        
        m_EndActionStoryEventProc = null;        
    }

    private void OnDestroy()
    {
        m_EndActionStoryEventProc = null;
    }

    #endregion
    #region Initialize

    public void Initialize()
    {
        AttachNGUIAnchor();
        // The parent starts hidden; ExecuteProcStart activates it when a story begins.
        SetActiveCurrentObject(false);
    }

    public void AttachNGUIAnchor()
    {
        UIAnchor[] UIAnchorChilds = NGUITools.FindActive<UIAnchor>();
        if(UIAnchorChilds.Length > 0)
        {
            // Only the first active anchor found is used; with none, the manager keeps its current
            // parent.
            transform.parent = UIAnchorChilds[0].transform;
            transform.transform.localPosition = Vector3.back * 150.0f;
            transform.localScale = Vector3.one;
        }
    }

    public void DetachNGUIAnchor()
    {
        transform.parent = null;
    }

    #endregion
    #region Active

    public void SetActiveCurrentObject(bool bActive)
    {
        m_ParentCurObject.SetActive(bActive);
    }
    #endregion


    #region StoryEvent Step
    // Start,End Step Prefab 구성요소
    public void SetNextStep()
    {
        SetStoryEventStep(m_CurrentStep + 1);
    }

    public void SetStoryEventStep(int nStep)
    {
        m_CurrentStep = nStep;
        if (IsStoryStepEnd())
        {
            ClearCurrentObject();
            Action endAction = m_EndActionStoryEventProc;
            m_EndActionStoryEventProc = null;
            // State is reset before the callback runs, so a callback that starts a new story keeps
            // that story's state and its new end callback.
            m_CurrentStep = 0;
            m_CurrentMatchId = 0;
            if (endAction != null)
            {
                // The callback is cleared before its single call so it cannot fire again on a later
                // end.
                endAction();
            }
        }
        else
        {
            ProcStoryEvent();
        }
    }

    /// <summary>
    /// Returns false as soon as any row of the current match and event type has a step at or above
    /// the current one. With rows for steps 1 to 3, step 3 is not the end but step 4 is.
    /// </summary>
    private bool IsStoryStepEnd()
    {
        for (int i = 0; i < SingletonBehaviour<DBManager>.Instance.MaxStoryEventListCount(); ++i)
        {
            StoryEvent storyEvent = SingletonBehaviour<DBManager>.Instance.GetStoryEventListData(i);
            if (storyEvent.SE_MatchId != m_CurrentMatchId)
                continue;
            if (storyEvent.SE_EventTime != m_CurrentEventType)
                continue;

            if (storyEvent.SE_Step < m_CurrentStep)
                continue;
            return false;
        }

        return true;
    }
    #endregion

    public bool ExecuteProcStart(int matchid, eSE_EVENTTYPE eventType)
    {
        // Any earlier end callback is dropped here, so SetProcEndAction must be called after this
        // method.
        m_EndActionStoryEventProc = null;

        bool bProcStart = false;
        for (int i = 0; i < SingletonBehaviour<DBManager>.Instance.MaxStoryEventListCount(); ++i)
        {
            StoryEvent storyEvent = SingletonBehaviour<DBManager>.Instance.GetStoryEventListData(i);
            if (storyEvent.SE_MatchId != matchid)
                continue;

            if (storyEvent.SE_EventTime != eventType)
                continue;

            // Only step-1 rows start a story. Each matching row adds its own component, and the
            // method returns true if at least one did.
            if (storyEvent.SE_Step != 1)
                continue;

            m_CurrentMatchId        = matchid;
            m_CurrentStep           = storyEvent.SE_Step;
            m_CurrentEventType      = eventType;

            m_ParentCurObject.SetActive(true);

            // The SE_Type enum name must equal the name of an SE_Common subclass, because the
            // component is added by that string and then cast.
            SE_Common seComponent   = (SE_Common)m_ParentCurObject.AddComponent(storyEvent.SE_Type.ToString());
            seComponent.SetStoryEventData(storyEvent);
            seComponent.StartComponent();

            bProcStart = true;
        }

        return bProcStart;
    }

    public void SetProcEndAction(Action EndActionStoryEvent)
    {
        m_EndActionStoryEventProc = EndActionStoryEvent;
    }
    
    #region Story Data Proc

    private void ProcStoryEvent()
    {
        // Destroy this proc tt_common...
        TT_Common[] tt_CommonArray = m_ParentCurObject.GetComponentsInChildren<TT_Common>();
        // TT_Common components under the parent are removed before the new step's rows run.
        foreach (TT_Common deleteTT in tt_CommonArray)
        {
            Destroy(deleteTT);
        }

        // Every row of the current match, step and event type runs, in table order.
        for (int i = 0; i < SingletonBehaviour<DBManager>.Instance.MaxStoryEventListCount(); ++i)
        {
            StoryEvent storyEvent = SingletonBehaviour<DBManager>.Instance.GetStoryEventListData(i);
            if (storyEvent.SE_MatchId != m_CurrentMatchId)
                continue;

            if (storyEvent.SE_Step != m_CurrentStep)
                continue;

            if (storyEvent.SE_EventTime != m_CurrentEventType)
                continue;

            m_CurrentStep = storyEvent.SE_Step;

            SE_Common seComponent = (SE_Common)m_ParentCurObject.AddComponent(storyEvent.SE_Type.ToString());
            seComponent.SetStoryEventData(storyEvent);
            seComponent.StartComponent();
        }
    }

    #endregion


    public GameObject GetObject(string strName)
    {
        // Only direct children are checked, and the first exact name match wins; no match returns
        // null.
        for (int i = 0; i < m_ParentCurObject.transform.childCount; ++i)
        {
            GameObject gameObject = m_ParentCurObject.transform.GetChild(i).gameObject;
            if (string.Equals(strName, gameObject.name))
                return gameObject;
        }

        return null;
    }

    #region Clear
    public void ClearCurrentObject()
    {
        foreach (Transform tf in m_ParentCurObject.transform)
        {
            // Destroy takes effect at frame end, so the rename keeps GetObject from returning
            // these children in the meantime.
            tf.gameObject.name += "(Delete)";
            Destroy(tf.gameObject);
        }
    }

    public void AllClearStoryEventSystem()
    {
        ClearCurrentObject();
        // Destroys the manager's whole game object, not just its children.
        Destroy(SingletonBehaviour<StoryEventManager>.Instance.gameObject);
        Destroy(this);
    }
    #endregion

}
