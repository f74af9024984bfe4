/*
 * Story event step that shows the right description panel with the row's two text values. It
 * spawns the prefab under the manager's parent only when no child named SE_DescRight exists, then
 * fills it.
 */
using UnityEngine;

public class SE_DescRight : SE_Common
{
	public override void StartScript()
	{
        m_strObjName = "SE_DescRight";
        GameObject gameObject = SingletonBehaviour<StoryEventManager>.Instance.GetObject(m_strObjName);
        if (gameObject != null)
        {
            gameObject.GetComponent<TP_DescRight>().SetDescRight(m_StoryEventData.SE_TValue1, m_StoryEventData.SE_TValue2);
            // Reusing the live panel keeps one instance across steps, refilled with each row's
            // text.
            return;
        }

        gameObject = Instantiate(Resources.Load("Prefab/Tutorial/TP_DescRight")) as GameObject;
        gameObject.transform.parent = SingletonBehaviour<StoryEventManager>.Instance.m_ParentCurObject.transform;
        gameObject.transform.localPosition = Vector3.back * 5.0f;
        gameObject.transform.localScale = Vector3.one;
        gameObject.name = m_strObjName;

        gameObject.GetComponent<TP_DescRight>().SetDescRight(m_StoryEventData.SE_TValue1, m_StoryEventData.SE_TValue2);
	}
}
