/*
 * Shows the gift box button in one of three states, from CashPriceManager data: none left, waiting
 * on a cooldown shown as a countdown, or openable with the remaining count. Refresh hides the
 * object when gift box info is invalid. Otherwise it computes the state and, while waiting, starts
 * a coroutine that recomputes it every fixed update until the state changes. OnDisable stops that
 * coroutine and OnEnable restarts it if the state is still WAIT.
 */
using System.Collections;

using UnityEngine;

/// <summary>
/// 기프트 박스 UI Behaviour.
/// </summary>
public class GiftBoxBehaviour : MonoBehaviour
{
    private enum eGiftBoxState
    {
        NONE,
        WAIT,
        CAN_OPEN, // 전부 오픈 가능.
    }

    /// <summary>
    /// Denominator in the openable label; for example, 3 left shows 3/10.
    /// </summary>
    private const int MAX_GIFT_CNT = 10;

    public UISprite m_Background;
    public TweenAlpha m_Eff;
    public UILabel m_InfoLabel;

    private eGiftBoxState m_State;

    public void Refresh()
    {
        StopAllCoroutines();

        gameObject.SetActive(Singleton<CashPriceManager>.Instance.IsGiftBoxInfoValid);

        if (!Singleton<CashPriceManager>.Instance.IsGiftBoxInfoValid)
        {
            return;
        }

        UpdateState();

        // Coroutines cannot start on an inactive object, hence the activeInHierarchy check;
        // OnEnable covers a later activation.
        if (m_State == eGiftBoxState.WAIT && gameObject.activeInHierarchy)
        {
            StartCoroutine(UpdateTmRoutine());
        }
    }

    public void OnDisable()
    {
        StopAllCoroutines();
    }

    public void OnEnable()
    {
        if (m_State == eGiftBoxState.WAIT)
        {
            StartCoroutine(UpdateTmRoutine());
        }
    }

    public void Stop()
    {
        StopAllCoroutines();
        gameObject.SetActive(false);
    }

    // 오픈하려는 버튼을 눌렀을 때.
    private void OnClickGiftBox()
    {
        // With nothing left, the buy box opens; in WAIT or CAN_OPEN, the open box opens.
        if (m_State == eGiftBoxState.NONE)
        {
            MsgBoxManager.Instance.MsgBoxBuyGiftBox.Open();
        }
        else
        {
            MsgBoxManager.Instance.MsgBoxOpenGiftBox.Open();
        }
    }

    private IEnumerator UpdateTmRoutine()
    {
        while (true)
        {
            yield return new WaitForFixedUpdate();

            UpdateState();

            if (m_State != eGiftBoxState.WAIT)
            {
                break;
            }
        }
    }

    private void UpdateState()
    {
        var tsCooldown = Singleton<CashPriceManager>.Instance.GiftBoxCooldownTm - System.DateTime.Now;

        // The remaining count is checked before the cooldown: zero remaining means NONE even
        // during a cooldown. Otherwise, a positive cooldown means WAIT.
        if (Singleton<CashPriceManager>.Instance.GiftBoxRemainCnt <= 0 || tsCooldown.TotalSeconds > 0f)
        {
            m_Eff.enabled = false;
            m_Eff.gameObject.SetActive(false);

            m_Background.GetComponent<UISpriteAnimation>().enabled = false;
            m_Background.spriteName = "giftBox_normal";
            m_Background.MakePixelPerfect();

            if (Singleton<CashPriceManager>.Instance.GiftBoxRemainCnt <= 0)
            {
                m_InfoLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_giftbox_title");
                m_State = eGiftBoxState.NONE;
            }
            else
            {
                // Countdown format; for example, 1 h 5 min 3 s left shows 1:05:03.
                m_InfoLabel.text = string.Format("{0}:{1:d2}:{2:d2}", tsCooldown.Hours, tsCooldown.Minutes, tsCooldown.Seconds);
                m_State = eGiftBoxState.WAIT;
            }
        }
        else
        {
            m_Eff.gameObject.SetActive(true);
            m_Eff.Play(true);
            m_Eff.Reset();

            UISpriteAnimation spriteAnim = m_Background.GetComponent<UISpriteAnimation>();
            spriteAnim.enabled = true;
            spriteAnim.Reset();

            m_InfoLabel.text = string.Format("{0}/{1}"
                                             , Singleton<CashPriceManager>.Instance.GiftBoxRemainCnt
                                             , MAX_GIFT_CNT);
            // Openable state: the glow and sprite animation are restarted and the label shows
            // remaining over MAX_GIFT_CNT.
            m_State = eGiftBoxState.CAN_OPEN;
        }
    }
}
