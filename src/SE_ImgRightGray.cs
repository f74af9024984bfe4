/*
 * Story event step that shows the gray right image from the row's first text value. It refreshes
 * an existing SE_ImgRightGray child or else spawns the prefab under the manager's parent at local
 * Z -2.
 */
using UnityEngine;

public class SE_ImgRightGray : SE_Common
{
    public override void StartScript()
    {
        m_strObjName = "SE_ImgRightGray";
        GameObject gameObject = SingletonBehaviour<StoryEventManager>.Instance.GetObject(m_strObjName);
        if (gameObject != null)
        {
            // The existing image object is kept, so only its content changes between steps.
            gameObject.GetComponent<TP_ImgRightGray>().SetImgRightGray(m_StoryEventData.SE_TValue1);
            return;
        }

        gameObject = Instantiate(Resources.Load("Prefab/Tutorial/TP_ImgRightGray")) as GameObject;
        gameObject.transform.parent = SingletonBehaviour<StoryEventManager>.Instance.m_ParentCurObject.transform;
        gameObject.transform.localPosition = Vector3.back * 2.0f;
        gameObject.transform.localScale = Vector3.one;
        gameObject.name = m_strObjName;

        gameObject.GetComponent<TP_ImgRightGray>().SetImgRightGray(m_StoryEventData.SE_TValue1);
    }
}
