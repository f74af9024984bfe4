/*
 * Picker for the manager assigned to one position. Open filters the card list to that position,
 * preselects the current manager and slides the panel in while locking the main background.
 * Choosing a card shows it in the base slot with its stats and skills. The select button then
 * sends CS_UpdateManager directly or after a confirmation. The server reply reaches
 * OnRecvChangeManagerMsg, which re-reads the current manager and slides the panel out, unlocking
 * the background when the tween ends.
 */
using UnityEngine;

public class ManagementSelection : SimpleComeOutBehaviour
{
    public CardManagePopupUI m_CardManagePopupUI;

    public CardListUI m_CardListUI;
    public CardListUIContentCopy m_BaseContent;
    public GameObject m_BaseNoticeBarObj;

    public ManagerStatCtrls m_BaseStatCtrls;
    public SkillInfoBehaviour m_ActiveSkillInfo;
    public SkillInfoBehaviour m_PassiveSkillInfo;
    public UILabel m_ActiveSkillCoolTimeLabel;

    public UIButton m_SelectionBtn;

    InvenCard m_CurSelMnCard;
    eChPosition m_Position;

    public MainBackground MainBackground { get; set; }

    void OnEnable()
    {
		// Back-button registration follows the object's active state, so it lasts exactly while
		// the panel is enabled.
		AppBackButtonManager.Instance.AddObject(this);
    }

    void OnDisable()
    {
		AppBackButtonManager.Instance.RemoveObject(this);
    }
    
    void Start()
    {
        base.Start();
        m_CardListUI.OnClickContentFunc = OnSelectListContentAsBase;
    }

    public override void setOpen()
    {
        MainBackground.isLock = true;

        // The finish callback is replaced on every open and close, so only the latest one runs
        // when the tween ends.
        GetComponent<TweenPosition>().onFinished = (UITweener tween) =>
        {
            Deregister();
        };
        base.setOpen();
    }

    public override void setClose()
    {
        GetComponent<TweenPosition>().onFinished = (UITweener tween) =>
        {
            // The background stays locked from setOpen until this close tween finishes.
            Deregister();
            gameObject.SetActive(false);
            MainBackground.isLock = false;
        };

        base.setClose();
    }

    public void Open(eChPosition pos)
    {
        MenuMain.instance.SetPopupMenuUnShow(true);
        gameObject.SetActive(true);
        // Clearing before the list loads leaves no previous card in the base slot. isInit is
        // passed on to the button's SetEnableWithLabel.
        Clear(true);

        // The first open starts the list; later opens reload it from the inventory instead.
        if (!m_CardListUI.IsStarted)
        {
            m_CardListUI.Start();
        }
        else
        { 
            m_CardListUI.LoadFromInven();
        }
  
        m_Position = pos;

        // The All filter is unchecked and every filter button is disabled, so the list stays
        // limited to this position.
        m_CardListUI.GetFilterBtn(CardListUI.eFilterCategory.All).startsChecked = false;
        m_CardListUI.SetAllEnableFilterBtn(false);
        m_CardListUI.FilterChPosition(pos);

        // The card currently assigned here, if any, is shown as the base at once. With none, the
        // base slot keeps its notice bar.
        m_CurSelMnCard = m_CardListUI.CheckManager(pos);
        if (m_CurSelMnCard != null)
        {
            OnSelectCardAsBase(m_CurSelMnCard);
        }
        
        setOpen();
    }

    void Clear(bool isInit = false)
    {
        m_BaseContent.Clear(true);
        m_BaseNoticeBarObj.SetActive(true);
        m_BaseStatCtrls.gameObject.SetActive(false);
        m_ActiveSkillInfo.SetSkill(null, 0, 0, null);
        m_PassiveSkillInfo.SetSkill(null, 0, 0, null);
        m_ActiveSkillCoolTimeLabel.text = string.Empty;

        m_SelectionBtn.SetEnableWithLabel(false, isInit);
    }

    void OnSelectListContentAsBase(CardListUIContent listContent)
    {
        OnSelectCardAsBase(listContent.CardInfo);
    }

