/*
 * Story event step that destroys every object currently shown under the story event manager's
 * parent.
 */
using UnityEngine;

public class SE_AllDestroy : SE_Common
{
    public override void StartScript()
    {
        SingletonBehaviour<StoryEventManager>.Instance.ClearCurrentObject();
    }
}
