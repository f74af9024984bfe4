/*
 * Generic popup with a list of buttons whose captions and actions are given at Open time. BtnInfo
 * describes one button. Open maps each button object to its BtnInfo and routes its click to
 * OnClickBtn. OnClickBtn runs the button's action and then, if asked, the close callback and hide.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// IsCloseMsgBox defaults to true, so a click closes the popup unless false is passed.
/// </summary>
public class BtnInfo
{
    public BtnInfo(string text, Action onClickFunc = null, bool isCloseMsgBox = true)
    {
        Text = text;
        OnClickFunc = onClickFunc;
        IsCloseMsgBox = isCloseMsgBox;
    }

    public string Text { get; set; }
    public Action OnClickFunc { get; set; }
    public bool IsCloseMsgBox { get; set; }
}

public class MsgBoxMultiBtnBahviour : MonoBehaviour
{
    public UILabel m_TitleLabel;
    public UILabel m_DescLabel;
    public List<UIButton> m_BtnList;
    public List<UILabel> m_BtnLabelList;

    private Action m_OnCloseFunc;
    private Dictionary<GameObject, BtnInfo> m_BtnInfoDic = new Dictionary<GameObject, BtnInfo>();

    /// <summary>
    /// Buttons without a label entry get no mapping, and their clicks do nothing. Every button that
    /// does have a label reads btnInfoList at its index.
    /// </summary>
    public void Open(string title, string desc, Action onCloseFunc, params BtnInfo[] btnInfoList)
    {
        this.gameObject.SetActive(true);

        // Cleared so mappings from the previous Open do not survive.
        m_BtnInfoDic.Clear();
        for (int i = 0; i < m_BtnList.Count; ++i)
        {
            if (m_BtnLabelList.Count > i && m_BtnLabelList[i] != null)
            {
                m_BtnLabelList[i].text = btnInfoList[i].Text;

                GameObject obj = m_BtnList[i].gameObject;
                m_BtnInfoDic.Add(obj, btnInfoList[i]);

                UIButtonMessage btnMsg = obj.GetComponent<UIButtonMessage>();
                // Reuses an existing UIButtonMessage, adding one only when absent.
                if (btnMsg == null) btnMsg = obj.AddComponent<UIButtonMessage>();
                btnMsg.target = base.gameObject;
                btnMsg.functionName = "OnClickBtn";
            }
        }

        m_OnCloseFunc = onCloseFunc;

        m_TitleLabel.text = title;
        m_DescLabel.text = desc;
    }

    void OnClickBtn(GameObject btnObj)
    {
        BtnInfo btnInfo = null;
        m_BtnInfoDic.TryGetValue(btnObj, out btnInfo);

        if (btnInfo != null)
        {
            if (btnInfo.OnClickFunc != null)
                btnInfo.OnClickFunc();

            if (btnInfo.IsCloseMsgBox)
            {
                if (m_OnCloseFunc != null)
                    m_OnCloseFunc();

                this.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Does nothing when already hidden. Passing false hides without the close callback.
    /// </summary>
    public void Close(bool bCallCloseFunc = true)
    {
        if (this.gameObject.activeSelf)
        {
            if (bCallCloseFunc && m_OnCloseFunc != null)
                m_OnCloseFunc();

            this.gameObject.SetActive(false);
        }
    }
}
