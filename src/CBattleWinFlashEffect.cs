/*
 * Plays a two-stage alpha flash and then calls back. The first tween fades forward and back, then
 * the second tween fades forward and back, with the return taking five times its base duration and
 * using ease-in-out. Each stage is chained through onFinished handlers; each handler resets its
 * tween, swaps or restores from/to, and installs the next handler. Awake must run before Play so
 * the configured values are captured for restoring.
 */
using UnityEngine;
using System;

public class CBattleWinFlashEffect : MonoBehaviour
{
    public TweenAlpha TwAlphaFirst = null;
    public TweenAlpha TwAlphaSecond = null;
    /// <summary>
    /// Configured values captured in Awake. The handlers swap them to reverse a tween and write
    /// them back at the end, so the next Play starts from the same setup.
    /// </summary>
    private float FirstFrom = 0;
    private float FirstTo = 0;
    private float SecondFrom = 0;
    private float SecondTo = 0;
    private float SecondDuration = 0;

    private System.Action EndPlayAction = null;

    void Awake()
    {
        FirstFrom = TwAlphaFirst.from;
        FirstTo = TwAlphaFirst.to;
        SecondFrom = TwAlphaSecond.from;
        SecondTo = TwAlphaSecond.to;
        SecondDuration = TwAlphaSecond.duration;
    }

    /// <summary>
    /// Starts the sequence with only the first tween enabled; EndPlay is called once, after the
    /// second tween's return run finishes.
    /// </summary>
    public void Play(System.Action EndPlay)
    {
        TwAlphaFirst.enabled = true;
        TwAlphaFirst.onFinished = EndFromToFirstAlpha;
        TwAlphaSecond.enabled = false;
        EndPlayAction = EndPlay;
    }

    void EndFromToFirstAlpha(UITweener Tween)
    {
        TwAlphaFirst.Reset();
        TwAlphaFirst.from = FirstTo;
        TwAlphaFirst.to = FirstFrom;
        TwAlphaFirst.onFinished = EndFirstAlpha;
    }

    /// <summary>
    /// Restores and disables the first tween, then sets the second tween's values explicitly before
    /// it starts rather than relying on what it held.
    /// </summary>
    void EndFirstAlpha(UITweener Tween)
    {
        TwAlphaFirst.Reset();
        TwAlphaFirst.from = FirstFrom;
        TwAlphaFirst.to = FirstTo;
        TwAlphaFirst.enabled = false;

        TwAlphaSecond.Reset();
        TwAlphaSecond.enabled = true;
        TwAlphaSecond.from = SecondFrom;
        TwAlphaSecond.to = SecondTo;
        TwAlphaSecond.duration = SecondDuration;
        TwAlphaSecond.onFinished = EndFromToSecondAlpha;
    }

    void EndFromToSecondAlpha(UITweener Tween)
    {
        TwAlphaSecond.Reset();
        TwAlphaSecond.from = SecondTo;
        TwAlphaSecond.to = SecondFrom;
        // The return run of the second tween is slower: a 0.2 s base duration becomes 1.0 s.
        TwAlphaSecond.duration = SecondDuration * 5;
        TwAlphaSecond.method = UITweener.Method.EaseInOut;
        TwAlphaSecond.onFinished = EndSecondAlpha;
    }

    void EndSecondAlpha(UITweener Tween)
    {
        TwAlphaSecond.Reset();
        TwAlphaSecond.from = SecondFrom;
        TwAlphaSecond.to = SecondTo;
        TwAlphaSecond.duration = SecondDuration;
        // The method is set back to Linear, not to whatever the tween had before Play.
        TwAlphaSecond.method = UITweener.Method.Linear;
        TwAlphaSecond.enabled = false;

        TwAlphaFirst.enabled = false;
        TwAlphaSecond.enabled = false;

        if (EndPlayAction != null)
            EndPlayAction();
    }
}
