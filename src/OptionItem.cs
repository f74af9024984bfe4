/*
 * One on/off row of the options panel. SetOptionItem sets the localized title, the current state
 * and a change callback, and UpdateOptionItem shows OnObject or OffObject to match. OnClickItem
 * and OffClickItem ignore clicks that would not change the state, so the callback fires only on a
 * real switch and receives the new value.
 */
using UnityEngine;
using System;

public class OptionItem : MonoBehaviour
{
    private Transform m_transform;

    public UILabel LabelTitle;

    public GameObject OnObject;
    public GameObject OffObject;

    private bool ItemOn;

    public void SetOptionItem(string strTitle, bool bOn, Action<bool> ActChange)
    {
        m_transform = transform;

        this.LabelTitle.text = SingletonBehaviour<DBManager>.Instance.GetText(strTitle);
        this.ItemOn = bOn;
        this.ActionChange = ActChange;

        UpdateOptionItem();
    }

    public void UpdateOptionItem()
    {
        OnObject.gameObject.SetActive(ItemOn);
        OffObject.gameObject.SetActive(!ItemOn);
    }

    void OnClickItem()
    {
        if (ItemOn == true)
        {
            return;
        }

        ItemOn = true;
        UpdateOptionItem();

        if (ActionChange != null)
        {
            ActionChange(ItemOn);
        }
    }

    void OffClickItem()
    {
        if (ItemOn == false)
        {
            return;
        }

        ItemOn = false;
        UpdateOptionItem();

        if (ActionChange != null)
        {
            ActionChange(ItemOn);
        }
    }

    private Action<bool> ActionChange;
}
