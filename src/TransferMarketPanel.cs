using UnityEngine;

/// <summary>
/// Transfer market: scouted players that can be bought for GP. Opening slides the panel in and asks
/// the server for the market (CS_TransferMarket); each SC_TransferUpdate refills the slot rows
/// (MenuFriendListItem.InitTransferMarketSlot), which also buy a player or open a slot.
/// </summary>
public class TransferMarketPanel : MonoBehaviour
{
	public SimpleComeOutBehaviour m_ComeOut;
	public UIGrid m_Grid;
	public GameObject m_SlotItemPrefab;

	/// <summary>
	/// Cash cost shown on the slot that can be opened next.
	/// </summary>
	public int m_OpenSlotCost;

	bool m_IsInit;
	int m_ReloadFree;

	void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject(this);
	}

	void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
	}

	void Init()
	{
		if (!m_IsInit)
		{
			// Deactivation waits for the close animation.
			m_ComeOut.OnEndCloseFunc = () =>
			{
				gameObject.SetActive(false);
			};

			m_IsInit = true;
		}
	}

	public void Open(bool flag)
	{
		Init();

		if (flag)
		{
			gameObject.SetActive(true);
			m_ComeOut.setOpen();

			// 목록 요청: the slots are filled when SC_TransferUpdate arrives, and again on every
			// update while the panel is open.
			SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_TRANSFER_UPDATE, this);
			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(new CS_TransferMarket());
		}
		else
		{
			SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_TRANSFER_UPDATE, this);
			m_ComeOut.setClose();
		}
	}

	/// <summary>
	/// One row per transfer_id entry: the first msg.slot rows are open (a player, or empty when the
	/// id has no Transfers row), the rest are locked and only the first locked one can be opened.
	/// </summary>
	void OnRecv_SC_TransferUpdate(SC_TransferUpdate msg)
	{
		m_ReloadFree = msg.reload_free;
		Transform grid = m_Grid.transform;
		for (int i = grid.childCount - 1; i >= 0; --i)
		{
			DestroyImmediate(grid.GetChild(i).gameObject);
		}

		for (int i = 0; i < msg.transfer_id.Length; ++i)
		{
			GameObject obj = Instantiate(m_SlotItemPrefab) as GameObject;
			obj.transform.parent = grid;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			// Zero-padded names keep the grid order.
			obj.name = string.Format("{0:d2}", i);

			MenuFriendListItem item = obj.GetComponent<MenuFriendListItem>();
			if (i >= msg.slot)
			{
				item.InitTransferMarketSlot(i, eTransferMarketSlotState.LOCK, null, m_OpenSlotCost, i == msg.slot);
				continue;
			}

			Transfer transfer = SingletonBehaviour<DBManager>.Instance.GetTransfer(msg.transfer_id[i]);
			if (transfer == null)
			{
				item.InitTransferMarketSlot(i, eTransferMarketSlotState.EMPTY);
			}
			else
			{
				item.InitTransferMarketSlot(i, eTransferMarketSlotState.AVAILABLE, new InvenCard(0L, transfer.Trans_CardID), transfer.Trans_Price);
			}
		}

		m_Grid.Reposition();
	}

	/// <summary>
	/// New players for the rows: a free reload (usetype 0) while one is left, else one for cash
	/// (usetype 1); SC_TransferReload tells a failure, SC_TransferUpdate brings the rows.
	/// </summary>
	void OnClickReloadBtn()
	{
		var msg = new CS_TransferReload();
		msg.usetype = m_ReloadFree > 0 ? 0 : 1;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);
	}

	public void AppBackButtonClick()
	{
		MenuMain.instance.onGotoBack();
	}
}
