/*
 * Runs a card evolution tab. The player picks a base card from a card list; the tab previews the
 * card it evolves into and fills the material slots from the inventory. It then sends an evolution
 * request, and when the reply arrives it plays a SWF animation. List clicks lead through a popup
 * to OnSelectListContentAsBase, then PrintBase, PrintResult and PrintMats. OnClickEvolutionBtn
 * sends the base and m_MatCards; OnRecvEvolution stores the reply and starts the animation, whose
 * last-frame script calls OnFinishedEvolutionSwf. Clear resets the shared slot and message state,
 * and Start must run first to resolve the clips and attach that frame script.
 */
using UnityEngine;
using System.Collections.Generic;
using UniSWF;

using pumpkin.display;
using pumpkin.events;
using pumpkin.swf;

public class EvolutionTap : MonoBehaviour
{
    public CardManagePopupUI m_CardManagePopupUI;
    public CardListUI m_CardListUI;
    public CardListUIContentCopy m_BaseContent;
    public GameObject m_BaseNoticeBarObj;
    public CardStatCtrls m_BaseStatCtrls;
    public List<CardListUIContentCopy> m_MatContentList;
    public GameObject m_MatActiveCtrlsObj;
    public UILabel m_ExpectedGoldLabel;
    public CardListUIContentCopy m_ResultContent;
    public CardStatCtrls m_ResultStatCtrls;
    public UIButton m_EvolutionBtn;
    public BasePumpkinBehaviour m_EvolutionSwf;
    public GameObject m_ScreenCoverObj;
    public UILabel m_NeedLvNoticeLabel;
    public UILabel m_BaseNoticeLabel;
    public UILabel m_EvolutionBtnLabel;

    /// <summary>
    /// Holds the clips mc_evolve_item1 to mc_evolve_item4 from Start. SetEvolutionSwf reads
    /// m_MatContentList with the same indices, so that list needs at least four entries.
    /// </summary>
    private List<MovieClip> m_mcEvolveItemList = new List<MovieClip>();
    private MovieClip m_mcArtThumbBefore;
    private MovieClip m_mcArtThumbAfter;

    /// <summary>
    /// Holds the server reply from OnRecvEvolution until the animation ends. OnFinishedEvolutionSwf
    /// reads it before its own Clear call sets it back to null.
    /// </summary>
    private SC_Evolution m_TempRecvMsg;

    int m_ExpectedGold;
    public int ExpectedGold
    {
        get { return m_ExpectedGold; }
        // Setting the value rewrites the label text and picks its color from the gold held at that
        // moment. The color does not follow later gold changes unless the value is assigned again.
        private set
        {
            m_ExpectedGold = value;
            m_ExpectedGoldLabel.text = string.Format(DBManager.Instance.GetText("ui_ch_upg_gold"), UIUtil.ConvertToNumStrWithComma(value));
            m_ExpectedGoldLabel.color = PlayerAssetManager.Instance.Gold < m_ExpectedGold ? m_ShortageGoldFontColor : m_EnoughGoldFontColor;
        }
    }

    static Color m_EnoughGoldFontColor = new Color(254 / 255.0f, 198 / 255.0f, 71 / 255.0f);
    static Color m_ShortageGoldFontColor = new Color(254 / 255.0f, 90 / 255.0f, 0f);

    /// <summary>
    /// Only materials found free in the inventory by PrintMats are stored here; fictional and
    /// deployed slots are left out. OnClickEvolutionBtn sends the handles of exactly these cards.
    /// </summary>
    List<InvenCard> m_MatCards = new List<InvenCard>();
    /// <summary>
    /// Set in Start and reset in OnDestroy, so it is null before the first Start.
    /// </summary>
    public static EvolutionTap Instance { get; private set; }

    void OnDestroy()
    {
        Instance = null;
    }

    void Start()
    {
        Instance = this;

        m_BaseNoticeLabel.text = DBManager.Instance.GetText("ui_guide_evol");
        m_EvolutionBtnLabel.text = DBManager.Instance.GetText("ui_ch_evol_run");

        for (int i = 1; i <= 4; ++i)
        {
            m_mcEvolveItemList.Add(m_EvolutionSwf.root.getChildByName<MovieClip>(string.Format("mc_evolve_item{0}", i)));
        }

        m_mcArtThumbBefore = m_EvolutionSwf.root.getChildByName<MovieClip>("mc_Art_thumb1");
        m_mcArtThumbAfter = m_EvolutionSwf.root.getChildByName<MovieClip>("mc_Art_thumb2");

        // The script sits on the last frame, so the finish handler runs once playback reaches the
        // end. Stopping at frame 0 keeps the clip idle until OnRecvEvolution plays it.
        m_EvolutionSwf.root.addFrameScript(m_EvolutionSwf.root.getTotalFrames(), (e) => {

            OnFinishedEvolutionSwf();
        });

        m_EvolutionSwf.root.gotoAndStop(0);
    }

