/*
 * Shows the increase amounts as a two-stage popup. SetEffect fills the labels and starts the
 * bottom-to-center move and fade. When that position tween finishes, EndDownToCenter switches to
 * the center-to-top pair. When that pair's position tween finishes, EndCenterToUp turns everything
 * off and hides the object.
 */
using UnityEngine;

public class CEffectByPass : MonoBehaviour
{
    public TweenPosition    DownToCenterTwPos;
    public TweenPosition    CenterToUpTwPos;

    public TweenAlpha       DownToCenterTwAlpha;
    public TweenAlpha       CenterToUpTwAlpha;

    public UILabel          LabelATK;
    public UILabel          LabelAG;

    /// <summary>
    /// Calling this mid-animation restarts from the first stage: both first-stage tweens are reset,
    /// and the second pair is disabled.
    /// </summary>
    public void SetEffect(int nIncAG, int nIncATK)
    {
        LabelAG.text    = "+" + nIncAG;
        LabelATK.text   = "+" + nIncATK;

        this.DownToCenterTwPos.Reset();
        this.DownToCenterTwPos.Play(true);
        // Only the position tween's finish moves the sequence on, because the alpha tweens never
        // get a finish callback.
        this.DownToCenterTwPos.onFinished = EndDownToCenter;

        this.CenterToUpTwPos.enabled = false;

        this.DownToCenterTwAlpha.Reset();
        this.DownToCenterTwAlpha.Play(true);
        this.CenterToUpTwAlpha.enabled = false;
    }

    void EndDownToCenter(UITweener tween)
    {
        this.DownToCenterTwPos.enabled = false;

        this.CenterToUpTwPos.Reset();
        this.CenterToUpTwPos.Play(true);
        this.CenterToUpTwPos.onFinished = EndCenterToUp;

        this.DownToCenterTwAlpha.enabled = false;

        this.CenterToUpTwAlpha.Reset();
        this.CenterToUpTwAlpha.Play(true);
    }

    void EndCenterToUp(UITweener tween)
    {
        this.DownToCenterTwPos.enabled      = false;
        this.CenterToUpTwPos.enabled        = false;

        this.DownToCenterTwAlpha.enabled    = false;
        this.CenterToUpTwAlpha.enabled      = false;

        // The tween passed in is the second-stage position tween, so the object carrying it is the
        // one deactivated.
        tween.gameObject.SetActive(false);
    }
}