    void OnSelectCardAsBase(InvenCard card)
    {
        // Picking the card already shown does nothing.
        if (card == m_BaseContent.CardInfo)
            return;

        // A card marked used but not deployed cannot be chosen.
        if (card.CardListRenderData.IsUsed && !card.CardListRenderData.IsDeployed)
        {
            return;
        }

        // A deployed card turns the button into an unselect button; any other card makes it a
        // select button. When the base slot shows the current manager, it is not cleared before
        // the copy below.
        if(card.CardListRenderData.IsDeployed)
        {
            m_BaseContent.Clear(true);
            m_SelectionBtn.GetComponentInChildren<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_n_sc_unselect");
            m_SelectionBtn.SetEnableWithLabel(true, false);
        }
        else
        {
            if (m_BaseContent.CardInfo != m_CurSelMnCard)
            {
                m_BaseContent.Clear(true);
            }
            m_SelectionBtn.GetComponentInChildren<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_n_sc_select");
            m_SelectionBtn.SetEnableWithLabel(true, false);
        }

        m_BaseContent.Copy(card);
        card.CardListRenderData.IsUsed = true;

        PrintBase(card);
        CSoundManager.Instance.PlayCharIdleSound(card.ID);

        if (TutorialManager.CreateInstance && SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_MANAGER12))
        {
            SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
        }
    }

    void PrintBase(InvenCard cardInfo)
    {
        m_BaseNoticeBarObj.SetActive(false);
        m_BaseStatCtrls.gameObject.SetActive(true);
        m_BaseStatCtrls.Print(cardInfo);

        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(cardInfo.CharInfo.Skill_Main_ID);
        m_ActiveSkillInfo.SetSkill(skill, cardInfo.Lv, 1, (int)cardInfo.MainSkLv);

        // The active skill's cool time; when the value is 0 or less the label stays empty.
        int coolTime = NumValCalculator.CalcSkillCoolTime(skill, cardInfo.MainSkLv);
        m_ActiveSkillCoolTimeLabel.text = coolTime > 0 ? string.Format("@{0}", UIUtil.ConvertToCoolTimeStr(coolTime)) : string.Empty;

        skill = SingletonBehaviour<DBManager>.Instance.GetSkill(cardInfo.CharInfo.Skill_Talant_ID1);
        // The passive skill uses the first talent id and the card's manager passive level, and it
        // is given no main skill level.
        m_PassiveSkillInfo.SetSkill(skill, cardInfo.Lv, cardInfo.ManagerPassiveSkLv, null);
    }

    void OnClickBaseContent(GameObject baseContentObj)
    {
        CardListUIContentCopy content = baseContentObj.GetComponent<CardListUIContentCopy>();
        // An empty base slot opens no popup.
        if (content.CardInfo == null)
            return;

        m_CardManagePopupUI.Open(content.CardInfo, SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_unselect"), UnselectBase, true, null);
    }

    void UnselectBase()
    {
        if (m_CurSelMnCard != null)
        {
            // If the base shows the current manager, unselecting asks to clear the position;
            // otherwise the base reverts to the current manager. With no manager assigned, the
            // base is simply cleared.
            if (m_BaseContent.CardInfo == m_CurSelMnCard)
                OpenMsgBox(true);
            else
                OnSelectCardAsBase(m_CurSelMnCard);
        }
        else
        {
            Clear();
        }
    }

    void OnClickSelectBtn()
    {
        if (m_CurSelMnCard != null)
        {
            // With a manager already assigned, a confirmation is required. It unselects when the
            // base still shows that manager and replaces the manager otherwise.
            OpenMsgBox(m_BaseContent.CardInfo == m_CurSelMnCard);
        }
        else
        {
            SendChangeManagerMsg(false);

            if (TutorialManager.CreateInstance && SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_MANAGER13))
            {
                SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
            }
        }
    }

    void OpenMsgBox(bool bUnselect)
    {
        MsgBoxManager.Instance.MsgBoxChangeManager.Open(() => SendChangeManagerMsg(bUnselect), m_Position, bUnselect);
    }

    void OnClickPrevSceneBtn()
    {
        setClose();
    }

    void SendChangeManagerMsg(bool bUnselect)
    {
        // The button stays disabled until the reply closes the panel, which blocks a second send.
        m_SelectionBtn.SetEnableWithLabel(false, false);
        CS_UpdateManager msg = new CS_UpdateManager();
        // The message starts from all current manager handles, so only this position's entry
        // changes.
        Singleton<ManagementManager>.Instance.ToServerData(out msg.manager_card);

        // The position's enum value minus 5 is the array index, so a value of 5 writes index 0 and
        // 6 writes index 1. A handle of 0 clears the slot.
        msg.manager_card[(int)m_Position - 5] = bUnselect ? 0L : m_BaseContent.CardInfo.Handle;

        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);
    }

    public void OnRecvChangeManagerMsg()
    {
        m_CurSelMnCard = m_CardListUI.CheckManager(m_Position);
        setClose();
    }

	public void AppBackButtonClick()
	{
        OnClickPrevSceneBtn();
	}
}

public static class ManagementSelectionExt
{
    public static void OpenSafe(this ManagementSelection selection, eChPosition pos)
    {
        if (selection != null)
        {
            selection.Open(pos);
            return;
        }
        // Without a ManagementMain there is no parent for the subscene, so nothing opens.
        if (ManagementMain.Instance == null)
            return;

        SubScene_ManagementSelection.OpenFunc = (s) => s.Open(pos);

        SubSceneManager.Instance.LoadSubScene(eSUBSCENE.MANAGEMENT_SELECTION, ManagementMain.Instance.transform);
    }
}
