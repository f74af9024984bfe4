/*
 * Story event step that shows the right image from the row's first text value. It refreshes an
 * existing SE_ImgRight child or else spawns the prefab under the manager's parent at local Z -1.
 */
using UnityEngine;

public class SE_ImgRight : SE_Common
{
    public override void StartScript()
    {
        m_strObjName = "SE_ImgRight";
        GameObject gameObject = SingletonBehaviour<StoryEventManager>.Instance.GetObject(m_strObjName);
        if (gameObject != null)
        {
            // The existing image object is kept, so only its content changes between steps.
            gameObject.GetComponent<TP_ImgRight>().SetImgRight(m_StoryEventData.SE_TValue1);
            return;
        }

        gameObject = Instantiate(Resources.Load("Prefab/Tutorial/TP_ImgRight")) as GameObject;
        gameObject.transform.parent = SingletonBehaviour<StoryEventManager>.Instance.m_ParentCurObject.transform;
        gameObject.transform.localPosition = Vector3.back * 1.0f;
        gameObject.transform.localScale = Vector3.one;
        gameObject.name = m_strObjName;

        gameObject.GetComponent<TP_ImgRight>().SetImgRight(m_StoryEventData.SE_TValue1);
    }
}
