/*
 * Plays the shoot card animation. SetShootInfo shows the element marker for the card and starts a
 * chain of three position tweens: DownToCenter, CharacterMove, then CenterToTop. Each tween
 * disables itself and enables the next, and the last one calls the stored end action.
 */
using UnityEngine;
using System;

public class CBattleShoot : MonoBehaviour 
{
    private Transform m_transform = null;

    public TweenPosition TwPosDownToCenter;
    public TweenPosition TwPosCenterToTop;
    public TweenPosition TwPosCharacterMove;
    public float CardMoveTotalTime = 0f;

    private System.Action m_EndBattleShoot;

    void Awake()
    {
        m_transform = transform;

        // Sum of all three tweens' delays and durations, computed once in Awake.
        CardMoveTotalTime = TwPosDownToCenter.delay + TwPosDownToCenter.duration + TwPosCenterToTop.delay + TwPosCenterToTop.duration + TwPosCharacterMove.delay + TwPosCharacterMove.duration;
    }

    public void SetShootInfo(Card CardInfo, System.Action EndShoot)
    {
        UITexture Texture = m_transform.Find("PanelTexture").Find("Texture").GetComponent<UITexture>();

        for (int i = 0; i < 5; i++)
        {
            GameObject goElement = m_transform.Find(string.Format("Element{0}", i)).gameObject;

            // Element values are one-based: Ch_Element 3 activates Element2, and a value outside 1
            // to 5 activates none.
            int nAttribute = (int)CardInfo.data.CharInfo.Ch_Element - 1;

            if (nAttribute == i)
                goElement.SetActive(true);
            else
                goElement.SetActive(false);
        }

        m_EndBattleShoot = EndShoot;

        PlayBattleShoot();
    }
	
    public void PlayBattleShoot()
    {
        InitTweenPosition();
        SetCardMove();
    }

    private void InitTweenPosition()
    {
        TwPosDownToCenter.Reset();
        TwPosCenterToTop.Reset();
        TwPosCharacterMove.Reset();
    }

    private void SetCardMove()
    {
        TwPosDownToCenter.enabled = true;
        // Only the first tween is enabled here; the others start from the finished callbacks.
        TwPosDownToCenter.onFinished = EndDownToCenter;
    }

    private void EndDownToCenter(UITweener Tween)
    {
        Tween.enabled = false;

        TwPosCharacterMove.enabled = true;
        TwPosCharacterMove.onFinished = EndCharacterMove;
    }

    private void EndCharacterMove(UITweener Tween)
    {
        Tween.enabled = false;

        TwPosCenterToTop.enabled = true;
        TwPosCenterToTop.onFinished = EndCenterToTop;
    }

    private void EndCenterToTop(UITweener Tween)
    {
        Tween.enabled = false;

        if (m_EndBattleShoot != null) m_EndBattleShoot();
    }
}
