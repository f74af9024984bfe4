/*
 * Blinks a target component by toggling its enabled flag every TickTime seconds after a delay, up
 * to SwitchCount toggles, and then deactivates the object. TotalTime caps the whole run. The
 * component removes itself at the end when Destory is true.
 */
using UnityEngine;

public class CSwitchOnOff : MonoBehaviour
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
        // A component is enabled only on an active object, so this starts true and the first
        // toggle disables Target.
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
        // DelayTime is counted down in place, so re-enabling does not restore the delay.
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
                gameObject.SetActive(false);
                if (Destory)
                {
                    Destroy(this);
                    return;
                }
            }
        }

        if (StackTime >= TotalTime)
        {
            gameObject.SetActive(false);
            if (Destory)
            {
                Destroy(this);
            }
        }
    }
}
