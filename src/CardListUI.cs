/*
 * Shows the player's inventory cards in a paged grid of fixed slot widgets, with sorting by stat
 * and filtering by element or manager position. LoadFromInven copies every inventory card into a
 * cached list. A filter method rebuilds the filtered list from that cache, and SortList orders it
 * with the comparison for the current category and resets to page 1. Setting CurPage renders that
 * page's slice into the slots. Sort choices live in static fields, so the next instance opens with
 * the last category and direction, and Start must run before Init because Init reads the sort
 * labels that Start loads.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CardListUI : MonoBehaviour
{
    #region temp
    /// <summary>
    /// Each value names a child object in the sort option list and the button that selects it;
    /// OnClickSortOptionBtn parses the button name back into this enum, so the names must match
    /// exactly.
    /// </summary>
    public enum eSortCategory
    {
        FAVORITE = 1,
        GET = 2,
        ELEMENT = 3,
        LV = 4,
        POW = 5,
        TEC = 6,
        PHY = 7,
        SPD = 8,
        COST = 9,
        RARITY = 10,
    }

    /// <summary>
    /// The values are used as multipliers in Compare and SortByGet, and OnClickSortTypeBtn switches
    /// between them by multiplying by -1.
    /// </summary>
    public enum eSortType
    {
        HIGH = 1,
        LOW = -1,
    }

    /// <summary>
    /// Records which filter checkbox is active so RefreshFilter can reapply it; GetFilterBtn maps
    /// each value to its checkbox.
    /// </summary>
    public enum eFilterCategory
    {
        All = 0,
        Fire = 1,
        Electric = 2,
        Wind = 3,
        Light = 4,
        Darkness = 5,
        MN = 6,
    }
    #endregion

    #region static
    /// <summary>
    /// Text tint for the labels of the selected entry in the opened sort option list; every other
    /// entry is set to white.
    /// </summary>
    static Color m_SelectedCategoryColor = new Color(0.30588236f, 0.8235294f, 0.99607843f);
    /// <summary>
    /// Static so the sort category chosen on one instance carries over to the next; the instance
    /// fields below copy these at construction, and the sort handlers write back to them.
    /// </summary>
    static eSortCategory m_PrevSortCategory = eSortCategory.ELEMENT;
    static eSortType m_PrevSortType = eSortType.HIGH;
    #endregion

    #region property
    public GameObject m_ContentPrefab;
    /// <summary>
    /// The slot widgets of one page; their count sets CardCntPerPage, and slot i shows the card at
    /// StartIdx + i of the filtered list.
    /// </summary>
    public List<CardListUIContent> m_CardContentList;

    public GameObject m_SortOptionListObj;

    public UIButton m_SortCategoryBtn;
    public UIButton m_SortTypeBtn;
    public UISprite m_SortTypeBtnHighLowIcon;

    public UILabel m_CardCntLabel;

    public UICheckbox m_AllFilterBtn;
    public UICheckbox m_FireFilterBtn;
    public UICheckbox m_WindFilterBtn;
    public UICheckbox m_ElectricFilterBtn;
    public UICheckbox m_LightFilterBtn;
    public UICheckbox m_DarknessFilterBtn;
    public UICheckbox m_MnFilterBtn;

    public UILabel m_PageLabel;
    public UIButton m_PrevBtn;
    public UIButton m_NextBtn;

    public UIDraggablePanel m_ScrollPanel;
    #endregion

    #region variable
    #region sorting
    /// <summary>
    /// Maps each sort category to its comparison and is filled in the constructor; SortList looks
    /// up m_SortCategory here, so every category needs an entry.
    /// </summary>
    private Dictionary<eSortCategory, Comparison<InvenCard>> m_SortFuncDic =
        new Dictionary<eSortCategory, Comparison<InvenCard>>();
    private Dictionary<eSortType, string> m_SortTypeBtnSprDic = new Dictionary<eSortType, string>();
    /// <summary>
    /// Filled once in Start from localized text; RARITY maps to an empty label because
    /// RefreshSortCategoryBtn shows a star graphic for it instead.
    /// </summary>
    private Dictionary<eSortCategory, string> m_SortCategoryStrDic = new Dictionary<eSortCategory, string>();
    #endregion

    /// <summary>
    /// Holds every inventory card after LoadFromInven; the flag methods such as UncheckAll and
    /// ForEach walk this whole list, including cards the filter hides.
    /// </summary>
    private List<InvenCard> m_CachedCardList = new List<InvenCard>();
    /// <summary>
    /// The subset of m_CachedCardList that passes the current filter, kept sorted; paging and
    /// Render index into it.
    /// </summary>
    private List<InvenCard> m_FilterdCardList = new List<InvenCard>();

    private int m_CurPage = 1;

    private eSortCategory m_SortCategory = m_PrevSortCategory;
    private eSortType m_SortType = m_PrevSortType;

    /// <summary>
    /// Backing field for IsExcludeManager; while true, the All and element filters drop cards whose
    /// position IsManager.
    /// </summary>
    private bool m_IsExcludeManager = false;
    #endregion

    /// <summary>
    /// Registers the comparisons and direction icons at construction, so they exist before Start;
    /// element sorting uses SortByElementWithDeployed and rarity uses SortByValueWithDeployed.
    /// </summary>
    public CardListUI()
    {
        m_SortFuncDic.Add(eSortCategory.FAVORITE, SortByFavorite);
        m_SortFuncDic.Add(eSortCategory.GET, SortByGet);
        m_SortFuncDic.Add(eSortCategory.ELEMENT, SortByElementWithDeployed);
        m_SortFuncDic.Add(eSortCategory.LV, SortByLv);
        m_SortFuncDic.Add(eSortCategory.POW, SortByPow);
        m_SortFuncDic.Add(eSortCategory.TEC, SortByTec);
        m_SortFuncDic.Add(eSortCategory.PHY, SortByPhy);
        m_SortFuncDic.Add(eSortCategory.SPD, SortBySpd);
        m_SortFuncDic.Add(eSortCategory.COST, SortByCost);
        m_SortFuncDic.Add(eSortCategory.RARITY, SortByValueWithDeployed);

        m_SortTypeBtnSprDic.Add(eSortType.HIGH, "thumb_listBox_alignUp");
        m_SortTypeBtnSprDic.Add(eSortType.LOW, "thumb_listBox_alignDown");
    }

    #region getter / setter
        public int CurPage
    {
        get
        {
            return m_CurPage;
        }

        // Clamps to the range 1..MaxPage, applying the lower bound last, so an empty filtered list
        // (MaxPage 0) still gives page 1. Example: with 3 pages, 5 becomes 3 and 0 becomes 1. It
        // then enables the arrow buttons and re-renders, so every assignment redraws even when the
        // page is unchanged.
        private set
        {
            int maxPage = MaxPage;
            m_CurPage = Mathf.Min(maxPage, value);
            m_CurPage = Mathf.Max(1, m_CurPage);

            m_PrevBtn.SetEnableWithOtherWidgets(m_CurPage > 1, true);
            m_NextBtn.SetEnableWithOtherWidgets(m_CurPage < maxPage, true);

            Render();
        }
    }

    public int MaxPage
    {
        get
        {
            // Ceiling division. Example: 23 cards in 10 slots gives 2 + 1 = 3 pages; 20 cards
            // gives exactly 2; no cards gives 0.
            return m_FilterdCardList.Count / CardCntPerPage +
                   (m_FilterdCardList.Count % CardCntPerPage > 0 ? 1 : 0);
        }
    }

    /// <summary>
    /// Index of the first card on the current page; page 1 starts at 0, and page 3 with 10 slots
    /// starts at 20.
    /// </summary>
    private int StartIdx
    {
        get
        {
            return (CurPage - 1) * CardCntPerPage;
        }
    }

    public int CardCntPerPage
    {
        get
        {
            return m_CardContentList.Count;
        }
    }

    public eSortCategory SortCategory
    {
        get
        {
            return m_SortCategory;
        }
    }

    /// <summary>
    /// Set at the end of LoadFromInven and cleared by Clear, so it is false while the card lists
    /// are being rebuilt.
    /// </summary>
    public bool IsLoaded { get; private set; }

    public bool IsStarted { get; private set; }

    public eFilterCategory CurFilterCategory { get; private set; }

    /// <summary>
    /// Setting this refilters at once through RefreshFilter, which also re-sorts and returns to
    /// page 1.
    /// </summary>
    public bool IsExcludeManager
    {
        get { return m_IsExcludeManager; }
        set
        {
            m_IsExcludeManager = value;
            RefreshFilter();
        }
    }

    /// <summary>
    /// Set by the owning screen; OnClickContent forwards the tapped slot to it, and nothing happens
    /// while it is unset.
    /// </summary>
    public Action<CardListUIContent> OnClickContentFunc { private get; set; }
    /// <summary>
    /// Invoked only after an explicit change on a sort button (SortList with bAfterProcess), not
    /// after filtering or flag updates.
    /// </summary>
    public Action<eSortCategory> OnSortFunc { private get; set; }
    #endregion

    public void Start()
    {
        // The IsStarted guard lets other code call Start early without the labels and bindings
        // being set up twice when Unity calls it again.
        if (IsStarted)
        {
            return;
        }

        IsStarted = true;

        // Labels load only once per instance; later calls keep the filled dictionary.
        if (m_SortCategoryStrDic.Count == 0)
        {
            m_SortCategoryStrDic.Add(eSortCategory.FAVORITE, DBManager.Instance.GetText("ui_ch_array_good"));
            m_SortCategoryStrDic.Add(eSortCategory.GET, DBManager.Instance.GetText("ui_ch_array_get"));
            m_SortCategoryStrDic.Add(eSortCategory.ELEMENT, DBManager.Instance.GetText("ui_ch_array_attribute"));
            m_SortCategoryStrDic.Add(eSortCategory.LV, DBManager.Instance.GetText("ui_ch_array_level"));
            m_SortCategoryStrDic.Add(eSortCategory.POW, DBManager.Instance.GetText("ui_ch_array_pow"));
            m_SortCategoryStrDic.Add(eSortCategory.TEC, DBManager.Instance.GetText("ui_ch_array_tec"));
            m_SortCategoryStrDic.Add(eSortCategory.PHY, DBManager.Instance.GetText("ui_ch_array_phy"));
            m_SortCategoryStrDic.Add(eSortCategory.SPD, DBManager.Instance.GetText("ui_ch_array_spd"));
            m_SortCategoryStrDic.Add(eSortCategory.COST, DBManager.Instance.GetText("ui_ch_array_cost"));
            m_SortCategoryStrDic.Add(eSortCategory.RARITY, string.Empty);
        }

        // 언어버전과 1:1 매칭시켜서 다국어버전 관리시 누락되목
        Transform listBox = m_SortOptionListObj.transform.FindChild("ListBox");

        listBox.FindChild("TitleLabel").GetComponent<UILabel>().text = DBManager.Instance.GetText("ui_ch_array");

        // Each enum name must be a child of ListBox with a Label child, and the dictionary needs a
        // key for every category or the lookup fails.
        foreach (eSortCategory category in Enum.GetValues(typeof(eSortCategory)))
        {
            UILabel label = listBox.FindChild(category.ToString()).FindChild("Label").GetComponent<UILabel>();

            if (label != null)
            {
                label.text = m_SortCategoryStrDic[category];
            }
        }

        // Points each slot's click and long-press messages at this object so they reach this
        // component's handlers.
        foreach (CardListUIContent content in m_CardContentList)
        {
            content.IsOnCardListUI = true;
            content.GetComponent<UIButtonMessage>().target = gameObject;
            content.GetComponent<UIButtonMessageForLongPress>().target = gameObject;
        }

        // A drag that ends far enough sideways turns the page; when the page fade tween finishes,
        // the panel snaps back to its origin.
        m_ScrollPanel.onDragFinished = OnDragFinished;
        m_ScrollPanel.GetComponent<TweenAlpha>().onFinished = delegate(UITweener tween)
        {
            m_ScrollPanel.ResetPositionOrigin();
        };

        Init();

        // 카드 매니저 튜토
        if (TutorialManager.CreateInstance)
        {
            TutorialManager.Instance.Initialize();
        }
    }

    /// <summary>
    /// Refreshes the sort button label and direction icon, then reloads the cards; it reads
    /// m_SortCategoryStrDic, so it works only after Start has filled it.
    /// </summary>
    public void Init()
    {
        RefreshSortCategoryBtn();
        RefreshSortTypeBtn();
        LoadFromInven();
    }

    #region drag, page
    private void OnDragFinished()
    {
        // Offset of the panel from its rest position when the drag ended.
        Vector3 moveAmount = m_ScrollPanel.transform.localPosition - m_ScrollPanel.OriginPos;

        // Dragging left (negative x) goes to the next page and dragging right to the previous one.
        // Drags of 50 units or less, or drags past the first or last page, fall through to the
        // snap back below.
        if (Mathf.Abs(moveAmount.x) > 50f)
        {
            if (moveAmount.x < 0)
            {
                // 다음 페이지
                if (CurPage < MaxPage)
                {
                    OnClickNextBtn();
                    return;
                }
            }
            else
            {
                // 이전 페이지
                if (CurPage > 1)
                {
                    OnClickPrevBtn();
                    return;
                }
            }
        }

        m_ScrollPanel.ResetPositionOrigin();
    }
    #endregion

    /// <summary>
    /// Fills each slot from the current page slice, and slots past the end of the filtered list get
    /// null. Example: 23 cards in 10 slots on page 3 shows indices 20 to 22, and the other seven
    /// slots are emptied. Pass false to leave the page label untouched.
    /// </summary>
    public void Render(bool bIncludePage = true)
    {
        int startIdx = StartIdx;
        int idx = 0;

        for (int i = 0; i < CardCntPerPage; ++i)
        {
            idx = startIdx + i;
            InvenCard card = (m_FilterdCardList.Count > idx ? m_FilterdCardList[idx] : null);
            m_CardContentList[i].Render(card);
        }

        if (bIncludePage)
        {
            // Example: "2 / 3" for the second of three pages.
            m_PageLabel.text = string.Format("{0} / {1}", CurPage, MaxPage);
        }
    }

    #region btn event
    void OnClickPrevBtn()
    {
        OnChangePage(-1);
    }

    void OnClickNextBtn()
    {
        OnChangePage(+1);
    }

    void OnChangePage(int diff)
    {
        // The CurPage setter clamps and re-renders, so comparing with the old page shows whether
        // the page really changed; at the first or last page nothing is animated.
        int prevPage = CurPage;
        CurPage += diff;

        if (prevPage != CurPage)
        {
            TweenPosition tmCenter = m_ScrollPanel.GetComponent<TweenPosition>();
            TweenAlpha alphaCenter = m_ScrollPanel.GetComponent<TweenAlpha>();

            float x = Mathf.Abs(tmCenter.from.x);
            // The start offset takes its sign from the direction, +1 for the next page and -1 for
            // the previous, with the magnitude already set on the tween.
            tmCenter.from.x = (x * diff);

            // Both the slide tween and the fade tween are started and rewound to their beginning.
            tmCenter.Play(true);
            tmCenter.Reset();
            alphaCenter.Play(true);
            alphaCenter.Reset();
        }
    }
    #endregion

    #region data
    /// <summary>
    /// Clear runs first to drop the cards' slot links. The method then rebuilds the cache from the
    /// inventory, reapplies the current filter (which sorts and shows page 1) and updates the card
    /// count label.
    /// </summary>
    public void LoadFromInven()
    {
        Clear();

        foreach (InvenCard card in Inventory.Instance.Cards.Values)
        {
            m_CachedCardList.Add(card);
        }

        RefreshFilter();

        m_CardCntLabel.text = Inventory.Instance.CardCntStr;

        IsLoaded = true;
    }
    #endregion

    #region sorting
    /// <summary>
    /// Puts larger values first when the direction is HIGH and smaller values first when it is LOW;
    /// a null direction uses the current m_SortType. Example: a=5, b=3 gives -1 with HIGH, placing
    /// a first, and 1 with LOW.
    /// </summary>
    private int Compare(int a, int b, eSortType? sortType = null)
    {
        if (!sortType.HasValue)
        {
            sortType = m_SortType;
        }

        return (a == b ? 0 : (a > b ? -1 : 1) * (int)sortType);
    }

    private int SortyByDeployed(InvenCard a, InvenCard b)
    {
        // Always HIGH, so cards in use sit ahead of the rest whichever direction the user picks.
        return Compare((a.CardListRenderData.IsDeployed ? 1 : 0), (b.CardListRenderData.IsDeployed ? 1 : 0), eSortType.HIGH);
    }

    /// <summary>
    /// The final tiebreak in every chain, so two cards compare equal only when their IDs match.
    /// </summary>
    private int SortByID(InvenCard a, InvenCard b)
    {
        return Compare(a.ID, b.ID, eSortType.HIGH); // 항상 내림차순
    }

    private int SortByValue(InvenCard a, InvenCard b)
    {
        // Ch_Value in the user's direction, then ID.
        int result = Compare(a.CharInfo.Ch_Value, b.CharInfo.Ch_Value);
        return (result != 0 ? result : SortByID(a, b));
    }

    private int SortByElement(InvenCard a, InvenCard b)
    {
        // Element in the user's direction, then Ch_Value, then ID.
        int result = Compare((int)a.CharInfo.Ch_Element, (int)b.CharInfo.Ch_Element);
        return (result != 0 ? result : SortByValue(a, b));
    }

    /// <summary>
    /// Pattern shared by the stat sorts below: deployed cards first, then the chosen key in the
    /// user's direction, then element, value and ID as tiebreaks.
    /// </summary>
    private int SortByFavorite(InvenCard a, InvenCard b)
    {
        int result = SortyByDeployed(a, b); 
        if (result == 0)
        {
            result = Compare(a.Favorite, b.Favorite);
            if (result == 0)
            {
                result = SortByElement(a, b);
            }
        }

        return result;
    }

    private int SortByGet(InvenCard a, InvenCard b)
    {
        int result = SortyByDeployed(a, b);

        if (result == 0)
        {
            // The dates are compared in reverse order, so HIGH puts the later date first and LOW
            // puts the earliest first.
            result = (b.Date.CompareTo(a.Date) * (int)m_SortType);
            if (result == 0)
            {
                result = SortByElement(a, b);
            }
        }

        return result;
    }

    /// <summary>
    /// Rarity sort. After the deployed check it compares Ch_Value, then element, then ID, without
    /// the second Ch_Value comparison that SortByElement would add.
    /// </summary>
    private int SortByValueWithDeployed(InvenCard a, InvenCard b)
    {
        int result = SortyByDeployed(a, b);
        if( result == 0 )
        {
            result = Compare(a.CharInfo.Ch_Value, b.CharInfo.Ch_Value);
            if (result == 0)
            {
                result = Compare((int)a.CharInfo.Ch_Element, (int)b.CharInfo.Ch_Element);
                if (result == 0)
                {
                    result = SortByID(a, b);
                }
            }
        }

        return result;
    }

    private int SortByElementWithDeployed(InvenCard a, InvenCard b)
    {
        int result = SortyByDeployed(a, b);
        if (result == 0)
        {
            result = SortByElement(a, b);
        }

        return result;
    }

    private int SortByLv(InvenCard a, InvenCard b)
    {
        int result = SortyByDeployed(a, b); 
        if (result == 0)
        {
            result = Compare(a.Lv, b.Lv);
            if (result == 0)
            {
                result = SortByElement(a, b);
            }
        }

        return result;
    }

    private int SortByPow(InvenCard a, InvenCard b)
    {
        int result = SortyByDeployed(a, b);
        if (result == 0)
        {
            result = Compare(a.POW, b.POW);
            if (result == 0)
            {
                result = SortByElement(a, b);
            }
        }

        return result;
    }

    private int SortByTec(InvenCard a, InvenCard b)
    {
        int result = SortyByDeployed(a, b);
        if (result == 0)
        {
            result = Compare(a.TEC, b.TEC);
            if (result == 0)
            {
                result = SortByElement(a, b);
            }
        }

        return result;
    }

    private int SortByPhy(InvenCard a, InvenCard b)
    {
        int result = SortyByDeployed(a, b);
        if (result == 0)
        {
            result = Compare(a.PHY, b.PHY);
            if (result == 0)
            {
                result = SortByElement(a, b);
            }
        }

        return result;
    }

    private int SortBySpd(InvenCard a, InvenCard b)
    {
        int result = SortyByDeployed(a, b);
        if (result == 0)
        {
            result = Compare(a.SPD, b.SPD);
            if (result == 0)
            {
                result = SortByElement(a, b);
            }
        }

        return result;
    }

    private int SortByCost(InvenCard a, InvenCard b)
    {
        int result = SortyByDeployed(a, b);
        if (result == 0)
        {
            result = Compare(a.CharInfo.Ch_Cost, b.CharInfo.Ch_Cost);
            if (result == 0)
            {
                result = SortByElement(a, b);
            }
        }

        return result;
    }

    /// <summary>
    /// Sorts the filtered list and always returns to page 1. Only the sort button handlers pass
    /// true, which records the category on every cached card's render data and calls OnSortFunc;
    /// the filter and flag methods pass false.
    /// </summary>
    private void SortList(bool bAfterProcess = true)
    {
        m_FilterdCardList.Sort(m_SortFuncDic[m_SortCategory]);

        if (bAfterProcess)
        {
            // 정렬 기준 캐싱
            m_CachedCardList.ForEach(delegate(InvenCard c)
            {
                c.CardListRenderData.PrintCategory = m_SortCategory;
            });

            if (OnSortFunc != null)
            {
                OnSortFunc(m_SortCategory);
            }
        }

        ResetPage();
    }
    #endregion

    void ResetPage()
    {
        CurPage = 1;
    }

    /// <summary>
    /// Resets IsLoaded and clears each inventory card's TargetContent link before emptying both
    /// lists, so no card keeps pointing at a slot from the previous load.
    /// </summary>
    void Clear()
    {
        IsLoaded = false;

        // Inven 카드 쩌리 제거
        foreach (InvenCard c in Inventory.Instance.Cards.Values)
        {
            c.CardListRenderData.TargetContent = null;
        }

        m_CachedCardList.Clear();
        m_FilterdCardList.Clear();
    }

    /// <summary>
    /// Shows the category name on the sort button; the Stars child is shown only for RARITY, whose
    /// text is empty.
    /// </summary>
    void RefreshSortCategoryBtn()
    {
        // 라벨 변경
        m_SortCategoryBtn.GetComponentInChildren<UILabel>().text = m_SortCategoryStrDic[m_SortCategory];

        // 별 표시 유무
        m_SortCategoryBtn.transform.Find("Stars").gameObject.SetActive(m_SortCategory == eSortCategory.RARITY);
    }

    void RefreshSortTypeBtn()
    {
        // Up/Down Texture 변경
        m_SortTypeBtnHighLowIcon.spriteName = m_SortTypeBtnSprDic[m_SortType];
    }

    #region (UI event)
    /// <summary>
    /// Receives the tapped slot's GameObject from its button message.
    /// </summary>
    void OnClickContent(GameObject obj)
    {
        if (OnClickContentFunc != null)
        {
            OnClickContentFunc(obj.GetComponent<CardListUIContent>());
        }
    }

    /// <summary>
    /// Opens the card info popup for the card in the pressed slot, unless a tutorial is running.
    /// </summary>
    public void OnLongPressContent(GameObject obj)
    {
        // 튜토 도중에는 카드 강화 UI를 제외하곤 꾹 눌러서 팝업창을 띄울 수 없응
        if (TutorialManager.CreateInstance)
        {
            return;
        }

        // 카드 관리자 UI 에서 [선택된/장착한 카드 카테고리 및 상세정보 팝업]의 닫기버튼을 누르지 않고
        // [팀 항목 놓기 기능]을 이동시 리스트에서 툭 선택된 카드 스프라이트 상세 팝업이 꾹 눌러서 보이는 현상 보정(180209)
        if (obj.GetComponent<FormationUIContent>() != null
            && CardManageMain.Instance != null
            && CardManageMain.Instance.m_FormationTap.gameObject.activeSelf)
        {
            FormationTap tap = CardManageMain.Instance.m_FormationTap.GetComponent<FormationTap>();

            if (tap.m_CardManagePopupUI.IsOpened)
            {
                tap.m_CardManagePopupUI.Close(true, false);
            }
        }

        MsgBoxManager.Instance.CardInfoPopup.Open(obj.GetComponent<CardListUIContent>().CardInfo, false, true, this, false, false, true);
    }

    private void OnClickSortOptionBtn(GameObject btnObj)
    {
        // Button names must equal eSortCategory names, because Enum.Parse throws on any other
        // name.
        m_SortCategory = (eSortCategory)Enum.Parse(typeof(eSortCategory), btnObj.name);
        m_PrevSortCategory = m_SortCategory;

        // Closes the list, updates the button label, then sorts with bAfterProcess so the category
        // reaches the cards and OnSortFunc.
        OnClickSortOptionCloseBtn();

        RefreshSortCategoryBtn();
        SortList();
    }

    private void OnClickSortOptionCloseBtn()
    {
        m_SortOptionListObj.SetActive(false);
    }

    /// <summary>
    /// Opens the option list and marks the entry that matches the current category by showing its
    /// OnCtrls child and tinting its label widgets. The close button is skipped.
    /// </summary>
    private void OnClickSortCategoryBtn()
    {
        m_SortOptionListObj.SetActive(true);

        UIButtonMessage[] btns = m_SortOptionListObj.GetComponentsInChildren<UIButtonMessage>();
        foreach (UIButtonMessage btn in btns)
        {
            if (btn.name == "CloseBtn")
            {
                continue;
            }

            bool isSelected = (m_SortCategory.ToString() == btn.name);

            Transform onCtrls = btn.transform.Find("OnCtrls");
            onCtrls.gameObject.SetActive(isSelected);

            GameObject label = btn.transform.Find("Label").gameObject;
            UIWidget[] widgets = label.GetComponentsInChildren<UIWidget>();

            foreach (UIWidget widget in widgets)
            {
                widget.color = isSelected ? m_SelectedCategoryColor : Color.white;
            }
        }
    }

    private void OnClickSortTypeBtn()
    {
        // Multiplying by -1 turns 1 into -1 and back, switching between HIGH and LOW.
        m_SortType = (eSortType)(-1 * (int)m_SortType);
        m_PrevSortType = m_SortType;

        RefreshSortTypeBtn();
        SortList();
    }

    /// <summary>
    /// Each filter handler acts only when its box becomes checked; the event for a box being
    /// unchecked is ignored.
    /// </summary>
    private void OnActivateAllFilterBtn(bool isChecked)
    {
        if (isChecked)
        {
            FilterChElement(null);
        }
    }

    private void OnActivateFireFilterBtn(bool isChecked)
    {
        if (isChecked)
        {
            FilterChElement(eChElement.fire);
        }
    }

    private void OnActivateWindFilterBtn(bool isChecked)
    {
        if (isChecked)
        {
            FilterChElement(eChElement.wind);
        }
    }

    private void OnActivateElectricFilterBtn(bool isChecked)
    {
        if (isChecked)
        {
            FilterChElement(eChElement.electric);
        }
    }

    private void OnActivateLightFilterBtn(bool isChecked)
    {
        if (isChecked)
        {
            FilterChElement(eChElement.light);
        }
    }

    private void OnActivateDarknessFilterBtn(bool isChecked)
    {
        if (isChecked)
        {
            FilterChElement(eChElement.darkness);
        }
    }

    /// <summary>
    /// Keeps only cards whose position IsManager, without consulting IsExcludeManager, then sorts
    /// without notifying OnSortFunc.
    /// </summary>
    private void OnActivateMnFilterBtn(bool isChecked)
    {
        if (isChecked)
        {
            CurFilterCategory = eFilterCategory.MN;

            m_FilterdCardList.Clear();
            foreach (InvenCard c in m_CachedCardList)
            {
                if (c.CharInfo.Ch_Position.IsManager())
                {
                    m_FilterdCardList.Add(c);
                }
            }

            SortList(false);
        }
    }
    #endregion

    #region filter
    /// <summary>
    /// pos Null 포지션 필터링 해제
    /// 전체 버튼 눌렀을 시
    /// </summary>
    public void FilterChPosition(eChPosition? pos)
    {
        // With no position, keeps all cards, minus managers while IsExcludeManager is set.
        // Otherwise it keeps cards of exactly that position regardless of IsExcludeManager. Only
        // SP, TR and CT change CurFilterCategory, setting it to MN; any other position leaves it
        // as it was.
        if (!pos.HasValue)
        {
            CurFilterCategory = eFilterCategory.All;
        }
        else
        {
            switch (pos.Value)
            {
                case eChPosition.SP:
                case eChPosition.TR:
                case eChPosition.CT:
                    CurFilterCategory = eFilterCategory.MN;
                    break;
            }
        }

        m_FilterdCardList.Clear();
        foreach (InvenCard c in m_CachedCardList)
        {
            if ((!pos.HasValue && (IsExcludeManager ? !c.CharInfo.Ch_Position.IsManager() : true)) ||
                (c.CharInfo.Ch_Position == pos && pos.HasValue))
            {
                m_FilterdCardList.Add(c);
            }
        }

        SortList(false);
    }

    /// <summary>
    /// element Null 속성 필터링 해제
    /// 전체 버튼 눌렀을 시
    /// </summary>
    /// <param name="element"></param>
    public void FilterChElement(eChElement? element)
    {
        // Records the filter category, then keeps the cards matching the element, or all cards
        // when the element is null, dropping manager cards in both cases while IsExcludeManager is
        // set. An element outside the five handled leaves CurFilterCategory unchanged.
        if (!element.HasValue)
        {
            CurFilterCategory = eFilterCategory.All;
        }
        else
        {
            switch (element.Value)
            {
                case eChElement.fire:
                    CurFilterCategory = eFilterCategory.Fire;
                    break;
                case eChElement.wind:
                    CurFilterCategory = eFilterCategory.Wind;
                    break;
                case eChElement.electric:
                    CurFilterCategory = eFilterCategory.Electric;
                    break;
                case eChElement.light:
                    CurFilterCategory = eFilterCategory.Light;
                    break;
                case eChElement.darkness:
                    CurFilterCategory = eFilterCategory.Darkness;
                    break;
            }
        }

        m_FilterdCardList.Clear();
        foreach (InvenCard c in m_CachedCardList)
        {
            if ((!element.HasValue && (IsExcludeManager ? !c.CharInfo.Ch_Position.IsManager() : true)) ||
                (c.CharInfo.Ch_Element == element && element.HasValue && (IsExcludeManager ? !c.CharInfo.Ch_Position.IsManager() : true)))
            {
                m_FilterdCardList.Add(c);
            }
        }

        SortList(false);
    }

    /// <summary>
    /// Reapplies the recorded filter after the cache or IsExcludeManager changes; MN goes through
    /// its own handler because it filters by position, not element.
    /// </summary>
    private void RefreshFilter()
    {
        eChElement? element = null;

        switch (CurFilterCategory)
        {
            case eFilterCategory.All:
                element = null;
                break;
            case eFilterCategory.Fire:
                element = eChElement.fire;
                break;
            case eFilterCategory.Wind:
                element = eChElement.wind;
                break;
            case eFilterCategory.Electric:
                element = eChElement.electric;
                break;
            case eFilterCategory.Light:
                element = eChElement.light;
                break;
            case eFilterCategory.Darkness:
                element = eChElement.darkness;
                break;
            case eFilterCategory.MN:
                OnActivateMnFilterBtn(true);
                return;
        }

        FilterChElement(element);
    }

    /// <summary>
    /// Returns the checkbox wired to a filter category, which CheckFilterBtn and SetEnableFilterBtn
    /// act on.
    /// </summary>
    public UICheckbox GetFilterBtn(eFilterCategory category)
    {
        UICheckbox btn = null;

        switch (category)
        {
            case eFilterCategory.All:
                btn = m_AllFilterBtn;
                break;
            case eFilterCategory.Fire:
                btn = m_FireFilterBtn;
                break;
            case eFilterCategory.Wind:
                btn = m_WindFilterBtn;
                break;
            case eFilterCategory.Electric:
                btn = m_ElectricFilterBtn;
                break;
            case eFilterCategory.Light:
                btn = m_LightFilterBtn;
                break;
            case eFilterCategory.Darkness:
                btn = m_DarknessFilterBtn;
                break;
            case eFilterCategory.MN:
                btn = m_MnFilterBtn;
                break;
        }

        return btn;
    }

    public void CheckFilterBtn(eFilterCategory category)
    {
        GetFilterBtn(category).isChecked = true;
    }

    /// <summary>
    /// Listed categories get bEnable and all others get the opposite. Example: (true, Fire, Wind)
    /// enables those two and disables the other five, while (false) with no list enables all seven.
    /// </summary>
    public void SetEnableFilterBtn(bool bEnable, params eFilterCategory[] categories)
    {
        Array cats = Enum.GetValues(typeof(eFilterCategory));

        foreach (eFilterCategory cat in cats)
        {
            bool isEnable = !bEnable;
            foreach (eFilterCategory isEnableCat in categories)
            {
                if (cat == isEnableCat)
                {
                    isEnable = bEnable;
                    break;
                }
            }

            GetFilterBtn(cat).GetComponent<UIButton>().isEnabled = isEnable;
        }
    }

    /// <summary>
    /// With no categories listed, every button receives the negation of !bEnable, which is bEnable
    /// itself.
    /// </summary>
    public void SetAllEnableFilterBtn(bool bEnable)
    {
        SetEnableFilterBtn(!bEnable);
    }
    #endregion

    /// <summary>
    /// Marks which cached cards are deployed and which are used. Once IsUsed is true it stays true
    /// across calls unless bRefresh is set, and secondFunc is asked only about cards that are still
    /// unused. With bSortListAfterRefresh, IsImmediatelyApply is off during the update and back on
    /// after re-sorting; without it the flag is left alone and nothing is re-sorted.
    /// </summary>
    public void CheckUsingAtFormationAndFavorite(bool bRefresh = false, Func<InvenCard, bool> secondFunc = null, bool bSortListAfterRefresh = true)
    {
        if (bSortListAfterRefresh)
        {
            CardListUIContentData.IsImmediatelyApply = false;
        }

        m_CachedCardList.ForEach(delegate(InvenCard c)
            {
                // A card counts as deployed when it is in any team formation or in use by the
                // management manager.
                bool isUsing = (TeamFormationManager.Instance.HasCardAtAnyFormation(c) || ManagementManager.Instance.IsCardUsing(c));
                
                c.CardListRenderData.IsDeployed = isUsing;

                if (!c.CardListRenderData.IsUsed || bRefresh)
                {
                    c.CardListRenderData.IsUsed = (c.Favorite != 0 || isUsing);
                }

                // 2차 체크
                if (!c.CardListRenderData.IsUsed && secondFunc != null)
                {
                    c.CardListRenderData.IsUsed = secondFunc(c);
                }
            }
        );

        if (bSortListAfterRefresh)
        {
            SortList(false);

            CardListUIContentData.IsImmediatelyApply = true;
        }
    }

    /// <summary>
    /// Recomputes IsUsed for every cached card from deployed state, a favorite value of 1, or a
    /// nonzero SelectNum, overwriting earlier values; nothing is re-sorted.
    /// </summary>
    public void CheckSelectedAndFavorite(Func<InvenCard, bool> secondFunc = null)
    {
        m_CachedCardList.ForEach(delegate(InvenCard c)
        {
            c.CardListRenderData.IsUsed =
                c.CardListRenderData.IsDeployed || c.Favorite == 1 || c.CardListRenderData.SelectNum != 0;

            // 2차 체크
            if (!c.CardListRenderData.IsUsed && secondFunc != null)
            {
                c.CardListRenderData.IsUsed = secondFunc(c);
            }
        });
    }

    /// <summary>
    /// bLock false 이면 사용중인게 아닐때 작업
    /// ( bLock true == 0 ) || ( bLock false == 1 )
    /// </summary>
    /// <param name="bLock"></param>
    /// <param name="bRefresh"></param>
    /// <param name="teamIdx"></param>
    public void CheckUsingAtFormation(bool bLock, bool bRefresh = false, Nullable<int> teamIdx = null)
    {
        CardListUIContentData.IsImmediatelyApply = false;

        m_CachedCardList.ForEach(delegate(InvenCard c)
        {
            // A null teamIdx checks every formation and management use; a value checks only that
            // one formation.
            bool isUsing = (!teamIdx.HasValue ? (TeamFormationManager.Instance.HasCardAtAnyFormation(c) || ManagementManager.Instance.IsCardUsing(c)) : TeamFormationManager.Instance.GetFormation(teamIdx.Value).HasCard(c));

            c.CardListRenderData.IsDeployed = isUsing;

            // Cards in use are set to IsUsed only when bLock is true, and free cards are cleared
            // only when bRefresh is true; every other case keeps its IsUsed value.
            if (isUsing)
            {
                if (bLock)
                {
                    c.CardListRenderData.IsUsed = bLock;
                }
            }
            else if (bRefresh)
            {
                c.CardListRenderData.IsUsed = false;
            }
        }
        );

        SortList(false);

        CardListUIContentData.IsImmediatelyApply = true;
    }

    /// <summary>
    /// Passes the remaining cost to every cached card's render data; no sort or render happens
    /// here.
    /// </summary>
    public void CheckCost(int remainCost)
    {
        m_CachedCardList.ForEach(delegate(InvenCard c)
        {
            c.CardListRenderData.RemainCost = remainCost;
        }
        );
    }

    /// <summary>
    /// Marks cards that cannot be enchanted as used; a card already used stays used unless bRefresh
    /// is set.
    /// </summary>
    public void CheckEnchantable(bool bRefresh = false)
    {
        m_CachedCardList.ForEach(delegate(InvenCard c)
        {
            if (!c.CardListRenderData.IsUsed || bRefresh)
            {
                c.CardListRenderData.IsUsed = !c.CharInfo.IsEnchantable;
            }
        }
        );
    }

    /// <summary>
    /// Marks cards that cannot evolve as used; a card already used stays used unless bRefresh is
    /// set.
    /// </summary>
    public void CheckEvolutionable(bool bRefresh = false)
    {
        m_CachedCardList.ForEach(delegate(InvenCard c)
        {
            if (!c.CardListRenderData.IsUsed || bRefresh)
            {
                c.CardListRenderData.IsUsed = !c.CharInfo.IsEvolutionable;
            }
        }
        );
    }

    /// <summary>
    /// Works on the filtered list only. Cards of other positions are blocked, the card in the
    /// manager slot for pos is marked used and deployed and returned, and other cards of that
    /// position are freed. Returns null when the slot is empty or its card is filtered out. The
    /// sort afterwards puts the slotted card first.
    /// </summary>
    public InvenCard CheckManager(eChPosition pos)
    {
        CardListUIContentData.IsImmediatelyApply = false;

        InvenCard curSelCard = null;

        m_FilterdCardList.ForEach(delegate(InvenCard c)
        {
            if (c.CharInfo.Ch_Position != pos)
            {
                c.CardListRenderData.IsUsed = true;
                c.CardListRenderData.IsDeployed = false;
            }
            else
            {
                ManagerSlotInfo slot = ManagementManager.Instance.GetSlot(pos);
                if (slot != null && slot.SlotCard == c)
                {
                    c.CardListRenderData.IsUsed = true;
                    c.CardListRenderData.IsDeployed = true;

                    curSelCard = c;
                }
                else
                {
                    c.CardListRenderData.IsUsed = false;
                    c.CardListRenderData.IsDeployed = false;
                }
            }
        }
        );

        SortList(false);

        CardListUIContentData.IsImmediatelyApply = true;

        return curSelCard;
    }

    /// <summary>
    /// Resets selection, flags and RemainCost on every cached card; nothing is redrawn here.
    /// </summary>
    public void UncheckAll()
    {
        m_CachedCardList.ForEach(delegate(InvenCard c)
        {
            c.CardListRenderData.SelectNum = 0;
            c.CardListRenderData.IsUsed = false;
            c.CardListRenderData.IsDeployed = false;
            c.CardListRenderData.RemainCost = null;
        }
        );
    }

    /// <summary>
    /// Hands the callback the render data of every cached card, including cards the current filter
    /// hides.
    /// </summary>
    public void ForEach(Action<CardListUIContentData> doFunc)
    {
        m_CachedCardList.ForEach(delegate(InvenCard c)
        {
            doFunc(c.CardListRenderData);
        });
    }
}
