/*
 * Story event step that spawns the touch-screen prefab once under the manager's parent, skipping
 * the spawn if a child named SE_TouchScreen already exists.
 */
using UnityEngine;

public class SE_TouchScreen : SE_Common
{
    public override void StartScript()
    {
        m_strObjName = "SE_TouchScreen";
        GameObject gameObject = SingletonBehaviour<StoryEventManager>.Instance.GetObject(m_strObjName);
        if (gameObject != null)
            return;

        gameObject = Instantiate(Resources.Load("Prefab/StoryEvent/SP_TouchScreen")) as GameObject;
        gameObject.transform.parent = SingletonBehaviour<StoryEventManager>.Instance.m_ParentCurObject.transform;
        // Vector3.back gives local Z -1, the same layer as the left and right images.
        gameObject.transform.localPosition = Vector3.back;
        gameObject.transform.localScale = Vector3.one;
        gameObject.name = m_strObjName;
    }
}
