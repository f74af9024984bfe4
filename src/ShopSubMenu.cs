/*
 * Drives a slide-out shop category menu and the full-screen list page it opens for buying cash or
 * gold. Open tweens the category list in or out and registers the menu with the app back-button
 * handler; the category buttons act only while the menu is shown. The cash and gold pages share
 * one grid, scroll panel and set of come-out animations, so each page open clears both row types,
 * restores the panel values saved by Init and rebuilds the rows from DBManager. m_ShopPage records
 * which page opened last so OnClickBackBtn closes the matching one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ShopSubMenu : MonoBehaviour
{
    #region public field
    public List<UITweener> m_ContentTwList;
    public GameObject m_CategoryListObj;
    public UISpriteAnimationInstant m_CashEffectAni;
    public GameObject m_BuyCashPageObj;
    public UIPanel m_BuyCashPageListPanel;
    public UIGrid m_BuyCashPageGrid;
    public GameObject m_CashListItemPrefab;
    public GameObject m_GoldListItemPrefab;
    public List<SimpleComeOutBehaviour> m_BuyCashPageComeOutObjList = new List<SimpleComeOutBehaviour>();
    public UILabel m_LabelTitle;
    public GameObject m_NorritecBalanceObj;
    public UILabel m_NorritecBalanceValueLabel;
    #endregion

    #region private field
    /// <summary>
    /// Set once by Init; every path that builds a page goes through Open first, which runs Init, so
    /// the cached panel values and callbacks exist before any rebuild.
    /// </summary>
    private bool m_IsInit;
    private bool m_IsShow;
    private Vector3 m_BuyCashPageListPanelOriginPos;
    private Vector4 m_BuyCashPageListPanelOriginClipRange;

    /// <summary>
    /// Last page opened, read by OnClickBackBtn; Init sets it to NOTHING, so the back button does
    /// nothing until a page has been opened.
    /// </summary>
    private eSHOPPAGE m_ShopPage;
    #endregion

    #region public method

    #endregion

    #region private method
    private void Init()
    {
        if (m_IsInit == false)
        {
            // Scroll position and clip range of the list panel before any scrolling, so each
            // rebuild can put the list back where it started.
            m_BuyCashPageListPanelOriginPos = m_BuyCashPageListPanel.transform.localPosition;
            m_BuyCashPageListPanelOriginClipRange = m_BuyCashPageListPanel.clipRange;

            // When the first come-out object finishes closing, the whole page is deactivated; the
            // close branches of the page methods only start that animation.
            m_BuyCashPageComeOutObjList[0].OnEndCloseFunc = () =>
            {
                m_BuyCashPageObj.SetActive(false);
            };

            // Loops the cash sparkle: each time it finishes, StartCashEffectAni runs one second
            // later and calls Reset on it.
            m_CashEffectAni.OnFinished = () =>
            {
                Invoke("StartCashEffectAni", 1.0f);
            };

            m_IsInit = true;
            m_ShopPage = eSHOPPAGE.NOTHING;
        }
    }

    private void StartCashEffectAni()
    {
        m_CashEffectAni.Reset();
    }

    public void Open(bool flag)
    {
        Init();

        // Asking for the state the menu already has returns here, so the tweens do not replay and
        // the back-button registration is not added or removed twice.
        if (m_IsShow == flag)
        {
            return;
        }
        m_IsShow = flag;
        if (flag)
        {
            // Drops a close callback left by an earlier Open(false), so reopening before that
            // tween ends is not followed by the list being hidden.
            m_ContentTwList[0].onFinished = null;

            m_CategoryListObj.SetActive(true);
            StartCashEffectAni();

            AppBackButtonManager.Instance.AddObject(this);
        }
        else
        {
            // Hiding the list and leaving the back-button handler wait for the first tween to
            // finish, so the list stays visible while it slides out.
            m_ContentTwList[0].onFinished = (UITweener tween) =>
            {
                m_CategoryListObj.SetActive(false);

                AppBackButtonManager.Instance.RemoveObject(this);
            };
        }

        foreach (UITweener curUiTwPos in m_ContentTwList)
        {
            
            // Opening uses 0.25 s with an overshooting ease and closing a quicker 0.1 s plain
            // ease; Play(false) runs each tween in reverse.
            curUiTwPos.duration = flag ? 0.25f : 0.1f;
            curUiTwPos.method = flag ? UITweener.Method.EaseOutBack : UITweener.Method.EaseOut;
            curUiTwPos.Play(flag);
            curUiTwPos.Reset();
        }
    }

    public void Toggle()
    {
        Open(!m_IsShow);
    }

    private void OnClickCashBtn()
    {
        if (m_IsShow)
        {
            OpenBuyCashPage();
        }
    }

    public void OpenBuyCashPage()
    {
        // The page is built in ConfirmOpenBuyCashPage, which is handed to the purchase manager's
        // CheckInitialized as its callback.
        DRATADEXInAppPurchaseManager.Instance.CheckInitialized(ConfirmOpenBuyCashPage);
    }

    void ConfirmOpenBuyCashPage()
    {
        // Returns the menu to its main page and closes the category menu before the full-screen
        // page is shown.
        MenuMain.instance.onGoToMain();
        Open(false);
        OpenBuyCashPage(true);
        m_ShopPage = eSHOPPAGE.CASH;
    }

    private void OnClickGoldBtn()
    {
        if (m_IsShow)
        {
            OpenBuyGoldPage();
        }
    }
    public void OpenBuyGoldPage()
    {
        MenuMain.instance.onGoToMain();
        Open(false);
        OpenBuyGoldPage(true);
        m_ShopPage = eSHOPPAGE.GOLD;
    }
    


    private void OnClickSTBtn()
    {
        if (m_IsShow)
        {
            MsgBoxManager.Instance.MsgBoxYN_Shop.OpenBuyOther(eShopCategory.ST);
        }
    }
    private void OnClickLPBtn()
    {
        if (m_IsShow)
        {
            MsgBoxManager.Instance.MsgBoxYN_Shop.OpenBuyOther(eShopCategory.BP);
        }
    }
    private void OnClickInvenBtn()
    {
        if (m_IsShow)
        {
            MsgBoxManager.Instance.MsgBoxYN_Shop.OpenBuyOther(eShopCategory.INVENTORY);
        }
    }
    

    private void OnClickFriendBtn()
    {
        if(m_IsShow)
        {
        }
    }

    public void OnClickBackBtn()
    {
        if(m_ShopPage == eSHOPPAGE.CASH)
        {
            OpenBuyCashPage(false);
        }
        else if(m_ShopPage == eSHOPPAGE.GOLD)
        {
            OpenBuyGoldPage(false);
        }
    }

    public void RefreshNorritec(bool bForced = false)
    {
        // Without bForced the balance is refreshed only while both this object and the balance
        // object are active, so calls made while the shop is hidden are skipped.
        if (bForced || (gameObject.activeSelf && m_NorritecBalanceObj.activeSelf))
            UIUtil.SetNorritecBalance(m_NorritecBalanceObj, m_NorritecBalanceValueLabel);
    }

    
    
    private void OpenBuyCashPage(bool flag)
    {
        // Passing !flag hides the menu's current page while the shop page is open and shows it
        // again when it closes.
        MenuMain.instance.ShowCurPage(!flag);
        if (flag)
        {
            m_BuyCashPageObj.SetActive(true);
            
            // The grid is shared with the gold page, so rows of both types are removed;
            // DestroyImmediate takes them out now rather than at frame end, so Reposition below
            // lays out only the new rows.
            CashListItem[] items = m_BuyCashPageGrid.GetComponentsInChildren<CashListItem>(true);
            foreach (var item in items)
            {
                DestroyImmediate(item.gameObject);
            }
            GoldListItem[] titems = m_BuyCashPageGrid.GetComponentsInChildren<GoldListItem>(true);
            foreach (var item in titems)
            {
                DestroyImmediate(item.gameObject);
            }

            // Restores the values cached in Init, so a page reopened after scrolling starts from
            // its original position.
            m_BuyCashPageListPanel.transform.localPosition = m_BuyCashPageListPanelOriginPos;
            m_BuyCashPageListPanel.clipRange = m_BuyCashPageListPanelOriginClipRange;

            List<crystal> CrystalList = SingletonBehaviour<DBManager>.Instance.GetPurchaseCashNormalItems();
            foreach (var item in CrystalList)
            {
                GameObject listItemObj = Instantiate(m_CashListItemPrefab) as GameObject;
                listItemObj.transform.parent = m_BuyCashPageGrid.transform;
                listItemObj.transform.localPosition = Vector3.zero;
                listItemObj.transform.localScale = Vector3.one;
                // Each row is named by its crystal id, for example CashListItem12 for id 12, and
                // shows the price info CashPriceManager returns for that id.
                listItemObj.name = string.Format("CashListItem{0}", item.crystal_id);
                CashListItem listItem = listItemObj.GetComponent<CashListItem>();
                listItem.SetData(CashPriceManager.Instance.GetCashPriceInfo(item.crystal_id));
            }
            m_BuyCashPageGrid.Reposition();

            foreach (var item in m_BuyCashPageComeOutObjList)
            {
                item.setOpen();
            }

            SetTitleLabel("ui_cashshop_chrono_title");

            RefreshNorritec(true);
            
            // Guest accounts get a two-button box: the first callback does nothing and the second
            // starts binding the guest account through NetworkManager.
            bool bLogoutUser = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest;
            if (bLogoutUser)
            {
                MsgBoxManager.Instance.MsgBox2Btn_hub.Open(
                    SingletonBehaviour<DBManager>.Instance.GetText("ui_hub_select_contents_title"),
                    SingletonBehaviour<DBManager>.Instance.GetText("login_guest_purchase"),
                    SingletonBehaviour<DBManager>.Instance.GetText("ui_match_ui_continue"),
                    SingletonBehaviour<DBManager>.Instance.GetText("login_galrarex_hub_title"),
                    () => {
                    },
                    () =>{
                        SingletonBehaviour<NetworkManager>.Instance.HubGuestBind();
                    },
                    null);
            }
            
            // The store is started when the cash page opens and ended in the close branch below.
            SingletonBehaviour<DRATADEXInAppPurchaseManager>.Instance.InAppPlugin.iapStoreStart();
            

        }
        else
        {
            foreach (var item in m_BuyCashPageComeOutObjList)
            {
                item.setClose();
            }
            SingletonBehaviour<DRATADEXInAppPurchaseManager>.Instance.InAppPlugin.iapStoreEnd();
        }
    }
    private void OpenBuyGoldPage(bool flag)
    {
        MenuMain.instance.ShowCurPage(!flag);
        if (flag)
        {
            m_BuyCashPageObj.SetActive(true);

            CashListItem[] items = m_BuyCashPageGrid.GetComponentsInChildren<CashListItem>(true);
            foreach (var item in items)
            {
                UnityEngine.Object.DestroyImmediate(item.gameObject);
            }
            GoldListItem[] titems = m_BuyCashPageGrid.GetComponentsInChildren<GoldListItem>(true);
            foreach (var item in titems)
            {
                UnityEngine.Object.DestroyImmediate(item.gameObject);
            }

            m_BuyCashPageListPanel.transform.localPosition = m_BuyCashPageListPanelOriginPos;
            m_BuyCashPageListPanel.clipRange = m_BuyCashPageListPanelOriginClipRange;

            // Rows are fetched by index up to the gold list's count, and the index goes into the
            // name, so gold rows are named CashListItem0, CashListItem1 and so on.
            for (int loopcnt = 0; loopcnt < SingletonBehaviour<DBManager>.Instance.GetPurchaseGoldList().Count; loopcnt++)
            {
                Gold GoldInfo = SingletonBehaviour<DBManager>.Instance.GetPurchaseGold(loopcnt);
                GameObject listItemObj = Instantiate(m_GoldListItemPrefab) as GameObject;
                listItemObj.transform.parent = m_BuyCashPageGrid.transform;
                listItemObj.transform.localPosition = Vector3.zero;
                listItemObj.transform.localScale = Vector3.one;
                listItemObj.name = string.Format("CashListItem{0}", loopcnt);
                GoldListItem listItem = listItemObj.GetComponent<GoldListItem>();
                listItem.SetData(GoldInfo);
            }
            m_BuyCashPageGrid.Reposition();

            foreach (var item in m_BuyCashPageComeOutObjList)
            {
                item.setOpen();
            }

            SetTitleLabel("ui_cashshop_gold_buy");

            // The balance display is hidden on the gold page; the cash page turns it back on
            // through RefreshNorritec(true).
            m_NorritecBalanceObj.SetActive(false);
        }
        else
        {
            foreach (var item in m_BuyCashPageComeOutObjList)
            {
                item.setClose();
            }
        }
    }
    private void SetTitleLabel(string strTitle)
    {
        // strTitle is a text key resolved through DBManager, not the displayed title.
        m_LabelTitle.text = SingletonBehaviour<DBManager>.Instance.GetText(strTitle);
    }
    #endregion

    #region AppBackButtonObj override
    /// <summary>
    /// Closes the category menu only, not an open cash or gold page; Open registers this object
    /// with AppBackButtonManager while the menu is shown.
    /// </summary>
    public void AppBackButtonClick()
    {
        Open(false);
    }
    #endregion
}
