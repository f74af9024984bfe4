/*
 * Shows the result of a plus bonus attempt through chained tween callbacks. The background tween
 * fades in the success or failure object, and that object's group fade starts the value label's
 * alpha tween. When the label tween finishes, Close plays the root tween and calls the caller's
 * callback, and the root tween's finish deactivates the object.
 */
using System.Text;
using UnityEngine;

public class PlusBonusResultEffectBehaviour : MonoBehaviour
{
    public UITweener m_BgTw;

    public GameObject m_SuccessObj;
    public GameObject m_FailObj;
    public UILabel m_ValueLabel;

    private bool m_IsInit;

    private GameObject m_MainObj;
    private System.Action m_OnCloseFunc;

    private void Init()
    {
        if (!m_IsInit)
        {
            m_BgTw.onFinished = (tween) => { StartMainObjFadeIn(); };
            m_SuccessObj.GetComponent<TweenAlphaGroup>().onFinished = (tween) => { StartValueLabelFlicker(); };
            m_FailObj.GetComponent<TweenAlphaGroup>().onFinished = (tween) => { StartValueLabelFlicker(); };
            // The label starts empty and fully transparent; this setup happens only on the first
            // Open.
            m_ValueLabel.text = string.Empty;
            m_ValueLabel.alpha = 0f;
            m_ValueLabel.GetComponent<TweenAlpha>().onFinished = (tween) => { Close(); };
            gameObject.GetComponent<UITweener>().onFinished = (tween) => { gameObject.SetActive(false); };

            m_IsInit = true;
        }
    }

    public void Open(EnchantTap.PlusBonusResultInfo info, System.Action onCloseFunc = null)
    {
        // An untried result shows nothing, and the callback is never called.
        if (!info.IsTried) return;

        Init();

        m_OnCloseFunc = onCloseFunc;

        gameObject.SetActive(true);
        gameObject.GetComponent<UITweener>().Reset();

        bool isSuccess = info.IsTrySuccess;
        m_SuccessObj.SetActive(false);
        m_FailObj.SetActive(false);
        m_MainObj = isSuccess ? m_SuccessObj : m_FailObj;
        SetValueLabel(info);
        // The label stays hidden until the result object's fade finishes.
        m_ValueLabel.gameObject.SetActive(false);

        m_BgTw.Play(true);
        m_BgTw.Reset();
    }

    private void StartMainObjFadeIn()
    {
        m_MainObj.SetActive(true);
        foreach (var tween in m_MainObj.GetComponentsInChildren<UITweener>())
        {
            tween.Play(true);
            tween.Reset();
        }
    }

    private void StartValueLabelFlicker()
    {
        m_ValueLabel.gameObject.SetActive(true);
        var tween = m_ValueLabel.GetComponent<TweenAlpha>();
        tween.Play(true);
        tween.Reset();
    }

    /// <summary>
    // 결과에 대한 수치를 반영
    /// </summary>
    private void SetValueLabel(EnchantTap.PlusBonusResultInfo info)
    {
        // A failed attempt shows no values.
        if (!info.IsTrySuccess) m_ValueLabel.text = string.Empty;
        else
        {
            StringBuilder sb = new StringBuilder();
            BuildValueText(sb, "ui_ch_array_pow", info.POWPlusCnt);
            BuildValueText(sb, "ui_ch_array_tec", info.TECPlusCnt);
            BuildValueText(sb, "ui_ch_array_phy", info.PHYPlusCnt);
            BuildValueText(sb, "ui_ch_array_spd", info.SPDPlusCnt);
            m_ValueLabel.text = sb.ToString();
        }
    }

    private void BuildValueText(StringBuilder sb, string titleTxtID, int val)
    {
        if (val > 0)
        {
            // Stats with a count of 0 are skipped and the rest are separated by spaces; POW 2 and
            // SPD 1 give the POW text +2, then the SPD text +1.
            if (sb.Length > 0) sb.Append(' ');
            sb.AppendFormat("{0} +{1}", SingletonBehaviour<DBManager>.Instance.GetText(titleTxtID), val);
        }
    }

    public void Close()
    {
        var tw = gameObject.GetComponent<UITweener>();
        tw.Play(true);
        tw.Reset();

        if (m_OnCloseFunc != null)
        {
            m_OnCloseFunc();
        }
    }
}
