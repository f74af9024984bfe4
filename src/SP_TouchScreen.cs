/*
 * Advances the running story event by one step whenever ScreenTouch is called.
 */
using UnityEngine;

public class SP_TouchScreen : MonoBehaviour
{
    void ScreenTouch()
    {
        SingletonBehaviour<StoryEventManager>.Instance.SetNextStep();
    }
}
