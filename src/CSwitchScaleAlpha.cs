/*
 * Repeats a cycle of length TotalTime. At SwitchTime it shows the sprite and starts the scale and
 * alpha tweens. At SwitchOffTime it resets the tweens and hides the sprite.
 */
using UnityEngine;


public class CSwitchScaleAlpha : MonoBehaviour
{
    public UISprite SprImg;
    public TweenScale TwScale;
    public TweenAlpha TwAlpha;

    public float TotalTime;     //전체 연출 시간
    public float SwitchTime;    //껐다가 켜지는 간격
    public float LocalTime;

    float SwitchOffTime;        //연출 껐을때
    bool bSwitchOn;

    void Awake()
    {
        // Computed only once here, so later changes to the durations or SwitchTime do not move it.
        // Example: durations of 0.3 and 0.5 with SwitchTime 0.2 give 0.7.
        SwitchOffTime = Mathf.Max(TwScale.duration, TwAlpha.duration) + SwitchTime;

        if (SprImg == null)
            SprImg = transform.GetComponent<UISprite>();

        if (SprImg == null)
            Debug.LogError("CSwitchScaleAlpha Component need UISprite.");
    }

    public void Reset()
    {
        LocalTime = 0;

        TwScale.Reset();
        TwScale.enabled = false;
        TwAlpha.Reset();
        TwAlpha.enabled = false;

        bSwitchOn = false;
    }

    void OnEnable()
    {
        Reset();
    }

    void FixedUpdate()
    {
        LocalTime += Time.fixedDeltaTime;

        // This check comes first, so with TotalTime 1 the cycle restarts at 1s even though the off
        // branch would also match.
        if (LocalTime >= TotalTime && bSwitchOn)
        {
            bSwitchOn = false;
            LocalTime = 0;
        }
        else if (LocalTime >= SwitchTime && bSwitchOn == false)
        {
            bSwitchOn = true;
            SprImg.enabled = true;
            TwScale.enabled = true;
            TwAlpha.enabled = true;
        }
        else if (LocalTime >= SwitchOffTime && bSwitchOn)
        {
            TwScale.Reset();
            TwScale.enabled = false;
            TwAlpha.Reset();
            TwAlpha.enabled = false;
            SprImg.enabled = false;
        }
    }
}
