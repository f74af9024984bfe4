/*
 * Shows a two-button dialog: Open activates it, replaces the three callbacks and fills the labels,
 * and each button handler hides the box before running its callback. While enabled, the box is
 * registered with the back-button manager, which routes the back key to the close handler.
 */
using UnityEngine;
using System;

public class MsgBox2BtnBehaviour : MonoBehaviour
{
    public UILabel m_TitleLabel;
    public UILabel m_DescLabel;
    public UILabel m_1stBtnLabel;
    public UILabel m_2ndBtnLabel;
    public UIButtonMessage m_CloseBtn;

    protected Action m_OnClick1stBtnFunc;
    protected Action m_OnClick2ndBtnFunc;
    protected Action m_OnClickCloseBtnFunc;

    void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);
        CSoundManager.Instance.PlaySound("snd_button_open1");
    }

    void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    /// <summary>
    /// Each handler hides the box before running the callback, so a callback may open another box,
    /// or this one again; since Open replaces the callbacks, a handler from an earlier call does not
    /// fire again.
    /// </summary>
    void OnClickCloseBtn()
    {
        gameObject.SetActive(false);

        if (m_OnClickCloseBtnFunc != null)
        {
            m_OnClickCloseBtnFunc();
        }
    }

    void OnClick1stBtn()
    {
        gameObject.SetActive(false);

        if (m_OnClick1stBtnFunc != null)
        {
            m_OnClick1stBtnFunc();
        }

        // The confirm sound plays after the callback has run.
        CSoundManager.Instance.PlaySound("snd_button_confirm");
    }

    void OnClick2ndBtn()
    {
        gameObject.SetActive(false);

		if (m_OnClick2ndBtnFunc != null)
		{
			m_OnClick2ndBtnFunc ();
		}

        CSoundManager.Instance.PlaySound("snd_button_cancel");
    }

    public void Open(string title, string desc, string btn1stStr, string btn2ndStr, Action onClick1stBtnFunc = null, Action onClick2ndBtnFunc = null, Action onClickCloseBtnFunc = null)
    {
        // Activating first runs OnEnable, which registers the box and plays the open sound, before
        // the new callbacks are stored.
        gameObject.SetActive(true);

        m_OnClick1stBtnFunc = onClick1stBtnFunc;
        m_OnClick2ndBtnFunc = onClick2ndBtnFunc;
        m_OnClickCloseBtnFunc = onClickCloseBtnFunc;

        m_TitleLabel.text = title;
        m_DescLabel.text = desc;
        m_1stBtnLabel.text = btn1stStr;
        m_2ndBtnLabel.text = btn2ndStr;
    }

    public void AppBackButtonClick()
    {
        // The back key is ignored while an assigned close button is hidden; with no close button
        // assigned, it always closes the box.
        if (m_CloseBtn != null && !m_CloseBtn.gameObject.activeSelf)
            return;
        
        OnClickCloseBtn();
    }
}
