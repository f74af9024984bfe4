/*
 * Manages a sell tab. Clicking cards in m_CardListUI copies them into a fixed row of selection
 * slots kept packed from index 0, and the expected gold and GP totals follow every addition and
 * removal. Selling sends the handles of the filled slots to the server. OnRecvSell then plays the
 * reward display with the totals, clears the slots and reloads the list. A full-screen cover
 * routes clicks to the reward display until it closes, and enabling or disabling the tab resets
 * the selection.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SellTap : MonoBehaviour
{
    /// <summary>
    /// Set in Start and cleared in OnDestroy, so it is null before the first Start runs.
    /// </summary>
    public static SellTap Instance { get; private set; }

    // 타입별 리스트
    public CardListUI m_CardListUI;
    public GameObject m_NoticeBarObj;

    public UIButton m_SellBtn;
    public UIButton m_ClearBtn;

    public UILabel m_ExpectedGoldLabel;
    public UILabel m_ExpectedGpLabel;

    public List<CardListUIContentCopy> m_ContentList;

    // 효과
    public GetGoldGpDisplayBehaviour m_GetGoldGpDisplay; // 골드 gp
    public GameObject m_DefaultGoldDisplayObj;
    public UIButtonMessage m_ScreenCoverBtnMsg;

    public UILabel m_NoticeBarLabel;
    public UILabel m_SellBtnLabel;
    public UILabel m_ClearBtnLabel;

    /// <summary>
    /// Index of the next free slot, which equals the number of filled slots; a slot's SelectNum is
    /// its index plus one.
    /// </summary>
    private int m_CurIdx;

    private int m_ExpectedGold;
    private int m_ExpectedGp;

    public int ExpectedGold
    {
        get { return m_ExpectedGold; }
        set
        {
            m_ExpectedGold = value;
            // The label is updated on every assignment, so += and -= keep it in step with the
            // total.
            m_ExpectedGoldLabel.text = UIUtil.ConvertToNumStrWithComma(value);
        }
    }

    public int ExpectedGp
    {
        get { return m_ExpectedGp; }
        set
        {
            m_ExpectedGp = value;
            m_ExpectedGpLabel.text = UIUtil.ConvertToNumStrWithComma(value);
        }
    }


    void OnDestroy()
    {
        Instance = null;
    }

    void OnEnable()
    {
        // Points the list's clicks at this tab each time the tab is enabled.
        m_CardListUI.OnClickContentFunc = OnClickListContent;

        Clear(true);

        m_DefaultGoldDisplayObj.SetActive(false);
        m_CardListUI.CheckUsingAtFormationAndFavorite();
    }

    public void OnRefreshFavorite()
    {
        for (int i = 0; i < m_ContentList.Count; i++)
        {
            InvenCard card = m_ContentList[i].CardInfo;
            // Slots are packed, so the first empty one ends the scan.
            if (card == null)
                break;

            if (card.Favorite == 1)
            {
                // Only the first favorite card found is removed on each call.
                Remove(i);
                break;
            }
        }
        m_CardListUI.CheckSelectedAndFavorite();
    }

    void Start()
    {
        Instance = this;

        m_NoticeBarLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_guide_sell");
        m_SellBtnLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_menu_sell");
        m_ClearBtnLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_sell_unselect");
    }

    void OnDisable()
    {
        // Hiding the tab resets the slots and totals and shuts down the reward display and its
        // screen cover.
        Clear(true);

        m_GetGoldGpDisplay.Stop();
        ScreenCoverOff();

        m_DefaultGoldDisplayObj.SetActive(true);

        m_CardListUI.UncheckAll();
    }

    void Clear(bool isInit = false)
    {
        for (int i = 0; i < m_ContentList.Count; i++)
        {
            m_ContentList[i].Clear();
        }

        m_CurIdx = 0;
        SetNoticeBarMode(true, isInit);

        ExpectedGold = 0;
        ExpectedGp = 0;
    }

    void OnClickListContent(CardListUIContent listContent)
    {
        // A card marked used cannot be added, but a used card that is already selected can still
        // be removed.
        if (listContent.IsUsed && listContent.SelectNum == 0)
            return;

        if (listContent.SelectNum != 0)
        {
            // SelectNum is 1-based, so SelectNum 3 removes slot 2.
            Remove(listContent.SelectNum - 1);
        }
        else
        {
            PutIn(listContent);
        }
    }

    void PutIn(CardListUIContent listContent)
    {
        // Cards whose character is the main character are refused with a notice.
        if (listContent.CardInfo.CharInfo.IsMainCharacter)
        {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_ch_menu_sell_hero_title", "ui_ch_menu_sell_hero");
            return;
        }

        // When every slot is full, the click is ignored.
        if (m_CurIdx < m_ContentList.Count)
        {
            CardListUIContentCopy content = m_ContentList[m_CurIdx];
            content.Copy(listContent.CardInfo);

            m_CurIdx++;
            // SelectNum is set after the increment, so a card placed in slot 0 shows 1.
            content.SelectNum = m_CurIdx;

            SetNoticeBarMode(false);

            // 예상 골드/GP
            ExpectedGold += NumValCalculator.CalcGoldPrice(listContent.CardInfo.Lv, listContent.CardInfo.CharInfo, true);
            ExpectedGp += NumValCalculator.CalcGpPrice(listContent.CardInfo.CharInfo);
        }
    }

    void Remove(int idx)
    {
        // A SelectNum of 0 coming from OnClickMatContent becomes -1 and is ignored here.
        if (idx < 0)
            return;

        CardListUIContentCopy content = m_ContentList[idx];
        if (content.CardInfo == null)
            return;

        // 예상 골드/GP
        ExpectedGold -= NumValCalculator.CalcGoldPrice(content.CardInfo.Lv, content.CardInfo.CharInfo, true);
        ExpectedGp -= NumValCalculator.CalcGpPrice(content.CardInfo.CharInfo);

        content.Clear();

        // 앞으로 땡기기
        for (int i = idx; i < m_ContentList.Count; i++)
        {
            // 다음게 없다면 여기서 끝~
            if (i + 1 >= m_ContentList.Count || m_ContentList[i + 1].CardInfo == null)
            {
                // The first slot with no following card becomes the next free index.
                m_CurIdx = i;

                // Removing the only selected card leaves slot 0 empty, which shows the notice bar
                // and disables the buttons again.
                if (i == 0)
                    SetNoticeBarMode(true);

                break;
            }

            // Pulls the next card forward. With A, B and C in slots 0 to 2 of five, removing slot
            // 0 copies B to 0 and C to 1, clears slot 2 and stops at i = 2, leaving m_CurIdx at 2.
            m_ContentList[i].Copy(m_ContentList[i + 1].CardInfo);
            m_ContentList[i].SelectNum = i + 1;

            m_ContentList[i + 1].Clear(false);
        }
    }

    void OnClickMatContent(GameObject cotentObj)
    {
        Remove(cotentObj.GetComponent<CardListUIContentCopy>().SelectNum - 1);
    }

    void SetNoticeBarMode(bool flag, bool isInit = false)
    {
        m_NoticeBarObj.SetActive(flag);
        // The sell and clear buttons are enabled whenever the notice bar is hidden, which is when
        // at least one card is selected.
        m_SellBtn.SetEnableWithLabel(!flag, isInit);
        m_ClearBtn.SetEnableWithLabel(!flag, isInit);
    }

    void OnClickSellBtn()
    {
        foreach (CardListUIContentCopy content in m_ContentList)
        {
            if (content.CardInfo == null)
                continue;

            // The first selected card with Ch_Value 4 or higher, or with a manager position,
            // triggers a confirmation whose yes answer calls ConfirmSell. Otherwise the sale is
            // sent without asking.
            if (content.CardInfo.CharInfo.Ch_Value >= 4)
            {
                MsgBoxManager.Instance.MsgBoxYN.Open(ConfirmSell, "ui_ch_menu_sell", "ui_guide_sell_error");
                return;
            }
            else if (content.CardInfo.CharInfo.Ch_Position.IsManager())
            {
                MsgBoxManager.Instance.MsgBoxYN.Open(ConfirmSell, "ui_ch_menu_sell", "ui_guide_manager_sell_error");
                return;
            }
        }
        ConfirmSell();
    }

    void ConfirmSell()
    {
        CS_SellCard reqSendMsg = new CS_SellCard();

        int idx = 0;
        foreach (CardListUIContentCopy content in m_ContentList)
        {
            if (content.CardInfo != null)
                reqSendMsg.sell_card_handle[idx++] = content.CardInfo.Handle;
        }

        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(reqSendMsg);
    }

    public void OnRecvSell()
    {
        // Uses the totals before Clear resets them to zero.
        StartGetGoldGpDisplay(ExpectedGold, ExpectedGp);

        Clear();

        m_CardListUI.LoadFromInven();
        m_CardListUI.CheckUsingAtFormationAndFavorite();

        Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();
    }

    void OnClickClearBtn()
    {
        Clear();
    }

    void StartGetGoldGpDisplay(int gold, int gp)
    {
        // Until the display closes, clicks on the cover go to OnClickGetGoldGpDisplay;
        // ScreenCoverOff is passed as the display's close callback.
        SetScreenCoverClickFunc("OnClickGetGoldGpDisplay");
        m_GetGoldGpDisplay.Open(gold, gp, ScreenCoverOff);
    }

    void SetScreenCoverClickFunc(string funcName)
    {
        m_ScreenCoverBtnMsg.gameObject.SetActive(true);
        m_ScreenCoverBtnMsg.enabled = true;

        m_ScreenCoverBtnMsg.target = gameObject;
        m_ScreenCoverBtnMsg.functionName = funcName;
    }

    void ScreenCoverOff()
    {
        m_ScreenCoverBtnMsg.target = null;
        m_ScreenCoverBtnMsg.functionName = null;

        m_ScreenCoverBtnMsg.enabled = false;
        m_ScreenCoverBtnMsg.gameObject.SetActive(false);
    }

    void OnClickGetGoldGpDisplay()
    {
        m_GetGoldGpDisplay.OnClick();
    }
}
