/*
 * Blinks a target component like CSwitchOnOff but leaves the object active. After SwitchCount
 * toggles it removes itself if Destory is true, leaving Target in its last state, and at TotalTime
 * it disables Target. Toggles start after DelayTime, which counts down in place.
 */
using UnityEngine;

public class CSwitchOnOff2 : MonoBehaviour
{
    public MonoBehaviour Target;
    public float DelayTime;
    public int SwitchCount;
    public float TotalTime;
    public float TickTime;
    public bool Destory = true;

    float StackTime = 0;
    float LocalTime = 0;
    int Count = 0;
    bool bActive = false;

    void OnEnable()
    {
        LocalTime = 0;
        Count = 0;
        bActive = gameObject.activeSelf;
        StackTime = 0;
    }

    public void SetSwitchOnOff(float fDelayTime, int nCount, float fTotalTime, float fTickTime)
    {
        Target = transform.GetComponent<UISprite>();

        DelayTime = fDelayTime;
        SwitchCount = nCount;
        TotalTime = fTotalTime;
        TickTime = fTickTime;
    }

    void FixedUpdate()
    {
        StackTime += Time.fixedDeltaTime;
        LocalTime += Time.fixedDeltaTime;
        DelayTime -= Time.fixedDeltaTime;

        if (DelayTime < 0 && LocalTime >= TickTime)
        {
            if (Count < SwitchCount)
            {
                LocalTime = 0;

                bActive = !bActive;
                Count++;
                Target.enabled = bActive;
            }
            else
            {
                // With Destory false the component keeps running after the last toggle, and from
                // TotalTime on it disables Target on every step.
                if (Destory)
                {
                    Destroy(this);
                    return;
                }
            }
        }

        if (StackTime >= TotalTime)
        {
            Target.enabled = false;
            if (Destory)
            {
                Destroy(this);
            }
        }
    }
}