    void OnEnable()
    {
        m_CardListUI.CheckEvolutionable(true);
        // A popup opens for the clicked card; its button reads unselect when the card is already
        // the base. Confirming calls OnSelectListContentAsBase, which then either deselects or
        // selects.
        m_CardListUI.OnClickContentFunc = (CardListUIContent content)=> {

            m_CardManagePopupUI.Open(content.CardInfo,
                                     DBManager.Instance.GetText(m_BaseContent.CardInfo == content.CardInfo ? "ui_ch_button_unselect" : "ui_ch_button_select"),
                                     () => { OnSelectListContentAsBase(content); },
                                     content.CardInfo.CharInfo.IsEvolutionable);
        };
        Clear(true);
        m_CardListUI.CheckUsingAtFormation(false);
    }

    void OnDisable()
    {
        Clear(true);
        m_EvolutionSwf.root.gotoAndStop(0);
        m_EvolutionSwf.gameObject.SetActive(false);
        m_ScreenCoverObj.SetActive(false);
        m_CardListUI.UncheckAll();
    }

    /// <summary>
    /// Empties the base, material and result slots, m_MatCards and the stored reply. isInit is only
    /// passed on to the button's SetEnableWithLabel call.
    /// </summary>
    void Clear(bool isInit = false)
    {
        m_TempRecvMsg = null;
        m_BaseContent.Clear(true);
        m_BaseNoticeBarObj.SetActive(true);
        m_BaseStatCtrls.gameObject.SetActive(false);

        foreach (CardListUIContentCopy content in m_MatContentList)
        {
            content.Clear();
        }
        m_MatActiveCtrlsObj.SetActive(false);
        ExpectedGold = 0;
        // Assigning ExpectedGold above wrote a formatted zero; this blanks the text and keeps the
        // color that was set.
        m_ExpectedGoldLabel.text = string.Empty;
        m_ResultContent.Clear();
        m_ResultStatCtrls.gameObject.SetActive(false);

        m_MatCards.Clear();

        m_EvolutionBtn.SetEnableWithLabel(false, isInit);
        m_EvolutionBtnLabel.text = DBManager.Instance.GetText("ui_ch_evol_run");
        m_EvolutionBtnLabel.gameObject.SetActive(true);
        m_NeedLvNoticeLabel.gameObject.SetActive(false);
    }

    void OnSelectListContentAsBase(CardListUIContent listContent)
    {
        // Choosing the current base again acts as a toggle and clears the whole tab.
        if (m_BaseContent.CardInfo == listContent.CardInfo)
        {
            Clear();
            return;
        }
        // A card that is already in use or cannot evolve leaves the current selection unchanged.
        if (listContent.IsUsed || (!listContent.CardInfo.CharInfo.IsEvolutionable))
        {
            return;
        }
        m_BaseContent.Clear(true);
        m_BaseContent.Copy(listContent.CardInfo);
        listContent.CardInfo.CardListRenderData.IsUsed = true;
        PrintBase(listContent.CardInfo);
    }

    void PrintBase(InvenCard cardInfo)
    {
        m_BaseNoticeBarObj.SetActive(false);
        m_BaseStatCtrls.gameObject.SetActive(true);

        m_BaseStatCtrls.Print(cardInfo);
        m_BaseContent.PrintCategory(CardListUI.eSortCategory.LV);

        // The result preview and the materials are shown only when an evolution entry exists for
        // the card's Ch_Evolution1 id.
        Evolution evoInfo = DBManager.Instance.GetEvolution(cardInfo.CharInfo.Ch_Evolution1);
        if (evoInfo != null)
        {
            // The preview starts at handle 0 and level 1 but carries over the base's limit-break
            // count and its four plus counts.
            PrintResult(new InvenCard(0, evoInfo.Evol_Result, 1, 0, cardInfo.LimitBreakCnt, cardInfo.POWPlusCnt, cardInfo.TECPlusCnt,
                                                   cardInfo.PHYPlusCnt, cardInfo.SPDPlusCnt, 0, null, null, null, null));
            PrintMats(evoInfo);
        }
    }

    void PrintResult(InvenCard cardInfo)
    {
        m_ResultStatCtrls.gameObject.SetActive(true);

        m_ResultContent.CardInfo = cardInfo;
        m_ResultContent.PrintCategory(CardListUI.eSortCategory.LV);

        m_ResultStatCtrls.Print(cardInfo);
    }

