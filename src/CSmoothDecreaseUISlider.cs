/*
 * Lowers a UISlider from a start value to a goal. SetParam shows the start value at once, and
 * FixedUpdate keeps it through the delay, then moves linearly over the remaining time. At
 * TotalTime it runs the end action, sets the goal and removes this component. If the value reaches
 * zero or below while an empty action is set, the run ends early.
 */
using UnityEngine;

public class CSmoothDecreaseUISlider : MonoBehaviour
{
    UISlider ProgressBar;

    public float DelayTime;   //이벤트 발생 시간
    public float TotalTime;   //총 이벤트 시간
    public float StartValue;
    public float GoalValue;

    System.Action EmptyGageAction;
    System.Action EndDecreaseAction;

    float LocalTime = 0;
    float DecTime = 0;          //이벤트 발생 후 전체 시간
    float DecValue = 0;         //증감값

    void Awake()
    {
        ProgressBar = transform.GetComponent<UISlider>();
    }

    public void SetParam(float fStartValue, float fGoalValue, float fTotalTime, float fDelayTime)
    {
        StartValue = fStartValue;
        GoalValue = fGoalValue;
        DecValue = fGoalValue - fStartValue;
        TotalTime = fTotalTime;
        DelayTime = fDelayTime;
        DecTime = TotalTime - DelayTime;

        ProgressBar.sliderValue = fStartValue;
	}

    public void SetEndAction(System.Action FullAction, System.Action EndAction)
    {
        EmptyGageAction = FullAction;
        EndDecreaseAction = EndAction;
    }

    void FixedUpdate()
    {
        LocalTime += Time.fixedDeltaTime;

        if (LocalTime >= TotalTime)
        {
            // The end action runs before the goal value is written.
            if (EndDecreaseAction != null)
                EndDecreaseAction();

            ProgressBar.sliderValue = GoalValue;

            if (ProgressBar.sliderValue <= 0 && EmptyGageAction != null)
            {
                EmptyGageAction();
            }
            Destroy(this);
            return;
        }


        if (LocalTime >= DelayTime)
        {
            // Example: going from 0.8 to 0.2 with total 2s and delay 0.5s, at 1.25s this gives
            // -0.6 / 1.5 * 0.75 = -0.3, so 0.5 is shown.
            ProgressBar.sliderValue = StartValue + ((DecValue / DecTime) * (LocalTime - DelayTime));
        }

        if (ProgressBar.sliderValue <= 0 && EmptyGageAction != null)
        {
            EmptyGageAction();
            Destroy(this);
        }
    }
}
