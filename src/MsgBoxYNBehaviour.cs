/*
 * The base yes/no popup. Open stores the callback and text IDs, filling in defaults, and Render
 * resolves them through DBManager into the labels. Yes always runs the callback, while closing
 * runs it only when the open asked for that. The back button routes to close unless the close
 * button is inactive. The shortage helpers chain two popups: the yes of the first opens a shop
 * prompt, whose yes moves to a shop page.
 */
using UnityEngine;
using System;

public class MsgBoxYNBehaviour : MonoBehaviour {

    public UILabel m_TitleLabel;
    public UILabel m_DescLabel;

    public UILabel m_YBtnLabel;
    public UILabel m_NBtnLabel;

    public UIButtonMessage m_CloseBtn;

    protected Action m_OnClickYesBtnFunc;
    /// <summary>
    /// Cleared on yes and before a close-triggered call, so a single Open runs the callback at most
    /// once.
    /// </summary>
    protected bool m_IsCallFuncWhenClose = false;

    /// <summary>
    /// Kept on the instance so Render, or an override of it, can read them after Open.
    /// </summary>
    protected string m_TitleID = string.Empty;
    protected string m_DescID = string.Empty;
    protected string m_YesTextID = string.Empty;
    protected string m_NoTextID = string.Empty;

    void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);

		CSoundManager.Instance.PlaySound ("snd_button_open1");
    }

    void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    protected virtual void OnClickCloseBtn()
    {
        // The popup is hidden before the callback runs, so a callback that opens this same popup
        // again is not undone afterwards.
        gameObject.SetActive(false);
        if (m_IsCallFuncWhenClose && m_OnClickYesBtnFunc != null)
        {
            m_IsCallFuncWhenClose = false;
            m_OnClickYesBtnFunc();
        }
    }

    private void OnClickYesBtn()
    {
        CSoundManager.Instance.PlaySound("snd_button_confirm");
        // Clearing the flag stops a later close from running the callback a second time.
        m_IsCallFuncWhenClose = false;
        gameObject.SetActive(false);
        if (m_OnClickYesBtnFunc != null)
            m_OnClickYesBtnFunc();
    }

    public void Open(Action onClickYesBtnFunc, string title_id = null, string desc_id = null, string y_text_id = null, string n_text_id = null, bool isCallFuncWhenClose = false)
    {
        // MenuMain may not exist outside the main menu, hence the null check.
        if (MenuMain.instance != null)
        {
            MenuMain.instance.SetPopupMenuUnShow(true);
        }

        gameObject.SetActive(true);

        m_OnClickYesBtnFunc = onClickYesBtnFunc;

        // A null title or description becomes an empty ID. The button labels default to the
        // confirm and cancel keys.
        m_TitleID = (title_id != null) ? title_id : string.Empty;
        m_DescID = (desc_id != null) ? desc_id : string.Empty;
        m_YesTextID = (y_text_id != null) ? y_text_id : "ui_ch_button_confirm";
        m_NoTextID = (n_text_id != null) ? n_text_id : "ui_ch_button_cancel";

        m_IsCallFuncWhenClose = isCallFuncWhenClose;

        Render();
    }

    public void OpenByFullStrDesc(Action onClickYesBtnFunc, string title_id = null, string descStr = null, string y_text_id = null, string n_text_id = null, bool isCallFuncWhenClose = false)
    {
        // Render first fills the description from an empty ID, and the raw string then overwrites
        // it, so this call must come first.
        Open(onClickYesBtnFunc, title_id, null, y_text_id, n_text_id, isCallFuncWhenClose);

        if(m_DescLabel != null)
        {
            m_DescLabel.text = descStr;
        }
    }

    protected virtual void Render()
    {
        m_TitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(m_TitleID);

        if (m_DescLabel != null)
        {
            m_DescLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(m_DescID);
        }

        m_YBtnLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(m_YesTextID);

        if(m_NBtnLabel != null)
        {
            m_NBtnLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(m_NoTextID);
        }

        // The close button is re-shown on every render. AppBackButtonClick checks whether it is
        // active.
        if (m_CloseBtn != null)
        {
            m_CloseBtn.gameObject.SetActive(true);
        }
    }
    

    /// <summary> 현금이 모자르면 현금상점을 갈 수 있는 팝업을 띄운다. </summary>
	public void OpenShortageCashNotice(MsgBoxYNBehaviour nextMsgBoxYN , string title_id = null , string desc_id = null)
	{
        // nextMsgBoxYN may be this same instance: it is already hidden when the callback runs, so
        // it can reopen as the shop prompt.
        Open(() => {
            nextMsgBoxYN.OpenGotoShopForBuyCash();
        }, title_id, desc_id);
    }
	
	/// <summary> 골드가 모자르면 골드상점을 갈 수 있는 팝업을 띄운다. </summary>
	public void OpenShortageGoldNotice(MsgBoxYNBehaviour nextMsgBoxYN , string title_id = null , string desc_id = null)
	{
        Open(() => {
            nextMsgBoxYN.OpenGotoShopForBuyGold();
        }, title_id, desc_id);
    }

    /// <summary> 현금 상점으로 이동 팝업을 오픈한다. </summary>
    public void OpenGotoShopForBuyCash(string title_id = null, string desc_id = null)
    {
        if (title_id == null)
            title_id = "ui_ch_specialization_reset_buy_title";

        if (desc_id == null)
            desc_id = "ui_ch_specialization_reset_buy";

        Open(OnConfirmGotoShopForBuyCash, title_id, desc_id);
    }

    /// <summary> 골드 상점으로 이동 팝업을 오픈한다. </summary>
    public void OpenGotoShopForBuyGold(string title_id = null, string desc_id = null)
    {
        if (title_id == null)
            title_id = "ui_transfer_chronostone_shortage_gold_title";

        if (desc_id == null)
            desc_id = "ui_transfer_chronostone_shortage_gold";

        Open(OnConfirmGotoShopForBuyGold, title_id, desc_id);
    }

    /// <summary>
    /// 현금 상점으로 이동한다.
    /// </summary>
    private void OnConfirmGotoShopForBuyCash()
    {
		// A visible card info popup is hidden before leaving for the shop.
		if(CardInfoPopup.Instance != null && CardInfoPopup.Instance.gameObject.activeSelf)
		{
			CardInfoPopup.Instance.gameObject.SetActive(false);
		}

        if(MenuMain.instance != null)
        {
            // In the card management or gacha scene, that scene's back action runs before the cash
            // page opens.
            if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.MAIN_CARDMANAGE && CardManageMain.Instance != null)
            {
                CardManageMain.Instance.OnClickPrevSceneBtn();
            }
            else if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.MAIN_GACHA && GachaScenePanel.Instance != null)
            {
                GachaScenePanel.Instance.OnClickPrevSceneBtn();
            }

            MenuMain.instance.OpenBuyCashPage();
        }
        else
        {
            // Without the main menu, a named message is queued and the main scene is loaded.
            Singleton<MsgOverScenesManager>.Instance.PutMsg("OpenBuyCashPage");
            SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.MAIN);
        }        
    }

    /// <summary>
    /// 골드 상점으로 이동한다.
    /// </summary>
    private void OnConfirmGotoShopForBuyGold()
    {
		if(CardInfoPopup.Instance != null && CardInfoPopup.Instance.gameObject.activeSelf)
		{
			// Here the card info popup is shut through Close instead of being deactivated
			// directly.
			CardInfoPopup.Instance.Close();
		}

        if (MenuMain.instance != null)
        {
            if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.MAIN_CARDMANAGE && CardManageMain.Instance != null)
            {
                CardManageMain.Instance.OnClickPrevSceneBtn();
            }
            else if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.MAIN_GACHA && GachaScenePanel.Instance != null)
            {
                GachaScenePanel.Instance.OnClickPrevSceneBtn();
            }

            MenuMain.instance.OpenBuyGoldPage();
        }
        else
        {
            Singleton<MsgOverScenesManager>.Instance.PutMsg("OpenBuyGoldPage");
            SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.MAIN);
        }
    }

    public void AppBackButtonClick()
    {
        // An inactive close button blocks the back button. A missing close button does not.
        if (m_CloseBtn != null && !m_CloseBtn.gameObject.activeSelf)
        {
            return;
        }

        OnClickCloseBtn();
    }
}
