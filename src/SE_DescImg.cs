/*
 * Story event step that spawns the description image prefab once under the manager's parent at
 * local Z -4, and does nothing if a child named SE_DescImg already exists.
 */
using UnityEngine;

public class SE_DescImg : SE_Common
{
    public override void StartScript()
    {
        m_strObjName = "SE_DescImg";
        GameObject gameObject = SingletonBehaviour<StoryEventManager>.Instance.GetObject(m_strObjName);
        if (gameObject != null)
            return;

        gameObject = Instantiate(Resources.Load("Prefab/Tutorial/TP_DescImg")) as GameObject;
        gameObject.transform.parent = SingletonBehaviour<StoryEventManager>.Instance.m_ParentCurObject.transform;
        gameObject.transform.localPosition = Vector3.back * 4.0f;
        gameObject.transform.localScale = Vector3.one;
        gameObject.name = m_strObjName;
    }
}
