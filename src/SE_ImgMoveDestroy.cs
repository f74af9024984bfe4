/*
 * Story event step that finds the object named by the row's first text value, plays a position
 * tween found under it backwards, and destroys the object once that tween finishes.
 */
using UnityEngine;

public class SE_ImgMoveDestroy : SE_Common
{
    public override void StartScript()
    {
        string strDestroyObjName = m_StoryEventData.SE_TValue1;
        GameObject gameObject = SingletonBehaviour<StoryEventManager>.Instance.GetObject(strDestroyObjName);
        if( gameObject != null )
        {
            // The rename stops GetObject from returning this object to later steps while it is
            // still animating out.
            gameObject.name += "(Delete)";

            TweenPosition tween = gameObject.GetComponentInChildren<TweenPosition>();
            if(tween != null )
            {
                tween.Play(false);
                tween.Reset();
                tween.onFinished = EndMoveDestory;
            }
        }
    }

    void EndMoveDestory(UITweener tween)
    {
        // Destroys the tween's parent, which is the named object when the tween sits on one of its
        // direct children.
        Destroy(tween.transform.parent.gameObject);
    }
}
