/*
 * Lets the player choose a spirit stone for one card slot. It shows the stone in the calling slot,
 * a sorted and paged list of owned stones, and a detail panel for equipping, enchanting, selling
 * or evolving the selected stone. Open must be called first: it runs Init once, records the
 * caller, and then either requests the item list or uses the loaded inventory, and both paths end
 * in OnRecvSpiritStoneList. Each action sends a network message after a confirmation box.
 * OnRecvEnchant then animates EXP from the copy taken in OnConfirmEnchant up to the caller's
 * updated stone.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;

public class SpiritStonePopup : MonoBehaviour
{
	/// <summary>
	/// Set by Open and cleared in OnDisable, so it is non-null only between opening the popup and
	/// deactivating it.
	/// </summary>
	public static SpiritStonePopup Instance { get; private set; }
	public SpiritStoneSlotBehaviour Caller {
		get { return m_Caller; }
	}

    /// <summary>
    /// True only while EnchantResultRoutine is animating; OnClickScreenCover checks it before
    /// jumping to the final state.
    /// </summary>
    private bool IsCanSkipEnchantResultPerform { get; set; }

    #region Sort
    /// <summary>
    /// Member names are matched against sort option button names in OnClickSortCategoryBtn and
    /// parsed in OnClickSortOptionBtn, so a rename must be mirrored on the buttons.
    /// </summary>
    public enum eSortCategory
    {
        ELEMENT = 1, 
        RARITY      ,
    }

    /// <summary>
    /// The values act as multipliers in Compare, and OnClickSortTypeBtn toggles the type by
    /// negating the value, so they must stay +1 and -1.
    /// </summary>
    public enum eSortType
    {
        HIGH    = 1, 
        LOW     = -1,
    }
    #endregion

    #region Member Var
    #region Slot Info
    public SpiritStoneSlotBehaviour m_EquipedSpiritStoneSlot;
    public UILabel m_SlotTitleLabel;
    public UISprite m_SlotExpMainGauge;
    public UISprite m_SlotExpPlusGauge;
    public UILabel m_SlotNameLabel;
    public List<GameObject> m_SlotSkillObjList;
    public GameObject m_EvolutionBtnObj;
    public MovieClipBehaviour m_LvUpSwf;
    #endregion
    #region Sort
    public UIButton m_SortCategoryBtn;
    public UISprite m_SortTypeBtnHighLowIcon;
    public GameObject m_SortOptionListObj;
    #endregion

    #region Stone List
    public GameObject m_SpiritStoneListObj;
    
    public List<SpiritStoneBehaviour> m_StoneContentList;
    public UILabel m_StoneCntLabel;
    /// <summary>
    /// The setter clamps with Min before Max, so an empty list (MaxPage 0) still yields page 1;
    /// with MaxPage 3, a value of 5 becomes 3. It then enables prev/next to match and re-renders
    /// the page.
    /// </summary>
    public int CurPage {
        get { return m_CurPage; }
        private set {
            int maxPage = MaxPage;
            m_CurPage = Mathf.Min(maxPage, value);
            m_CurPage = Mathf.Max(1, m_CurPage);
            
            m_PrevBtn.SetEnableWithOtherWidgets(m_CurPage > 1);
            m_NextBtn.SetEnableWithOtherWidgets(m_CurPage < maxPage);

            RenderList();
        }
    }
    /// <summary>
    /// Ceiling division of the cached count by the page size: 25 stones with 12 widgets gives 2 + 1
    /// = 3 pages, and 0 stones gives 0.
    /// </summary>
    public int MaxPage {
        get{
            return m_CachedStoneList.Count / StoneCntPerPage
                 + (m_CachedStoneList.Count % StoneCntPerPage > 0 ? 1 : 0);
        }
    }
    private int StartIdx {
        get{ return (CurPage - 1) * StoneCntPerPage; }
    }
    public UILabel m_PageLabel;
    public UIButton m_PrevBtn;
    public UIButton m_NextBtn;
    /// <summary>
    /// Page size is the number of content widgets assigned to m_StoneContentList.
    /// </summary>
    public int StoneCntPerPage { get{ return m_StoneContentList.Count; } }
    #endregion
    
    #region Addition Popup
    public GameObject m_AdditionPopupObj;
    public UILabel m_AdditionPopupTitleLabel;
    public UILabel m_SellPriceLabel;
    public SpiritStoneBehaviour m_SelectedStone;
    public UILabel m_SelectedStoneNameLabel;
    public List<GameObject> m_SelectedStoneSkillObjList;
    public UILabel m_EnchantNoticeLabel;
    public UIButton m_EnchantBtn;
    public UIButton m_ChangeBtn;
    public GetGoldGpDisplayBehaviour m_GetGoldGpDisplay;
    public GameObject m_ScreenCoverBtnObj;
    #endregion
    private bool IsInit { get; set; }
    #endregion

    #region Private Params
    /// <summary>
    /// Snapshot of the inventory taken in OnRecvSpiritStoneList, sorted in place and paged by
    /// RenderList.
    /// </summary>
    private List<SpiritStone> m_CachedStoneList = new List<SpiritStone>();
    private int m_CurPage = 1;
    #endregion
    
    private SpiritStoneSlotBehaviour m_Caller;

    // Addition Popup
    private SpiritStone m_PerformStone;
    
    // Sort
    private eSortCategory m_SortCategory = eSortCategory.ELEMENT;
    /// <summary>
    /// Starts at HIGH and is flipped by OnClickSortTypeBtn; Compare reads it when no direction is
    /// passed.
    /// </summary>
    private eSortType m_SortType = eSortType.HIGH;
    /// <summary>
    /// Filled by Init only; SortList indexes it by the current category, so sorting before Init
    /// would throw KeyNotFoundException.
    /// </summary>
    private Dictionary<eSortCategory, System.Comparison<SpiritStone>> m_SortFuncDic
        = new Dictionary<eSortCategory, System.Comparison<SpiritStone>>();
    private Dictionary<eSortType, string> m_SortTypeBtnSprDic
        = new Dictionary<eSortType, string>();
    /// <summary>
    /// RARITY maps to empty text because RefreshSortCategoryBtn shows a stars object instead of a
    /// label for that category.
    /// </summary>
    private Dictionary<eSortCategory, string> m_SortCategoryStrDic
        = new Dictionary<eSortCategory, string>();
    private static Color m_SelectedCategoryColor = new Color(78f / 255f, 210f / 255f, 254f / 255f);

    // Slot Info
    private float m_MaxExpGaugeLen;

	/// <summary>
	/// A script on the clip's last frame hides the level-up clip, so each StartLvUpEffect plays
	/// once and then disappears; the clip starts hidden.
	/// </summary>
	void Start() {
        this.m_LvUpSwf.movieClip.addFrameScript
        (
            this.m_LvUpSwf.movieClip.totalFrames
          , delegate(pumpkin.events.CEvent e)
            {
                this.m_LvUpSwf.gameObject.SetActive(false);
            }
        );
		this.m_LvUpSwf.gameObject.SetActive(false);
	}

    /// <summary>
    /// IsInit guards the Add calls, since adding an existing key would throw on a second Open. The
    /// full gauge width is read from the main gauge's initial x scale, so this must run before
    /// RenderExpMainGauge first changes that scale.
    /// </summary>
    private void Init() {
        if (!this.IsInit) {
            this.IsInit = true;
            // Sorting Functions
            m_SortFuncDic.Add(eSortCategory.ELEMENT, SortByElement);
            m_SortFuncDic.Add(eSortCategory.RARITY , SortByValue);
            
            m_SortTypeBtnSprDic.Add(eSortType.HIGH, "thumb_listBox_alignUp");
            m_SortTypeBtnSprDic.Add(eSortType.LOW , "thumb_listBox_alignDown");

            m_SortCategoryStrDic.Add(eSortCategory.ELEMENT, DBManager.Instance.GetText("ui_ch_array_attribute"));
            m_SortCategoryStrDic.Add(eSortCategory.RARITY , string.Empty);
            
            m_MaxExpGaugeLen = this.m_SlotExpMainGauge.transform.localScale.x;
        }
    }
    #region UI Rendering
    /// <summary>
    /// Every content widget is filled, and widgets past the end of the list get null. Page 2 with
    /// 12 widgets and 15 stones shows items 12 to 14 and blanks nine widgets. Passing false skips
    /// only the page label.
    /// </summary>
    public void RenderList(bool bIncludePage = true) {
        int startIdx = StartIdx;
        int idx = 0;
        for (int i = 0; i < StoneCntPerPage; ++i) {
            idx = startIdx + i;
			SpiritStone stoneInfo = (m_CachedStoneList.Count > idx) ? m_CachedStoneList[idx] : null;
            m_StoneContentList[i].StoneInfo = stoneInfo;
        }
        if (bIncludePage) {
            m_PageLabel.text = string.Format("{0} / {1}", CurPage, MaxPage); 
        }
    }
	#endregion

    #region Sort Functions
    /// <summary>
    /// Returns -1 when a is larger and +1 when it is smaller, multiplied by the direction; HIGH
    /// puts larger values first. Compare(5, 3) gives -1 under HIGH and +1 under LOW. With no
    /// direction passed, the popup's current m_SortType applies.
    /// </summary>
    int Compare(int a, int b, int? sortType = null)
    {
        if (!sortType.HasValue) {
            sortType = (int)m_SortType;
        }

        return a == b ? 0 : (a > b ? -1 : +1) * sortType.Value;
    }

    /// <summary>
    /// Stones whose element matches the calling slot come first whatever the current direction,
    /// because HIGH is passed explicitly.
    /// </summary>
    int SortyBySloteElement(SpiritStone a, SpiritStone b)
    {
        // 석판의 속성과 슬롯의 속성이 같은 것을 우선으로 한다.
        int aValue = a.ItemInfo.It_Element == m_Caller.Element ? 1 : 0;
        int bValue = b.ItemInfo.It_Element == m_Caller.Element ? 1 : 0;

        return Compare(aValue, bValue, (int)eSortType.HIGH);
    }

    /// <summary>
    /// Final tiebreak: larger IDs always come first, whatever the current direction.
    /// </summary>
    int SortByID(SpiritStone a, SpiritStone b)
    {
        return Compare(a.ID, b.ID, (int)eSortType.HIGH);
    }
    
    /// <summary>
    /// RARITY order sorts by It_Value in the current direction, then by ID.
    /// </summary>
    int SortByValue(SpiritStone a, SpiritStone b)
    {
        int ret = Compare(a.ItemInfo.It_Value, b.ItemInfo.It_Value);
        return ret != 0 ? ret : SortByID(a, b);
    }

    /// <summary>
    /// ELEMENT order puts slot-matching stones first, then sorts by element number in the current
    /// direction, then by It_Value and ID.
    /// </summary>
    int SortByElement(SpiritStone a, SpiritStone b)
    {
        int ret = SortyBySloteElement(a, b);
        if (ret == 0) {
            ret = Compare((int)a.ItemInfo.It_Element, (int)b.ItemInfo.It_Element);
        }
        return ret != 0 ? ret : SortByValue(a, b);
    }
    #endregion

    #region UI Event Methods
    /// <summary>
    /// Init must run before the render and sort calls below, because they use the dictionaries and
    /// the stored gauge width.
    /// </summary>
    public void Open(SpiritStoneSlotBehaviour caller) {
        Init();

        SpiritStonePopup.Instance = this;

        m_Caller = caller;

        this.gameObject.SetActive(true);

        RenderEquipedSlot();
        RefreshSortCategoryBtn();
        RefreshSortTypeBtn();

        // Until the reply arrives the list object stays hidden; OnRecvSpiritStoneList shows it
        // again.
        if (!Singleton<SpiritStoneInventory>.Instance.IsInit) {
            this.m_SpiritStoneListObj.SetActive(false);
            CS_Item_List msg = new CS_Item_List();
            NetworkManager.Instance.ReqSendMsg(msg);
            // Call OnRecvSpiritStoneList Below.
        }
        else {
            OnRecvSpiritStoneList();
        }
	}

    /// <summary>
    /// Clears all transient state on close, including a half-played enchant animation and the
    /// screen cover, and restores the list view so the next Open starts clean.
    /// </summary>
    void OnDisable() {
        SpiritStonePopup.Instance = null;

        this.m_LvUpSwf.gameObject.SetActive(false);
        m_GetGoldGpDisplay.Stop();

        StopAllCoroutines();
        
        m_ScreenCoverBtnObj.SetActive(false);
        IsCanSkipEnchantResultPerform = false;

        m_SlotExpPlusGauge.gameObject.SetActive(false);
        m_SortOptionListObj.SetActive(false);
        m_AdditionPopupObj.SetActive(false);
        m_SpiritStoneListObj.SetActive(true);
    }

    /// <summary>
    /// Rebuilds the snapshot from the inventory's values, then sorts by the current category.
    /// Sorting resets to page 1 and renders.
    /// </summary>
    public void OnRecvSpiritStoneList() {
        this.m_SpiritStoneListObj.SetActive(true);

        m_CachedStoneList = new List<SpiritStone>(Singleton<SpiritStoneInventory>.Instance.SpiritStones.Values);

        SortList();

        m_StoneCntLabel.text = Singleton<SpiritStoneInventory>.Instance.SpiritStoneCntStr;
    }

    /// <summary>
    /// Every reorder returns to page 1. Because the comparisons end in an ID tiebreak, the order is
    /// fully determined when IDs differ.
    /// </summary>
    private void SortList() {
        m_CachedStoneList.Sort(m_SortFuncDic[m_SortCategory]);

        // 페이지 리셋
        ResetPage();
    }

    /// <summary>
    /// Assigning through the CurPage setter also refreshes the prev/next buttons and renders the
    /// list.
    /// </summary>
    private void ResetPage() {
        CurPage = 1;
    }

    #region UI Rendering
	/// <summary>
	/// Restarts the clip from frame 0; the frame script added in Start hides it again when it ends.
	/// </summary>
	private void StartLvUpEffect() {
		this.m_LvUpSwf.gameObject.SetActive(true);

		this.m_LvUpSwf.movieClip.gotoAndPlay(0);

        CSoundManager.Instance.PlaySound("snd_upgrade_levelup");
	}

    /// <summary>
    /// Mirrors the caller's stone into the slot widget, and shows the title label only for an empty
    /// slot. Evolution is offered only for a max-level stone whose It_Value is below 6.
    /// </summary>
    private void RenderEquipedSlot() {
        m_EquipedSpiritStoneSlot.SetData(m_Caller.Element, m_Caller.StoneInfo, m_Caller.SlotIdx);

        SpiritStone stoneInfo = m_Caller.StoneInfo;
        // Title
        m_SlotTitleLabel.gameObject.SetActive(stoneInfo == null);

        // Props.
        RenderStoneSlot
        (
            stoneInfo
          , null
          , m_SlotNameLabel
          , m_SlotSkillObjList
        );

        // Exp Gauge
        // Main
        RenderExpMainGauge(stoneInfo);
        
        // Evolution btn.
        m_EvolutionBtnObj.SetActive(stoneInfo != null && stoneInfo.IsMaxLv && stoneInfo.ItemInfo.It_Value < 6);
    }

    private void RenderExpMainGauge(SpiritStone stoneInfo) {
        Vector3 tmpVal = this.m_SlotExpMainGauge.transform.localScale;
        // CurExpRate is expected in 0..1. For example, a rate of 0.5 on a bar 200 wide gives a
        // scale of 100. An empty slot shows an empty bar.
        tmpVal.x = stoneInfo != null ? stoneInfo.CurExpRate * m_MaxExpGaugeLen : 0f;
        this.m_SlotExpMainGauge.transform.localScale = tmpVal;
    }

    /// <summary>
    /// Used for the equipped slot, the selected-stone panel and the enchant animation; stone is
    /// null when only the labels should change. Skill rows past the item's skill id count are
    /// hidden.
    /// </summary>
    private void RenderStoneSlot(SpiritStone stoneInfo
                          , SpiritStoneBehaviour stone
                          , UILabel nameLabel
                          , List<GameObject> skillObjList) {
        if (stone != null) {
            stone.StoneInfo = stoneInfo;
        }

        if (stoneInfo != null) {
            nameLabel.text = string.Format("[FFFFFF]{0}[-]{1}", stoneInfo.LvStr, DBManager.Instance.GetText(stoneInfo.ItemInfo.It_na_id_Symbol));
            
            for (int i = 0; i < skillObjList.Count; ++i) {
			    Skill skillInfo = (stoneInfo.ItemInfo.It_Skill_ids.Count > i) ? DBManager.Instance.GetSkill(stoneInfo.ItemInfo.It_Skill_ids[i]) : null;
                GameObject obj = skillObjList[i];
                if (skillInfo == null) {
                    obj.SetActive(false);
                } else {
                    obj.SetActive(true);
                    // The description is built from the stone's current level, so the text changes
                    // as the stone levels up.
                    obj.transform.Find("Label").GetComponent<UILabel>().text = skillInfo.GetDescStr(1, stoneInfo.Lv);

                    if (i > 0) {
                        // Each visible row after the first is laid out relative to the row before
                        // it, with a spacing argument of 5.
                        UIUtil.RepositionObj(skillObjList[i - 1].transform, obj.transform, 5f);
                    }
                }
            }
        } else {
            nameLabel.text = DBManager.Instance.GetText("ui_item_main_empty");
            foreach (GameObject skillObj in skillObjList) {
                skillObj.SetActive(false);
            }
        }
    }
    #endregion

    /// <summary>
    /// Both page buttons go through the clamping setter, so they stop at the first and last page.
    /// </summary>
    private void OnClickPrevBtn() {
        --CurPage;
    }

    private void OnClickNextBtn() {
        ++CurPage;
    }
    
    private void RefreshSortTypeBtn() {
        m_SortTypeBtnHighLowIcon.spriteName = m_SortTypeBtnSprDic[m_SortType];
    }
    /// <summary>
    /// Negating +1 or -1 toggles between HIGH and LOW; the list is re-sorted and returns to page 1.
    /// </summary>
    private void OnClickSortTypeBtn() {
        m_SortType = (eSortType)((int)m_SortType * -1);
        
        RefreshSortTypeBtn();

        SortList();
    }

    private void RefreshSortCategoryBtn() {
        m_SortCategoryBtn.transform.Find("Label").GetComponent<UILabel>().text = m_SortCategoryStrDic[m_SortCategory];
        m_SortCategoryBtn.transform.Find("Stars").gameObject.SetActive(m_SortCategory == eSortCategory.RARITY);
    }
    /// <summary>
    /// Highlights the option whose GameObject name equals the current category's enum name; the
    /// CloseBtn child is skipped because it is not a category.
    /// </summary>
    private void OnClickSortCategoryBtn() {
        m_SortOptionListObj.SetActive(true);

        UIButtonMessage[] optionBtnList = m_SortOptionListObj.GetComponentsInChildren<UIButtonMessage>();
        foreach (UIButtonMessage optionBtn in optionBtnList) {
            if (optionBtn.name == "CloseBtn") {
                continue;
            }

            bool bIsSelected = m_SortCategory.ToString() == optionBtn.name;
            // Icon
            optionBtn.transform.Find("OnCtrls").gameObject.SetActive(bIsSelected);
            
            // color
            GameObject labelObj = optionBtn.transform.Find("Label").gameObject;
            UIWidget[] widgetList = labelObj.GetComponentsInChildren<UIWidget>();
            foreach (UIWidget widget in widgetList) {
                widget.color = bIsSelected ? m_SelectedCategoryColor : Color.white;
            }
        }
    }
    /// <summary>
    /// The button's name must match an eSortCategory member exactly, otherwise Enum.Parse throws.
    /// </summary>
    private void OnClickSortOptionBtn(GameObject btnObj) {
        m_SortCategory = (eSortCategory)System.Enum.Parse(typeof(eSortCategory), btnObj.name);

        OnClickSortOptionCloseBtn();

        RefreshSortCategoryBtn();
        SortList();
    }
    private void OnClickSortOptionCloseBtn() {
        m_SortOptionListObj.SetActive(false);
    }

    /// <summary>
    /// Deactivating the object triggers OnDisable, which does all the cleanup.
    /// </summary>
    private void OnClickCloseBtn() {
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// Content objects are named by their index in m_StoneContentList, which int.Parse relies on,
    /// and empty widgets are ignored. The title key is the equip or enchant wording depending on
    /// whether the slot is empty, with a _nope variant when the elements differ.
    /// </summary>
    private void OnClickStoneListContent(GameObject contentObj) {
        int objIdx = int.Parse(contentObj.name);
        SpiritStoneBehaviour matStone = m_StoneContentList[objIdx];
        if (matStone.StoneInfo != null) {
            m_SpiritStoneListObj.SetActive(false);
            m_AdditionPopupObj.SetActive(true);
        
            m_AdditionPopupTitleLabel.text = DBManager.Instance.GetText
            (
                m_Caller.Element == matStone.StoneInfo.ItemInfo.It_Element
                ? (m_Caller.StoneInfo == null ? "ui_item_select_equip" : "ui_item_select_enchg")
                : (m_Caller.StoneInfo == null ? "ui_item_select_equip_nope" : "ui_item_select_enchg_nope")
            );
            m_SellPriceLabel.text = string.Format(DBManager.Instance.GetText("ui_item_select_sell_info"), matStone.StoneInfo.ItemInfo.It_Selling_Price);

            RenderStoneSlot
            (
                matStone.StoneInfo
              , m_SelectedStone
              , m_SelectedStoneNameLabel
              , m_SelectedStoneSkillObjList
            );

            // Enchanting needs an equipped stone to feed, while equipping or changing needs the
            // selected stone's element to match the slot.
            bool bCanEnchant = m_Caller.StoneInfo != null;
            m_EnchantBtn.SetEnableWithLabel(bCanEnchant);

            m_ChangeBtn.GetComponentInChildren<UILabel>().text = DBManager.Instance.GetText
            (
                m_Caller.StoneInfo == null ? "ui_item_select_bt_equip" : "ui_n_button_change"
            );
            m_ChangeBtn.SetEnableWithLabel
            (
                m_Caller.Element == matStone.StoneInfo.ItemInfo.It_Element
            );

            m_EnchantNoticeLabel.text = bCanEnchant
                                      ? string.Format(DBManager.Instance.GetText("ui_item_select_enc_info"), NumValCalculator.CalcSpiritStoneEnchantPrice(m_Caller.StoneInfo.Lv, m_Caller.StoneInfo.ItemInfo))
                                      : string.Empty;

            // Previews the EXP the selected stone would add, as a fraction of the equipped stone's
            // It_Need_Exp; a base EXP of 50 against a need of 200 gives 0.25.
            float plusGaugeRate = 0f;
            if (bCanEnchant) {
                plusGaugeRate = (float)matStone.StoneInfo.ItemInfo.It_Base_Exp / (float)m_Caller.StoneInfo.ItemInfo.It_Need_Exp;
            }
            SetPlusExpGauge(plusGaugeRate);
        }
    }

    /// <summary>
    /// Caps the preview at the unfilled part of the bar: with CurExpRate 0.9, a rate of 0.25
    /// becomes 0.1. An empty slot or a full bar hides it. The plus bar is placed at the main bar's
    /// x plus its width, minus 1.
    /// </summary>
    private void SetPlusExpGauge(float rate) {
        // No additional roll for maxlv spirit stone.
        if (m_Caller.StoneInfo == null || m_Caller.StoneInfo.CurExpRate >= 1.0f) {
            rate = 0f;
        }
        else {
            rate = Mathf.Min(1f - m_Caller.StoneInfo.CurExpRate, rate);
        }
        if (rate == 0f) {
            m_SlotExpPlusGauge.gameObject.SetActive(false);
        }
        else {
            Transform tf = m_SlotExpPlusGauge.transform;
            Vector3 tmpVal = tf.localScale;
            tmpVal.x = rate * m_MaxExpGaugeLen;
            tf.localScale = tmpVal;

            tmpVal = tf.localPosition;
            tmpVal.x = m_SlotExpMainGauge.transform.localPosition.x
                     + m_SlotExpMainGauge.transform.localScale.x
                     - 1f;
            tf.localPosition = tmpVal;

            m_SlotExpPlusGauge.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Returns from the detail panel to the list and hides the EXP preview.
    /// </summary>
    private void OnClickAddPopupCloseBtn() {
        m_SlotExpPlusGauge.gameObject.SetActive(false);
        m_AdditionPopupObj.SetActive(false);
        m_SpiritStoneListObj.SetActive(true);
    }

    /// <summary>
    /// The parent CardInfoPopup's message boxes handle the confirmation; OnConfirmSell runs only if
    /// the player accepts.
    /// </summary>
    private void OnClickAddPopupSellBtn() {
        m_Caller.m_Parent.m_MsgBoxYN.OpenByFullStrDesc(OnConfirmSell
                                                     , "ui_ch_menu_sell"
                                                     , string.Format(DBManager.Instance.GetText("ui_item_select_sell_caution"), m_SelectedStone.StoneInfo.ItemInfo.It_Selling_Price)
                                                     , "ui_ch_menu_sell"
                                                     , null, false);
    }
    /// <summary>
    /// Sends the selected stone's handle as the first sell_item_sid entry, then returns to the
    /// list; the cached list is not rebuilt here.
    /// </summary>
    private void OnConfirmSell() {
        CS_Item_Sell msg = new CS_Item_Sell();
        msg.sell_item_sid[0] = m_SelectedStone.StoneInfo.Handle;
        NetworkManager.Instance.ReqSendMsg(msg);
        
        OnClickAddPopupCloseBtn();
    }
    /// <summary>
    /// A max-level stone cannot take more EXP, so a notice is shown instead of the confirmation.
    /// </summary>
    private void OnClickAddPopupEnchantBtn() {
        if (m_Caller.StoneInfo.IsMaxLv) {
            m_Caller.m_Parent.m_MsgBoxNotice.Open(null, "ui_main_enc_nope", "ui_main_enc_nope_info", null, null, false);
            return;
        }

        m_Caller.m_Parent.m_MsgBoxYN.Open(OnConfirmEnchant
                                        , "ui_item_select_enc_check"
                                        , "ui_item_select_enc_caution"
                                        , "ui_item_select_bt_enchant", null, false);
    }
    
    /// <summary>
    /// The copy keeps the level and EXP from before the enchant. When the result arrives,
    /// EnchantResultRoutine animates from this copy to m_Caller.StoneInfo.
    /// </summary>
    private void OnConfirmEnchant() {
        m_PerformStone = new SpiritStone(m_Caller.StoneInfo);  // Deep copy.
        
        CS_Item_Enchant msg = new CS_Item_Enchant();
        msg.item_sid = m_SelectedStone.StoneInfo.Handle;
        msg.card_sid = m_Caller.m_Parent.CardInfo.Handle;
        msg.slot = m_Caller.SlotIdx;
        NetworkManager.Instance.ReqSendMsg(msg);
        
        // OnRecvEnchant Below.

        OnClickAddPopupCloseBtn();
    }

    /// <summary>
    /// Scans the card's other slots, skipping the caller's own slot whose stone would be replaced,
    /// for a stone with the same It_Icon_word.
    /// </summary>
    private bool HasSpiritStoneSameWord(int word) {
        int slotCnt = m_Caller.m_Parent.CardInfo.CharInfo.SpiritStoneSlotCnt;
        for (int i = 0; i < slotCnt; ++i) {
            if (i != m_Caller.SlotIdx) {
                SpiritStone stoneInfo = m_Caller.m_Parent.CardInfo.GetSpiritStone(i);
                if (stoneInfo != null && stoneInfo.ItemInfo.It_Icon_word == word) {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Blocks a stone whose icon word is already equipped in another slot, with different notice
    /// text for unique items. Otherwise the confirmation wording depends on whether the slot is
    /// empty (equip) or filled (change).
    /// </summary>
    private void OnClickAddPopupChangeBtn() {
        if (HasSpiritStoneSameWord(m_SelectedStone.StoneInfo.ItemInfo.It_Icon_word)) {
            m_Caller.m_Parent.m_MsgBoxNotice.Open
            (
                null
              , "ui_item_select_equip_nope"
              , m_SelectedStone.StoneInfo.ItemInfo.IsUnique
              ? "ui_main_equip_nope_unique"
              : "ui_main_equip_nope"
              , null, null, false
            );
            return;
        }
        
        if (m_Caller.StoneInfo == null) {
            m_Caller.m_Parent.m_MsgBoxYN.Open(OnConfirmChange
                                            , "ui_item_select_bt_equip"
                                            , "ui_item_select_equip_caution"
                                            , "ui_item_select_bt_equip"
                                            , null, false);
        }
        else {
            m_Caller.m_Parent.m_MsgBoxYN.Open(OnConfirmChange
                                            , "ui_item_select_change_check"
                                            , "ui_item_select_change_caution"
                                            , "ui_n_button_change"
                                            , null, false);
        }
    }
    /// <summary>
    /// The request names the selected stone, the card and the slot index; the slot display is not
    /// updated here.
    /// </summary>
    private void OnConfirmChange() {
        CS_Item_Equip msg = new CS_Item_Equip();
        msg.item_sid = m_SelectedStone.StoneInfo.Handle;
        msg.card_sid = m_Caller.m_Parent.CardInfo.Handle;
        msg.slot = m_Caller.SlotIdx;
        NetworkManager.Instance.ReqSendMsg(msg);

        OnClickAddPopupCloseBtn();
    }

    /// <summary>
    /// Reachable only while the evolution button is shown, so the caller's stone is non-null and at
    /// max level; the price comes from NumValCalculator.
    /// </summary>
    private void OnClickEvolutionBtn() {
        m_Caller.m_Parent.m_MsgBoxYN.OpenByFullStrDesc
        (
            OnConfirmEvolution
          , "ui_item_select_evol_check"
          , string.Format(DBManager.Instance.GetText("ui_item_select_evol_caution"), NumValCalculator.CalcSpiritStoneEvolutionPrice(m_Caller.StoneInfo.ItemInfo))
          , "ui_item_main_bt_evol", null, false
        );
    }
    /// <summary>
    /// The evolution request names only the card and the slot, not a stone handle.
    /// </summary>
    private void OnConfirmEvolution() {
        CS_Item_Evol msg = new CS_Item_Evol();
        msg.card_sid = m_Caller.m_Parent.CardInfo.Handle;
        msg.slot = m_Caller.SlotIdx;
        NetworkManager.Instance.ReqSendMsg(msg);
    }
    
    #region Close Popup
    /// <summary>
    /// OnDisable stops this display when the popup closes.
    /// </summary>
    public void StartGetGoldGpDisplay(int gold, int gp = 0) {
        m_GetGoldGpDisplay.Open(gold, gp);
    }
    #endregion

    
    private void OnClickGetGoldGpDisplay() {
        m_GetGoldGpDisplay.OnClick();
    }

    /// <summary>
    /// Acts only while the routine allows skipping. It stops the animation, plays the level-up
    /// effect if the final level is above the pre-enchant copy, and renders the final stone
    /// directly.
    /// </summary>
    private void OnClickScreenCover() {
        if (IsCanSkipEnchantResultPerform) {
            StopAllCoroutines();

            m_ScreenCoverBtnObj.SetActive(false);
            IsCanSkipEnchantResultPerform = false;
            SpiritStone stone = m_Caller.StoneInfo;
            if (stone.Lv > m_PerformStone.Lv) {
                StartLvUpEffect();
            }
            RenderEquipedSlot();
        }
    }

    #region Enchant Result
    /// <summary>
    /// The cover stays up during the animation; skipping is enabled later by the routine itself.
    /// </summary>
    public void OnRecvEnchant() {
        IsCanSkipEnchantResultPerform = false;
        m_ScreenCoverBtnObj.SetActive(true);
        StartCoroutine(EnchantResultRoutine());
    }

#endregion

	/// <summary>
	/// Closes the innermost open layer first: the sort options, then the detail panel, then the
	/// popup itself.
	/// </summary>
	public void OnAppBackButtonClick() {
        if (m_SortOptionListObj.activeSelf) {
            OnClickSortOptionCloseBtn();
        }
        else if (m_AdditionPopupObj.activeSelf) {
            OnClickAddPopupCloseBtn();
        }
        else {
            OnClickCloseBtn();
        }
	}

    /// <summary>
    /// Each outer pass animates one level while the copy's Lv is below the slot stone's Lv: it
    /// fills to ReqExp, and remainExp loses what was animated. The last pass adds the leftover. For
    /// example, old Exp 40 with ReqExp 100 (rate 0.4) fills 60 EXP in 0.75 × 0.6 = 0.45 s, about
    /// 133 EXP per second.
    /// </summary>
    private IEnumerator EnchantResultRoutine() {
        // Data Editing
        SpiritStone baseStone = m_Caller.StoneInfo;
        int remainExp = baseStone.Exp - m_PerformStone.Exp;

        // The inventory list is rebuilt before the animation starts.
        OnRecvSpiritStoneList();

        float intervalPerLvForThisLoop = 0.75f;
        bool  bNeedLvUp = false;
        int   targetExpForThisLoop = 0;
        float targetTimeForThisLoop = 0.0f;

        float prevExp;
        float expPerSec;
        float prevTime;

        // Perform Results
        IsCanSkipEnchantResultPerform = true;
        yield return null;  // Stand by for network packet.
        
        while (true) {
            bNeedLvUp = baseStone.Lv > m_PerformStone.Lv;
            targetExpForThisLoop = bNeedLvUp ? m_PerformStone.ReqExp : m_PerformStone.Exp + remainExp;
            remainExp -= targetExpForThisLoop - m_PerformStone.Exp;

            prevExp = m_PerformStone.Exp;
            // Level-up passes take time in proportion to the unfilled fraction, with a floor of
            // 0.0075 s; the final pass always takes 0.75 s.
            intervalPerLvForThisLoop = bNeedLvUp ? 0.75f * Mathf.Max((1f - m_PerformStone.CurExpRate), 0.01f) : 0.75f;
            expPerSec = (targetExpForThisLoop - prevExp) / intervalPerLvForThisLoop;

            prevTime = Time.time;
            targetTimeForThisLoop = prevTime + intervalPerLvForThisLoop;
            while (true) {
                yield return null;

                float curTime = Time.time;
                bool bIsEnd = false;
                // Once the target time is reached, Exp snaps to the exact target, so truncating
                // prevExp to int never leaves the bar short.
                if (curTime >= targetTimeForThisLoop) {
                    bIsEnd = true;
                    m_PerformStone.Exp = targetExpForThisLoop;
                }
                else {
                    // EXP accumulates in a float between frames, and only the truncated value is
                    // stored.
                    prevExp += expPerSec * (curTime - prevTime);
                    m_PerformStone.Exp = (int)prevExp;

                    prevTime = curTime;
                }

                RenderExpMainGauge(m_PerformStone);
                if (bIsEnd) {
                    break;
                }
            }
            
            // After a level-up pass, the name and skill text are redrawn for the copy and the loop
            // continues; a pass without a level-up is the last.
            if (bNeedLvUp) {
                StartLvUpEffect();

                RenderStoneSlot(m_PerformStone
                              , null
                              , m_SlotNameLabel
                              , m_SlotSkillObjList);
            }
            else {
                break;
            }
        }

        // The final render uses the real slot stone in place of the animated copy.
        RenderEquipedSlot();

        IsCanSkipEnchantResultPerform = false;
        m_ScreenCoverBtnObj.SetActive(false);
    }
    #endregion
}
