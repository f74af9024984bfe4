/*
 * Alert shown when the card storage is over its limit. Open checks Inventory and returns false,
 * closing itself if it is showing, when the limit is not exceeded. Otherwise it shows three
 * buttons: expand storage, go to enchanting, or go to selling. It also moves m_TopObj forward
 * while it is shown. OnClose puts m_TopObj back, and the base class calls OnClose when it closes.
 * Init runs once, lazily, on the first Open.
 */
using UnityEngine;

/// <summary>
/// 보관함 제한을 초과했을 때 나타나는 알람
/// </summary>
public class MsgBoxLodgeLimitOver : MsgBoxMultiBtnBahviour
{
    public UILabel m_CurLimitLabel;
    public GameObject m_TopObj;     // 전역 연출 팝업이 나갈 때, 현재 팝업이 fadeout에 걸리지 않게 하기 위해 없애줘야 한다.
    public GameObject m_CloseBtnObj;


    public MsgBoxYNBehaviour MsgBoxNotice;
    public MsgBoxYNBehaviour MsgBoxYN;
    public MsgBoxYN_ShopBehaviour MsgBoxYN_Shop;

    /// <summary>
    /// Label colours for the current count: orange when over the limit, green otherwise.
    /// </summary>
    static Color LimitOverColor = new Color(0.99607843f, 0.47843137f, 0.16470589f);
    static Color LimitNotOverColor = new Color(0.77254903f, 0.99607843f, 0f);

   
    public static MsgBoxLodgeLimitOver Instance { get; private set; }

    Vector3 m_TopObjOriginPos;
    UIRoot m_Root;
    bool m_IsInit;

    void OnDestory()
    {
        Instance = null;
    }

    #region AppBackButton
    void OnEnable()
    {
        if (!AppBackButtonManager.Instance.IsHaveObject(this))
        {
            AppBackButtonManager.Instance.AddObject(this);
            AppBackButtonManager.Instance.Waiting = false;
        }
    }

    void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }
    #endregion

    /// <summary>
    /// Sets Instance only if none is set yet. Caches m_TopObj's starting position and the UIRoot,
    /// both needed when moving and restoring m_TopObj.
    /// </summary>
    private void Init()
    {
        if (!m_IsInit)
        {
            if (Instance == null)
                Instance = this;
            if (m_TopObj != null)
            {
                m_TopObjOriginPos = m_TopObj.transform.position;
                m_Root = NGUITools.FindInParents<UIRoot>(this.gameObject);
            }
            m_IsInit = true;
        }
    }

    public bool Open()
    {
        Init();

        if (!Inventory.Instance.IsCardCntOver)
        {
            if (this.gameObject.activeSelf)
                Close();

            return false;
        }

        if (m_TopObj != null)
        {
            // Keeps x and y and sets z to the popup's z minus twice the root's z scale.
            m_TopObj.transform.position = new Vector3(m_TopObjOriginPos.x,
                                                        m_TopObjOriginPos.y,
                                                        this.gameObject.transform.position.z - m_Root.transform.localScale.z * 2);

        }

        var text = DBManager.Instance.GetText("ui_error_limitover_expansion");

        Open(DBManager.Instance.GetText("ui_error_limitover_title"),
                DBManager.Instance.GetText("ui_error_limitover_warning"),
                OnClose,
                new BtnInfo(text, OnClickExpansionBtn, false),
                new BtnInfo(DBManager.Instance.GetText("ui_error_limitover_upgrade"), OnClickEnchantBtn),
                new BtnInfo(DBManager.Instance.GetText("ui_error_limitover_sell"), OnClickSellBtn));

        m_CurLimitLabel.color = Inventory.Instance.IsCardCntOver ? LimitOverColor : LimitNotOverColor;
        m_CurLimitLabel.text = string.Format("[FEF2A2]{0}[-] {1}[C5FE00]/{2}[-]",
                                                DBManager.Instance.GetText("ui_error_limitover_now"),
                                                Inventory.Instance.CurCardCnt,
                                                Inventory.Instance.MaxCardCnt);

        // The close button is shown outside the main scene, on the main page of the main scene, or
        // while the transfer market panel is active there.
        bool isShow = (LoadSceneManager.Instance.eLoadScene == eSCENE.MAIN && MenuMain.instance.CurPage == eMAINPAGE.MAIN) ||
                    (LoadSceneManager.Instance.eLoadScene == eSCENE.MAIN && MenuMain.instance.TransferMarketPanel != null && MenuMain.instance.TransferMarketPanel.gameObject.activeSelf) ||
                        !(LoadSceneManager.Instance.eLoadScene == eSCENE.MAIN);

        m_CloseBtnObj.SetActive(isShow);

        return true;
    }

    private void OnClose()
    {
        if (m_TopObj != null)
        {
            m_TopObj.transform.position = m_TopObjOriginPos;
        }
    }

    void OnClickEnchantBtn()
    {
        MsgOverScenesManager.Instance.PutMsg("SelectEnchant", null);
        MoveToCardManage();
    }

    void OnClickSellBtn()
    {
        MsgOverScenesManager.Instance.PutMsg("SelectSell", null);
        MoveToCardManage();
    }

    void OnClickExpansionBtn()
    {
        if(Inventory.Instance.IsExpansionEnd)
        {
            MsgBoxNotice.Open(null, "ui_error_limitover_expansion", "ui_error_limitover_max");
            return;
        }

        MsgBoxYN_Shop.OpenBuyOther(eShopCategory.INVENTORY);
    }

    void MoveToCardManage()
    {
        // An active gacha subscene is unloaded and hidden first, then the card management subscene
        // is loaded.
        var scene = SubSceneManager.Instance.GetLoadedSubScene(eSUBSCENE.GACHA) as SubScene_Gacha;

        if (scene != null && scene.gameObject.activeSelf)
        {
            scene.m_GachaScenePanel.OnUnload();
            scene.gameObject.SetActive(false);
        }

        SubSceneManager.Instance.LoadSubScene(eSUBSCENE.CARDMANAGE,
                                              MenuMain.instance.AnchorTrans,
                                              null,
                                                ((Component)MenuMain.instance.MainSceneRootTrans).gameObject);
    }

    void CloseBtnClick()
    {
        Close();
    }

    #region Back
    /// <summary>
    /// The back button only clears Waiting and does not close the alert.
    /// </summary>
    public void AppBackButtonClick()
    {
        AppBackButtonManager.Instance.Waiting = false;
    }
    #endregion
}