    /// <summary>
    /// Fills the slots in order with real cards, deployed cards or placeholders. Example with
    /// materials [A, A] and one free A card: slot 0 queries the inventory for A, caches it and
    /// reruns to take the free card. Slot 1 finds the free list empty and the deployed list empty,
    /// so it gets a placeholder. Slots 2 and 3 get id 0 and are emptied.
    /// </summary>
    void PrintMats(Evolution evoInfo)
    {
        m_MatCards.Clear();
        ExpectedGold = evoInfo.Evol_Cost;

        bool bActiveCtrlsObj = true;

        List<InvenCard> tempCards = new List<InvenCard>();
        Dictionary<int, List<InvenCard>> tempEnableCards = new Dictionary<int, List<InvenCard>>();
        Dictionary<int, List<InvenCard>> tempDisableCards = new Dictionary<int, List<InvenCard>>();
        tempCards.Add(m_BaseContent.CardInfo);
        for (int i = 0; i < m_MatContentList.Count; ++i)
        {
            CardListUIContentCopy content = m_MatContentList[i];
            // Slots past the end of Evol_Materials read as id 0 and are emptied.
            int cid = evoInfo.Evol_Materials.Count > i ? evoInfo.Evol_Materials[i] : 0;
            if (cid == 0)
            {
                content.CardInfo = null;
                continue;
            }
            List<InvenCard> list = null;
            bool bProcessed = false;
            // Per-id lists are built once and consumed from the end. Later slots asking for the
            // same id take the next card, so no card fills two slots.
            if (tempEnableCards.TryGetValue(cid, out list) == true)
            {
                bProcessed = true;
                if (list.Count > 0)
                {
                    InvenCard samecard = list[list.Count - 1];
                    content.CardInfo = samecard;
                    content.IsFictional = false;
                    tempCards.Add(samecard);
                    list.RemoveAt(list.Count - 1);
                    m_MatCards.Add(samecard); 
                    continue;
                }
            }
            // A card held in a formation or in management is shown as deployed and fictional. It
            // stays out of m_MatCards and disables the material controls.
            if (tempDisableCards.TryGetValue(cid, out list) == true)
            {
                bProcessed = true;
                if (list.Count > 0)
                {
                    InvenCard samecard = list[list.Count - 1];
                    content.CardInfo = samecard;
                    content.IsFictional = true;
                    content.IsDeployed = true;
                    tempCards.Add(samecard);
                    list.RemoveAt(list.Count - 1);
                    bActiveCtrlsObj = false;
                    continue;
                }
            }
            // The id was already looked up, but both of its lists are used up, so the slot shows a
            // level-1 placeholder with handle 0.
            if (bProcessed)
            {
                content.CardInfo = new InvenCard(0, cid, 1, 0, 0, 0, 0, 0, 0, 0, null, null, null, null);
                content.IsFictional = true;
                bActiveCtrlsObj = false;
                continue;
            }
            else
            {
                // tempCards, holding the base and the cards already placed, is passed along with
                // the id.
                List<InvenCard> cardsByID = Inventory.Instance.GetCardsByID(cid, tempCards);
                List<InvenCard> cardsEnable = new List<InvenCard>();
                List<InvenCard> cardsDisable = new List<InvenCard>();
                foreach (InvenCard card in cardsByID)
                {
                    bool bUsing;
                    // Manager-position cards are checked through ManagementManager; all other
                    // cards are checked through team formations.
                    if (card.CharInfo.Ch_Position.IsManager())
                        bUsing = ManagementManager.Instance.IsCardUsing(card);
                    else
                        bUsing = TeamFormationManager.Instance.HasCardAtAnyFormation(card);

                    if (bUsing)
                        cardsDisable.Add(card);
                    else
                        cardsEnable.Add(card);

                }
                tempEnableCards.Add(cid, cardsEnable);
                tempDisableCards.Add(cid, cardsDisable);
                // Decrementing repeats this same slot on the next pass, which now finds the cached
                // lists. Both keys were absent, so the Add calls cannot clash.
                --i;
            }
        }

        // This stays true only if every slot with a nonzero id received a free inventory card.
        m_MatActiveCtrlsObj.SetActive(bActiveCtrlsObj);
        bool noGold = PlayerAssetManager.Instance.Gold < ExpectedGold;
        // The button needs all materials plus a base at its default max level. A gold shortage
        // does not disable it; that only changes the label, and the click handles it.
        m_EvolutionBtn.SetEnableWithLabel(bActiveCtrlsObj && m_BaseContent.CardInfo.IsDefaultMaxLv);
        if (!m_BaseContent.CardInfo.IsDefaultMaxLv)
        {
            m_EvolutionBtnLabel.gameObject.SetActive(false);
            m_NeedLvNoticeLabel.text = string.Format(DBManager.Instance.GetText("ui_guide_evol_lv"), m_BaseContent.CardInfo.CharInfo.Ch_MaxLv);
            m_NeedLvNoticeLabel.gameObject.SetActive(true);

            TweenAlpha tween = m_NeedLvNoticeLabel.GetComponent<TweenAlpha>();
            // Replaying and then resetting restarts the level notice's fade from its beginning
            // each time a base is printed.
            tween.Play(true);
            tween.Reset();
        }
        else
        {
            // The failure text appears only when the materials are complete but gold is short.
            m_EvolutionBtnLabel.text = DBManager.Instance.GetText((noGold && bActiveCtrlsObj) ? "ui_ch_upg_run_fail" : "ui_ch_evol_run");
            m_EvolutionBtnLabel.gameObject.SetActive(true);
            m_NeedLvNoticeLabel.gameObject.SetActive(false);
        }
    }

