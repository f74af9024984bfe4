/*
 * Popup that shows one page of PvP ranking rows and the player's own row, and asks the server for
 * data when the player pages or switches tabs. Each button sends a CS_GalaxyRank request and
 * registers for SC_GALAXY_RANK. The reply handler deregisters, stores the rows in
 * PVPLeagueManager, and calls SetPVPRank, which redraws every row from PageRanker. nCurrentPage,
 * nTotalPage and nTabType are overwritten from each reply, so the popup shows what the server
 * returned.
 */
using UnityEngine;

public class CPVPRankingPopup : MonoBehaviour
{
    public Transform ParentUserRankItem;
    public Transform ParentRankItems;
    public UILabel LabelPage;
    public GameObject GlobalTabBtns;
    public GameObject BtnHighRankBackground;
    public GameObject BtnGlobalRankBackground;

    private int nCurrentPage = 1;
    private int nTotalPage = 0;
    private byte nTabType = 0;		//0 전체, 1 도전자, 2 상위권
    
    void OnEnable() 
    {
        AppBackButtonManager.Instance.AddObject(this);
    }

    void OnDisable() 
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    /// <summary>
    /// Takes the page, page count and tab from the server reply. The tab buttons exist only on the
    /// global server, so their highlight is refreshed only there.
    /// </summary>
    public void SetPVPRank(int CurPage, int MaxPage, byte TabType)
    {
        nCurrentPage = CurPage;
        nTotalPage = MaxPage;
        nTabType = TabType;

        GlobalTabBtns.SetActive(OptionManager.Instance.IsGlobalServer);

        if (GlobalTabBtns.activeSelf)
        {
            SetRankBtn();
        }

        // Child i must be named "Item{i}" and is filled from PageRanker[i]. PageRanker has 5
        // entries, so more than 5 children would index past its end.
        for (int i = 0; i < ParentRankItems.childCount; ++i)
        {
            GameObject obj = ParentRankItems.Find(string.Format("Item{0}", i)).Find("PVPRankItem").gameObject;
            CPVPRankItem item = obj.GetComponent<CPVPRankItem>();
            item.SetRankItem(PVPLeagueManager.Instance.PageRanker[i]);
        }

        GameObject objMe = ParentUserRankItem.Find("PVPRankItem").gameObject;
        CPVPRankItem itemMe = objMe.GetComponent<CPVPRankItem>();
        itemMe.SetRankItemMe();

        //페이지 숫자
        LabelPage.text = string.Format("{0} / {1}", CurPage, MaxPage);

    }

    /// <summary>
    /// Only tabs 0 and 2 have buttons. For tab 1 both highlights keep their previous state.
    /// </summary>
    void SetRankBtn()
    {
        if (nTabType == 2)
        {
            BtnHighRankBackground.SetActive(true);
            BtnGlobalRankBackground.SetActive(false);
        }
        else if (nTabType == 0)
        {
            BtnHighRankBackground.SetActive(false);
            BtnGlobalRankBackground.SetActive(true);
        }
    }

    /// <summary>
    /// The counter is moved before the request because the new page number goes into it. At page 1
    /// it is put back and nothing is sent. The page is sent as a byte, so only values up to 255
    /// fit.
    /// </summary>
    void LeftPageBtnClick()
    {
        --nCurrentPage;

        if (nCurrentPage < 1)
        {
            nCurrentPage = 1;            
            return;
        }

        CS_GalaxyRank req = new CS_GalaxyRank();        
        req.page = (byte)nCurrentPage;
        req.type = nTabType;

        SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_GALAXY_RANK, this);
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(req);
    }

    /// <summary>
    /// Mirrors the left button at the upper bound: stepping past nTotalPage clamps to it and sends
    /// nothing.
    /// </summary>
    void RightPageBtnClick()
    {
        ++nCurrentPage;

        if (nCurrentPage > nTotalPage)
        {            
            nCurrentPage = nTotalPage;
            return;
        }

        CS_GalaxyRank req = new CS_GalaxyRank();
        req.page = (byte)nCurrentPage;
        req.type = nTabType;

        SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_GALAXY_RANK, this);
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(req);
    }

    void HighRankBtnClick()
    {
        OnRankBtnClick(2);
    }

    void GlobalRankBtnClick()
    {
        OnRankBtnClick(0);
    }

    /// <summary>
    /// Clicking the tab already shown does nothing; any other tab requests its page 1. nTabType is
    /// not changed here; it takes the new value when the reply reaches SetPVPRank.
    /// </summary>
    void OnRankBtnClick(byte type)
    {
        if (nTabType == type)
        {
            return;
        }

        CS_GalaxyRank req = new CS_GalaxyRank();
        req.page = (byte)1;
        req.type = type;

        SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_GALAXY_RANK, this);
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(req);
    }

    /// <summary>
    /// Deregistering first ties one request to one reply. The rows are stored before redrawing
    /// because SetPVPRank reads PageRanker and UserRank from the manager.
    /// </summary>
    void OnRecv_SC_GalaxyRank(SC_GalaxyRank msg, int attachedInfoStartOffset)
    {
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_GALAXY_RANK, this);

        PVPLeagueManager.Instance.SetCurrentPageRank(msg);
        SetPVPRank(msg.current_page, msg.max_page, msg.type);
    }

    /// <summary>
    /// Deactivating before Destroy makes OnDisable run at once, which removes the popup from the
    /// back-button list before the object goes away.
    /// </summary>
    void CloseBtnClick()
    {
        gameObject.SetActive(false);
        Destroy(gameObject);
    }

    public void AppBackButtonClick()
    {
        CloseBtnClick();
    }


}
