/*
 * PVP entry confirmation. Open stores a callback that only the Yes button runs, after hiding.
 * Close and the back button hide without running it.
 */
using UnityEngine;
using System;

public class MsgBoxPVPEnter : MonoBehaviour
{
    private System.Action m_OnClickYesBtnFunc;

    private bool m_IsCallFuncWhenClose = false;

    private void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);
        // Plays the opening sound each time it is shown.
        CSoundManager.Instance.PlaySound("snd_button_open1");
    }

    private void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    private void OnClickCloseBtn()
    {
        this.gameObject.SetActive(false);
    }

    private void OnClickYesBtn()
    {
        CSoundManager.Instance.PlaySound("snd_button_confirm");
        m_IsCallFuncWhenClose = false;
        // Hidden before the callback runs, so the callback can open other popups.
        this.gameObject.SetActive(false);
        if (m_OnClickYesBtnFunc != null)
        {
            m_OnClickYesBtnFunc();
        }
    }

    public void Open(System.Action ActionClickYesBtn)
    {
        this.gameObject.SetActive(true);
        m_OnClickYesBtnFunc = ActionClickYesBtn;
    }

    #region 뒤로가기
    public void AppBackButtonClick()
    {
        OnClickCloseBtn();
    }
    #endregion
}
