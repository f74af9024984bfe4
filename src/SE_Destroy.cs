/*
 * Story event step that destroys the current object named by the row's first text value; when no
 * child has that name, nothing happens.
 */
using UnityEngine;

public class SE_Destroy : SE_Common
{
    public override void StartScript()
    {
        string strDestroyObjName = m_StoryEventData.SE_TValue1;
        GameObject gameObject = SingletonBehaviour<StoryEventManager>.Instance.GetObject(strDestroyObjName);
        if (gameObject != null)
        {
            // Destroy only takes effect at frame end, so the rename stops GetObject from finding
            // the object again in the meantime.
            gameObject.name += "(Delete)";
            Destroy(gameObject);
        }
    }
}
