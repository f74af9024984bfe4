/*
 * Shows an ATB decrease number rising in two stages. A position tween and an alpha tween move it
 * from below to the center, then the center-to-up tweens take over. Their end disables all four
 * tweens and hides the object.
 */
using UnityEngine;

public class CEffectByBlock : MonoBehaviour 
{
    public TweenPosition DownToCenterTwPos = null;
    public TweenPosition CenterToUpTwPos = null;
    public TweenAlpha DownToCenterTwAlpha = null;
    public TweenAlpha CenterToUpTwAlpha = null;
    public UILabel LabelATB = null;

    public void SetEffect(int nDecATB)
    {
        LabelATB.text = nDecATB.ToString();

        DownToCenterTwPos.Reset();
        DownToCenterTwPos.Play(true);
        DownToCenterTwPos.onFinished = EndDownToCenter;
        CenterToUpTwPos.enabled = false;

        DownToCenterTwAlpha.Reset();
        DownToCenterTwAlpha.Play(true);
        CenterToUpTwAlpha.enabled = false;
    }

    /// <summary>
    /// Triggered by the first position tween only; the second alpha tween starts here whatever the
    /// first alpha tween's progress.
    /// </summary>
    private void EndDownToCenter(UITweener tween)
    {
        DownToCenterTwPos.enabled = false;
        CenterToUpTwPos.Reset();
        CenterToUpTwPos.Play(true);
        CenterToUpTwPos.onFinished = EndCenterToUp;

        DownToCenterTwAlpha.enabled = false;
        CenterToUpTwAlpha.Reset();
        CenterToUpTwAlpha.Play(true);
    }

    private void EndCenterToUp(UITweener tween)
    {
        DownToCenterTwPos.enabled = false;
        CenterToUpTwPos.enabled = false;

        DownToCenterTwAlpha.enabled = false;
        CenterToUpTwAlpha.enabled = false;

        tween.gameObject.SetActive(false);
    }
}
