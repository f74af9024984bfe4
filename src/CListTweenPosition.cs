/*
 * Plays a list of TweenPosition components one after another. Start runs the first one, and each
 * finish callback disables the current tween and starts the next until the list ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class CListTweenPosition : MonoBehaviour
{
    public List<TweenPosition> TwPosList = new List<TweenPosition>();
    private int nIndex = 0;

    void Awake()
    {

    }

    /// <summary>
    /// Start runs only once per component, so this resets every tween without restarting the chain.
    /// </summary>
    void OnEnable()
    {
        foreach (TweenPosition Tween in TwPosList)
        {
            Tween.Reset();
            Tween.enabled = false;
        }
    }

    void Start()
    {
        nIndex = 0;
        if (TwPosList.Count > 0)
        {
            TwPosList[nIndex].Reset();
            TwPosList[nIndex].enabled = true;
            TwPosList[nIndex].onFinished = EndOnFinished;
        }
    }

    void EndOnFinished(UITweener Tween)
    {
        TwPosList[nIndex].enabled = false;

        nIndex++;

        if (TwPosList.Count > nIndex)
        {
            TwPosList[nIndex].Reset();
            TwPosList[nIndex].enabled = true;
            TwPosList[nIndex].onFinished = EndOnFinished;
        }
    }
}
