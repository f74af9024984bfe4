/*
 * Popup for choosing one of up to six options by checkbox, with a Yes button. Open shows one slot
 * per name and hides the rest. It checks the default slot, then reads the choice into Result. Yes
 * hides the popup and runs the stored callback once.
 */
using UnityEngine;
using System;

public class MsgBoxOptionSelect : MonoBehaviour
{
    /// <summary>
    /// Six slots, so at most six names can be shown.
    /// </summary>
    public GameObject[] OptionItemList = new GameObject[] { null, null, null, null, null, null };
    public UIStaticLabel m_TitleLabel;
    public UIStaticLabel m_YBtnLabel;
    /// <summary>
    /// Index of the first checked option; left unchanged when none is checked.
    /// </summary>
    public int Result;

    protected System.Action m_OnClickYesBtnFunc;

    protected string m_TitleID = string.Empty;
    protected string m_YesTextID = string.Empty;
    
    private void OnEnable()
    {
        CSoundManager.Instance.PlaySound("snd_button_open1");
    }

	private void OnClickYesBtn()
	{
        CSoundManager.Instance.PlaySound("snd_button_confirm");
		// Hidden before the callback runs, so the callback may reopen the popup.
		base.gameObject.SetActive(false);
        
		if (m_OnClickYesBtnFunc != null)
		{
			m_OnClickYesBtnFunc();
            // Cleared after the call, so each Open's callback runs at most once.
            m_OnClickYesBtnFunc = null;
		}
	}

    public void Open(System.Action onClickYesBtnFunc, string title_id, string y_text_id, string[] names, int def)
	{
		base.gameObject.SetActive(true);
		m_OnClickYesBtnFunc = onClickYesBtnFunc;
        m_TitleID = title_id != null ? title_id : string.Empty;
        // A null title becomes empty, and a null Yes text falls back to the standard confirm text.
        m_YesTextID = y_text_id != null ? y_text_id : "ui_ch_button_confirm";
        Render();

        for (int i = 0; i < OptionItemList.Length; ++i)
        {
            if (i >= names.Length)
            {
                OptionItemList[i].SetActive(false);
            }
            else
            {
                OptionItemList[i].SetActive(true);
                if (i == def)
                {
                    OptionItemList[i].GetComponentInChildren<UICheckbox>().isChecked = true;
                }
                // Includes inactive labels, and every label in the slot gets the same name.
                UILabel[] labels = OptionItemList[i].GetComponentsInChildren<UILabel>(true);
                foreach (UILabel label in labels)
                {
                    label.text = names[i];
                }
            }
        }
        OnActivateOption();
	}

    protected virtual void Render()
    {
        // Labels take ids in the form <@id>; subclasses can override how they are drawn.
        m_TitleLabel.SetIdTag(string.Format("<@{0}>", m_TitleID));
        m_YBtnLabel.SetIdTag(string.Format("<@{0}>", m_YesTextID));
    }

    private void OnActivateOption()
    {
        for (int i = 0; i < OptionItemList.Length; ++i )
        {
            UICheckbox check = OptionItemList[i].GetComponentInChildren<UICheckbox>();
            if (check != null && check.isChecked)
            {
                Result = i;
                break;
            }
        }
    }
}
