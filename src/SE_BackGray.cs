/*
 * Story event step that shows a gray backdrop. It spawns the prefab under the manager's
 * current-object parent only when no child there already carries its name.
 */
using UnityEngine;

public class SE_BackGray : SE_Common
{
    public override void StartScript()
    {
        m_strObjName = "SE_BackGray";
        GameObject gameObject = SingletonBehaviour<StoryEventManager>.Instance.GetObject(m_strObjName);
        if (gameObject != null)
            return;

        gameObject = Instantiate(Resources.Load("Prefab/Tutorial/TP_BackGray")) as GameObject;
        gameObject.transform.parent = SingletonBehaviour<StoryEventManager>.Instance.m_ParentCurObject.transform;
        // Local Z is 0, while the other tutorial layers sit between -1 and -5.
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localScale = Vector3.one;
        gameObject.name = m_strObjName;        
    }
}
