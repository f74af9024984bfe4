/*
 * Shows the lose popup, saves its "don't show again" checkbox under the "StrengthMethod"
 * PlayerPrefs key, and on close runs the callback given to ShowLosePopup.
 */
using System;

using UnityEngine;

public class BattleLosePopup : MonoBehaviour
{
    public UICheckbox m_DontShowBtn;
    private Action m_ActClose;

    void Awake()
    {
        m_DontShowBtn.isChecked = false;
    }

    public void ShowLosePopup(Action ActionClose)
    {
        m_ActClose = ActionClose;
    }

    void OnActivate()
    {
        int nGuideCheck = m_DontShowBtn.isChecked ? 1 : 0;
        PlayerPrefs.SetInt("StrengthMethod", nGuideCheck);
    }
    void CloseBtnClick()
    {
        gameObject.SetActive(false);

        if (m_ActClose != null)
            m_ActClose();
    }
}
