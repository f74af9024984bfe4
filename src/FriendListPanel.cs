/*
 * Drives the friend panel in its management, selection and mail-writing modes. Open is the entry
 * point: it wires the four tabs once, shows objects by state and resolves the sub-state. It then
 * shows the search box, the invite page, or a filtered friend list. That list is paged through
 * CurPage into a fixed set of grid items. A search sends CS_FriendFind, and its single result goes
 * through the same list path. Back-button registration only happens in management mode.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendListPanel : MonoBehaviour
{
	public enum FriendListState
	{
		NONE,
		MANAGEMENT,
		SELECTION,
		WRITE_MAIL
	}
	public enum FriendListSubState
	{
		NONE,
		LIST,
		REQ,
		FIND,
		INVITE
	}

	public List<SimpleComeOutBehaviour> m_ComeOutObjList;
	public UIGrid m_Grid;
	public UIPanel m_ListPanel;

	public GameObject m_TitleBarObj;
	public GameObject m_SelectionTitleObj;

	public UICheckbox m_FriendListRadioBtn;
	public UICheckbox m_FriendReqRadioBtn;
	public UICheckbox m_FriendFindRadioBtn;
	public UICheckbox m_FriendInviteRadioBtn;

	public GameObject m_ReqCounterObj;
	public GameObject m_FriendCounterObj;

	public GameObject m_BgObj;
	public GameObject m_FindBoxObj;
	public UIInput m_FindInput;
	public UILabel m_MyNameLabel;

	public GameObject m_InviteObj;

	public GameObject m_NoFriendObject;

	public UIButton m_PrevBtn;
	public UIButton m_NextBtn;

	FriendListState m_State;
	FriendListSubState m_SubState;

	bool m_IsInit;
	bool m_IsOpened;
	Vector3 m_ListPanelOriginPos;
	Vector4 m_ListPanelOriginClipRange;

	MenuFriendListItem[] m_FriendListItems;

	/// <summary>
	/// The value is clamped to the range 1 to MaxPage. With an empty list MaxPage is 0, so Min
	/// gives 0 and Max lifts it to 1. The setter also updates the prev/next buttons and redraws, so
	/// every page change goes through RenderList.
	/// </summary>
	public int CurPage { get { return m_CurPage; } private set { int maxPage = MaxPage; m_CurPage = Mathf.Min(maxPage, value); m_CurPage = Mathf.Max(1, m_CurPage); m_PrevBtn.SetEnableWithOtherWidgets(m_CurPage > 1); m_NextBtn.SetEnableWithOtherWidgets(m_CurPage < maxPage); RenderList(); } }
	/// <summary>
	/// Ceiling division: 23 friends with 10 slots gives 2 + 1 = 3 pages.
	/// </summary>
	public int MaxPage { get { return m_FriendInfoList.Count / FriendCntPerPage + (m_FriendInfoList.Count % FriendCntPerPage > 0 ? 1 : 0);} }
	int StartIdx { get { return (CurPage - 1) * FriendCntPerPage;} }
	/// <summary>
	/// The page size is the number of grid items, so Init must have run before any paging.
	/// </summary>
	public int FriendCntPerPage { get { return m_FriendListItems.Length; } }
	int m_CurPage = 1;

	List<FriendInfo> m_FriendInfoList = new List<FriendInfo>();

	public FriendListState CurState { get { return m_State; } private set { m_State = value; } }
	public FriendListSubState CurSubState { get { return m_SubState; } private set { m_SubState = value; } }

	void Init()
	{
		if (m_IsInit)
			return;

		// Passing true includes inactive children, so hidden slots still count toward the page
		// size.
		m_FriendListItems = m_Grid.GetComponentsInChildren<MenuFriendListItem>(true);

		m_FriendListRadioBtn.onStateChange = OnStateChangeFriendList;
		m_FriendReqRadioBtn.onStateChange = OnStateChangeFriendReq;
		m_FriendFindRadioBtn.onStateChange = OnStateChangeFriendFind;
		m_FriendInviteRadioBtn.onStateChange = OnStateChnageFriendInvite;

		// 팝업의 닫기 애니매이션이 끝난 후 비활성화
		m_ComeOutObjList[0].OnEndCloseFunc = () =>
		{
			m_BgObj.SetActive(false);
			this.gameObject.SetActive(false);
		};
		
		m_IsInit = true;
	}

	/// <summary>
	/// Each tab reacts only to becoming checked and reopens with the current state and its own
	/// sub-state.
	/// </summary>
	void OnStateChangeFriendList(bool state)
	{
		if (state)
			Open(true, CurState, FriendListSubState.LIST);
	}

	void OnStateChangeFriendReq(bool state)
	{
		if (state)
			Open(true, CurState, FriendListSubState.REQ);
	}

	void OnStateChangeFriendFind(bool state)
	{
		if (state)
			Open(true, CurState, FriendListSubState.FIND);
	}

	void OnStateChnageFriendInvite(bool state)
	{
		if (state)
			Open(true, CurState, FriendListSubState.INVITE);
	}

	public void Open(bool flag, FriendListState state, FriendListSubState subState = FriendListSubState.NONE)
	{
		Init();
		CurState = state;
		m_NoFriendObject.SetActive(false);

		if (flag)
		{
			this.gameObject.SetActive(true);

			// 상태에 따라 보여주는 오브젝트 조정
			m_TitleBarObj.SetActive(CurState != FriendListState.WRITE_MAIL);
			m_FriendListRadioBtn.gameObject.SetActive(CurState == FriendListState.MANAGEMENT);
			m_FriendReqRadioBtn.gameObject.SetActive(CurState == FriendListState.MANAGEMENT);
			m_FriendFindRadioBtn.gameObject.SetActive(CurState == FriendListState.MANAGEMENT);
			m_FriendInviteRadioBtn.gameObject.SetActive(CurState == FriendListState.MANAGEMENT);
			m_BgObj.SetActive(state == FriendListState.MANAGEMENT);

			// 서브 상태를 결정
			if (state == FriendListState.MANAGEMENT)
			{
				if (subState == FriendListSubState.NONE)
				{
					// If the list tab is not already checked and started, it is checked and Open
					// returns. The list is filled only if that check triggers
					// OnStateChangeFriendList, which reopens with LIST.
					if (m_FriendListRadioBtn.isChecked && m_FriendListRadioBtn.isStarted)
					{
						subState = FriendListSubState.LIST;
					}
					else
					{
						m_FriendListRadioBtn.isChecked = true;
						return;
					}
				}
			}
			CurSubState = subState;

			// 목록을 초기화 한 후 다시 셋팅
			ClearListContents();
			// FIND and INVITE return here, so the back-button block at the end runs only for the
			// list sub-states and for closing.
			if (subState == FriendListSubState.FIND)
			{
				m_InviteObj.SetActive(false);
				m_FindBoxObj.SetActive(true);
				m_FindInput.text = string.Empty;
				m_MyNameLabel.text = string.Format(DBManager.Instance.GetText("ui_friend_searchnotice2"), PlayerAssetManager.Instance.NickName);
				return;
			}
			else if (subState == FriendListSubState.INVITE)
			{
				m_FindBoxObj.SetActive(false);
				m_InviteObj.GetComponent<InvitePageBehaviour>().Open();
				return;
			}
			else
			{
				OnResponseFriendList();
			}
		}
		else
		{
			foreach (var go in m_ComeOutObjList)
			{
				go.setClose();
			}

			m_IsOpened = false;
		}
		
		// The else pairs with the inner if (flag). In management mode, opening adds the panel once
		// and closing removes it. Other modes neither add nor remove it.
		if (state == FriendListState.MANAGEMENT)
			if (flag)
		{
				if (!AppBackButtonManager.Instance.IsHaveObject(this))
				{
					AppBackButtonManager.Instance.AddObject(this);
				}
		}
		else
		{
			AppBackButtonManager.Instance.RemoveObject(this);
		}
	}

	void ResetPage()
	{
		CurPage = 1;
	}

	/// <summary>
	/// A null argument means the manager's cached list is used. The search path passes its own
	/// one-item list.
	/// </summary>
	void OnResponseFriendList(List<FriendInfo> friendList = null)
	{
		m_FindBoxObj.SetActive(false);
		m_InviteObj.SetActive(false);

		m_SelectionTitleObj.SetActive(CurState == FriendListState.SELECTION);

		if (friendList == null)
		{
            friendList = Singleton<FriendListManager>.Instance.FriendList;
		}
		
		int cnt = 0;

        m_FriendInfoList.Clear();

		foreach (var info in friendList) 
		{
			// Selection keeps adventurers and friends. Mail or the LIST tab keeps friends only,
			// and REQ keeps requests only. Any other case, such as a search result under FIND,
			// keeps every entry.
			if (CurState == FriendListState.SELECTION) 
			{
				if (info.State != FriendInfo.FriendState.ADVENTURER &&
				   info.State != FriendInfo.FriendState.ALREADY_FRIEND)
					continue;
			}
			else if (CurState == FriendListState.WRITE_MAIL || CurSubState == FriendListSubState.LIST) 
			{
				if (info.State != FriendInfo.FriendState.ALREADY_FRIEND)
					continue;
			}
			else if (CurSubState == FriendListSubState.REQ) 
			{
				if (info.State != FriendInfo.FriendState.REQUEST)
					continue;
			}

            m_FriendInfoList.Add(info);
			++cnt;
		}

		m_PrevBtn.gameObject.SetActive(true);
		m_NextBtn.gameObject.SetActive(true);

		ResetPage();

		// open or open again
		foreach (var itr in m_ComeOutObjList) 
		{
			// 한 번 이상 열렸는데다 TitleBar일 경우에는 위치 리셋하지 않음.
			if (!m_IsOpened || itr.gameObject != m_TitleBarObj) 
			{
				itr.setOpen();
			}
		}

		if (CurSubState == FriendListSubState.LIST || CurSubState == FriendListSubState.REQ) 
		{
			int reqCnt = Singleton<FriendListManager>.Instance.FriendReqCnt;

			m_ReqCounterObj.SetActive(reqCnt > 0);

			if (m_ReqCounterObj.activeSelf) 
			{
				m_ReqCounterObj.GetComponentInChildren<UILabel>().text = reqCnt.ToString();
			}
		}

		if (CurSubState == FriendListSubState.LIST || CurSubState == FriendListSubState.REQ) 
		{
			int friendCnt = Singleton<FriendListManager>.Instance.GetFriendCnt();
			// Renders e.g. "12 / 50", with the current count colour-tagged and the player's friend
			// limit after the slash.
			m_FriendCounterObj.GetComponentInChildren<UILabel>().text = string.Format("[9CD800]{0}[-] / {1}",
			                                                                          friendCnt, PlayerAssetManager.Instance.AssetInfo.MaxFriend);
		}

		m_IsOpened = true;

		m_NoFriendObject.SetActive(false);

		// An empty result hides paging and shows a message. In management mode only LIST and REQ
		// set the text, so other sub-states keep whatever text was there before.
		if (cnt == 0)
		{
			m_PrevBtn.gameObject.SetActive(false);
			m_NextBtn.gameObject.SetActive(false);
			m_NoFriendObject.SetActive(true);

			if (CurState != FriendListState.MANAGEMENT || CurSubState == FriendListSubState.LIST)
			{
				m_NoFriendObject.transform.Find("Label").GetComponent<UILabel>().text = DBManager.Instance.GetText("ui_friend_none");
			}
            else if (CurSubState == FriendListSubState.REQ)
            {
				m_NoFriendObject.transform.Find("Label").GetComponent<UILabel>().text = DBManager.Instance.GetText("ui_friend_apply_none");
            }
		}
	}

	void RenderList()
	{
		int startIdx = StartIdx;
		int friendInfoIdx = 0;
		for (int i = 0; i < FriendCntPerPage; ++i)
		{
			friendInfoIdx = startIdx + i;
			// Page 2 with 10 slots reads indexes 10 to 19. Slots past the list end get null and
			// are hidden but still passed to init.
			FriendInfo info = m_FriendInfoList.Count > friendInfoIdx ? m_FriendInfoList[friendInfoIdx] : null;
			var item = m_FriendListItems[i];
			item.gameObject.SetActive(null != info);
			item.init(info);
		}
	}

	void OnClickPrevBtn()
	{
		OnChangePage(-1);
	}

	void OnClickNextBtn()
	{
		OnChangePage(1);
	}

	void OnChangePage(int diff)
	{
		CurPage = CurPage + diff;
	}

    void OnClickFindBtn()
    {
        // The receiver is registered before sending and deregistered in the reply handler, so each
        // search expects exactly one reply.
        SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_FRIEND_FIND, this);

        CS_FriendFind msg = new CS_FriendFind();

        byte[] nick = Util.GetBytes(m_FindInput.text);

        CNetConverter.ByteCopy(nick, msg.nickname, nick.Length);
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);
    }

    void OnRecv_SC_FriendFind(SC_FriendFind msg, int attachedInfoStartOffset)
    {
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_FRIEND_FIND, this);

        // Any nonzero result shows the not-found notice and clears the input without touching the
        // list.
        if(msg.result != 0)
        {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_friend_searchnotice4", "ui_friend_searchnotice5", null, null, false);
            m_FindInput.text = string.Empty;
            return;
        }

        ClearListContents();

        int BasicFriendFindInfoSize = CNetConverter.GetSize<BasicFriendFindInfo>();

        // One BasicFriendFindInfo is read from the shared receive buffer at the offset passed with
        // the message.
        BasicFriendFindInfo eachInfo = CNetConverter.ByteArrayToObject<BasicFriendFindInfo>(SingletonBehaviour<NetworkManager>.Instance.RecvBuf
                                                                                             , attachedInfoStartOffset
                                                                                             , null);

        List<FriendInfo> sendList = new List<FriendInfo>();
        sendList.Add(new FriendInfo(eachInfo));

        OnResponseFriendList(sendList);
    }

    private void ClearListContents()
    {
        m_FriendInfoList.Clear();
        // ResetPage runs the CurPage setter, which redraws and hides every slot because the list
        // is now empty.
        ResetPage();

        m_PrevBtn.gameObject.SetActive(false);
        m_NextBtn.gameObject.SetActive(false);
    }

    public void AppBackButtonClick()
    {
        MenuMain.instance.onGotoBack();
    }
}

public static class FriendListPanelExt
{
	/// <summary>
	/// If the panel is not loaded, the same call is stored in SubScene_Friend.OpenFunc and the
	/// friend sub-scene is loaded under the main scene root instead.
	/// </summary>
	public static void OpenSafe(this FriendListPanel panel, bool flag, FriendListPanel.FriendListState state, FriendListPanel.FriendListSubState subState = FriendListPanel.FriendListSubState.NONE)
	{
		if (panel != null)
		{
			panel.Open(flag, state, subState);
		}
		else
		{
			SubScene_Friend.OpenFunc = (p) => { p.Open(flag, state, subState); };
			SubSceneManager.Instance.LoadSubScene(
				eSUBSCENE.FRIEND, 
				MenuMain.instance.MainSceneRootTrans,
				null,
				null
				);
		}
	}
}