    void OnClickBaseContent(GameObject baseContentObj)
    {
        CardListUIContentCopy content = baseContentObj.GetComponent<CardListUIContentCopy>();
        // The base slot's popup always offers unselect, and confirming it clears the tab.
        m_CardManagePopupUI.Open(content.CardInfo,
                                 DBManager.Instance.GetText("ui_ch_button_unselect"),
                                 () => { Clear();
         }, true);
    }

    void OnClickMatContent(GameObject matContentObj)
    {
        m_CardListUI.OnLongPressContent(matContentObj);
    }

    void OnClickResultContent(GameObject resultContentObj)
    {
        m_CardListUI.OnLongPressContent(resultContentObj);
    }

    void OnClickEvolutionBtn()
    {
        
        // Gold is checked again at click time; a shortfall opens the buy-gold prompt and nothing
        // is sent.
        if (PlayerAssetManager.Instance.Gold < ExpectedGold)
        {
            MsgBoxManager.Instance.MsgBoxYN.OpenGotoShopForBuyGold("ui_ch_upg_run_fail_buy_title", "ui_ch_upg_run_fail_buy");
            return;
        }

        CS_Evolution sendMsg = new CS_Evolution();
        sendMsg.original_card_handle = m_BaseContent.CardInfo.Handle;
        int i = 0; 
        foreach (InvenCard card in m_MatCards)
        {
            if (card != null)
                sendMsg.material_card_handle[i++] = card.Handle;
        }
        
        // The UI does not change here; the rest of the flow continues in OnRecvEvolution when the
        // reply arrives.
        NetworkManager.Instance.ReqSendMsg(sendMsg);
    }

    void SetEvolutionSwf()
    {
        // Empty or fictional material slots get a cleared clip, and real ones get their sprite;
        // both thumbnails use the base and result images.
        for (int i = 0; i < m_mcEvolveItemList.Count; ++i)
        {
            CardListUIContentCopy content = m_MatContentList[i];

            if (content.CardInfo == null || content.IsFictional)
                m_EvolutionSwf.setClear(m_mcEvolveItemList[i]);
            else
                m_EvolutionSwf.setTexture(m_mcEvolveItemList[i], content.m_ImgSpr);
        }

        m_EvolutionSwf.setTexture(m_mcArtThumbBefore, m_BaseContent.m_ImgSpr);
        m_EvolutionSwf.setTexture(m_mcArtThumbAfter, m_ResultContent.m_ImgSpr);
    }

    void OnFinishedEvolutionSwf()
    {
        m_EvolutionSwf.root.gotoAndStop(0);
        m_EvolutionSwf.gameObject.SetActive(false);
        m_ScreenCoverObj.SetActive(false);

        // The new-card popup shows replaced_card only when isnewcard is 1. This must run before
        // Clear below, which discards the message.
        if (m_TempRecvMsg != null &&
            m_TempRecvMsg.isnewcard == 1)
        {
            MsgBoxManager.Instance.CardInfoPopup.Open(new InvenCard(ref m_TempRecvMsg.replaced_card), true);
        }

        Clear();
        // The inventory has changed, so the list is reloaded and its evolvable marks are checked
        // again.
        m_CardListUI.LoadFromInven();
        m_CardListUI.CheckEvolutionable(true);

        Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();
    }

    public void OnRecvEvolution(SC_Evolution msg)
    {
        m_TempRecvMsg = msg;
        m_ScreenCoverObj.SetActive(true);
        m_EvolutionSwf.gameObject.SetActive(true);
        // Textures are assigned before playback starts so the first frames already show the cards.
        SetEvolutionSwf();
        m_EvolutionSwf.root.gotoAndPlay(0);
        CSoundManager.Instance.PlaySound("snd_info_evolution");
    }
}
