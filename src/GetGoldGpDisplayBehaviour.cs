/*
 * Plays a reward popup for gold and GP as a chain of tween callbacks. The background tween fades
 * in the reward objects, and the gold group's fade-in starts timers that make the popup skippable
 * after 0.5 s and close it after 2 s. The root tween's finish deactivates the object. Close starts
 * the root tween and calls the caller's callback at once, while Stop hides everything immediately
 * and drops the callback without calling it.
 */
using System.Collections.Generic;
using UnityEngine;

public class GetGoldGpDisplayBehaviour : MonoBehaviour
{
    public UITweener m_BgTw;

    public GameObject m_InfoParentObj;
    public GameObject m_GoldObj;
    public UILabel m_GoldLabel;
    public GameObject m_GpObj;
    public UILabel m_GpLabel;

    public bool IsCanSkip { get; private set; }

    private bool m_IsInit;

    private List<GameObject> m_MainObjList = new List<GameObject>();
    private System.Action m_OnCloseFunc;

    private void Init()
    {
        // Callbacks are wired once and reused by every Open.
        if (!m_IsInit)
        {
            m_BgTw.onFinished = (tween) => { StartMainObjFadeIn(); };
            m_GoldObj.GetComponent<TweenAlphaGroup>().onFinished = (tween) =>
            {
                Invoke("CanSkip", 0.5f);
                // Gold is always in the fade-in list, so this timer chain starts on every Open.
                Invoke("Close", 2f);
            };
            gameObject.GetComponent<UITweener>().onFinished = (tween) => { gameObject.SetActive(false); };

            m_IsInit = true;
        }
    }

    public void Open(int gold, int gp, System.Action onCloseFunc = null)
    {
        Init();

        IsCanSkip = false;
        m_OnCloseFunc = onCloseFunc;

        gameObject.SetActive(true);
        gameObject.GetComponent<UITweener>().Reset();
        // The fade-in list is rebuilt on every Open.
        m_MainObjList.Clear();

        // 값 반영
        m_GoldLabel.text = 0 < gold ? string.Format("+{0}",
            string.Format(SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward4"), gold)) : string.Empty;
        // An amount of zero or less leaves its label empty; otherwise the localized text gets a +
        // prefix.
        m_GpLabel.text = 0 < gp ? string.Format("+{0}",
            string.Format(SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward6"), gp)) : string.Empty;
        // 구성요소 오픈 정리
        m_GoldObj.SetActive(false);
        m_GpObj.SetActive(false);
        // GP보상이 있을 경우 우선, 그 다음에 GOLD보상일 경우, GOLD의 오픈 위치를 중앙으로 이동시킨다.
        Vector3 infoParentObjPos = Vector3.zero;
        if (0 < gp)
        {
            m_MainObjList.Add(m_GpObj);
        }
        else
        {
            // With no GP only gold is shown, so the parent is shifted by minus gold's x to centre
            // it; gold at x 120 puts the parent at -120.
            infoParentObjPos.x = -m_GoldObj.transform.localPosition.x;
        }
        m_MainObjList.Add(m_GoldObj);
        m_InfoParentObj.transform.localPosition = infoParentObjPos;

        m_BgTw.Play(true);
        m_BgTw.Reset();
    }

    private void StartMainObjFadeIn()
    {
        foreach (GameObject mainObj in m_MainObjList)
        {
            mainObj.SetActive(true);
            foreach (UITweener mainObjTw in mainObj.GetComponentsInChildren<UITweener>())
            {
                mainObjTw.Play(true);
                mainObjTw.Reset();
            }
        }
        CSoundManager.Instance.PlaySound("snd_sell");
    }

    public void Stop()
    {
        if (!gameObject.activeSelf) return;

        // Pending CanSkip and Close timers are cancelled so they cannot fire on the hidden popup.
        CancelInvoke();
        m_OnCloseFunc = null;

        IsCanSkip = false;
        m_BgTw.enabled = false;
        foreach (GameObject mainObj in m_MainObjList)
        {
            if (mainObj.activeSelf)
            {
                foreach (UITweener mainObjTw in mainObj.GetComponentsInChildren<UITweener>())
                {
                    mainObjTw.enabled = false;
                }
                mainObj.SetActive(false);
            }
        }
        gameObject.GetComponent<UITweener>().enabled = false;
        gameObject.SetActive(false);
    }

    private void Close()
    {
        // Cancels the pending 2 s close, so closing by tap does not call the callback a second
        // time.
        CancelInvoke();
        IsCanSkip = false;

        var tw = gameObject.GetComponent<UITweener>();
        tw.Play(true);
        tw.Reset();

        if (m_OnCloseFunc != null)
        {
            m_OnCloseFunc();
        }
    }

    private void CanSkip()
    {
        IsCanSkip = true;
    }

    public void OnClick()
    {
        if (IsCanSkip)
        {
            Close();
        }
    }
}
