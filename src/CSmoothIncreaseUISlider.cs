/*
 * Raises a UISlider from a start value to a goal. SetParam shows the start value at once, and
 * FixedUpdate keeps it through the delay, then moves linearly over the remaining time. At
 * TotalTime it runs the end action, sets the goal and removes this component. If the value reaches
 * 1 or more while a full action is set, the run ends early.
 */
using UnityEngine;

public class CSmoothIncreaseUISlider : MonoBehaviour
{
    UISlider ProgressBar;

    public float DelayTime;   //이벤트 발생 시간
    public float TotalTime;   //총 이벤트 시간
    public float StartValue;
    public float GoalValue;

    System.Action FullGageAction;
    System.Action EndIncreaseAction;

    float LocalTime = 0;
    float IncTime = 0;          //이벤트 발생 후 전체 시간
    float IncValue = 0;         //증감값

    void Awake()
    {
        ProgressBar = transform.GetComponent<UISlider>();
    }

    public void SetParam(float fStartValue, float fGoalValue, float fTotalTime, float fDelayTime)
    {
        StartValue = fStartValue;
        GoalValue = fGoalValue;
        IncValue = fGoalValue - fStartValue;
        TotalTime = fTotalTime;
        DelayTime = fDelayTime;
        IncTime = TotalTime - DelayTime;

        ProgressBar.sliderValue = fStartValue;
    }

    public void SetEndAction(System.Action FullAction, System.Action EndAction = null)
    {
        FullGageAction = FullAction;
        EndIncreaseAction = EndAction;
    }

    void FixedUpdate()
    {
        LocalTime += Time.fixedDeltaTime;

        if (LocalTime >= TotalTime)
        {
            // The end action runs before the goal value is written.
            if (EndIncreaseAction != null)
                EndIncreaseAction();

            ProgressBar.sliderValue = GoalValue;

            if (ProgressBar.sliderValue >= 1f && FullGageAction != null)
            {
                FullGageAction();
            }
            Destroy(this);
            return;
        }


        if (LocalTime >= DelayTime)
        {
            // Example: going from 0.2 to 1.0 with total 1s and no delay, at 0.5s this gives 0.8 /
            // 1 * 0.5 = 0.4, so 0.6 is shown.
            ProgressBar.sliderValue = StartValue + ((IncValue / IncTime) * (LocalTime - DelayTime));
        }

        // This check also runs during the delay, so a start value of 1 or more fires the full
        // action on the first step.
        if (ProgressBar.sliderValue >= 1f && FullGageAction != null)
        {
            FullGageAction();
            Destroy(this);
        }
    }
}
