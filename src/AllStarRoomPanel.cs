/*
 * Opens the all-star room panel in one of two ways. For a new room, it loads an empty formation in
 * CREATE. For an existing room, it first asks the server to enter and opens only once the reply's
 * slot records are parsed into a formation for JOIN. Opening and closing play the same tweens
 * forward or backward.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllStarRoomPanel : MonoBehaviour
{
	public List<SimpleComeOutBehaviour> m_ComeOutObjList;
	public List<TweenAlpha> m_TwAlphaObjList;
	public AllStarFormation m_Formation;

	private bool m_IsInit = false;
	private BasicAllStarRoomInfo m_RoomInfo;

	/// <summary>
	/// Runs once: the first come-out object deactivates the panel when its close animation ends.
	/// </summary>
	private void Init()
	{
		if(m_IsInit == false)
		{
			m_ComeOutObjList[0].OnEndCloseFunc = () => {
				this.gameObject.SetActive(false);
			};

			m_IsInit = true;
		}
	}

	/// <summary>
	/// The panel stays hidden until SC_ENTER_ROOM arrives.
	/// </summary>
	public void OpenForJoinRoom(BasicAllStarRoomInfo roomInfo)
	{
		Init();
		m_RoomInfo = roomInfo;
		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_ENTER_ROOM, this);
		CS_EnterRoom req = new CS_EnterRoom();
		req.room_sid = roomInfo.room_sid;
		req.flag = 0;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(req);
	}

	public void OpenForCreateRoom(int matchID, int raidLv, bool isHero)
	{
		Init();
		Open();
		m_Formation.Load(new TeamFormation());
		m_Formation.SetMatchAndFriend(matchID, raidLv, isHero);
		m_Formation.CurState = AllStarFormation.AllStarFormationState.CREATE;
	}

	/// <summary>
	/// A non-zero flag is ignored, and the receiver stays registered. Slot records follow the
	/// message back to back in the receive buffer: with a record size of 8, record 2 starts at
	/// offset + 16. EnterRoomInfo is set before JOIN because it loads the match that OnChangeState
	/// reads.
	/// </summary>
	void OnRecv_SC_EnterRoom(SC_EnterRoom msg, int attachedInfoStartOffset)
	{
		if (msg.flag != 0)
			return;

		TeamFormation slotInfos = new TeamFormation();

		int slotInfoSize = CNetConverter.GetSize<BasicAllStarSlotInfo>();
		for (int i = 0; i < msg.count; ++i)
		{
			BasicAllStarSlotInfo slotInfo = (BasicAllStarSlotInfo)CNetConverter.ByteArrayToObject<BasicAllStarSlotInfo>
				(SingletonBehaviour<NetworkManager>.Instance.RecvBuf, attachedInfoStartOffset + i * slotInfoSize);

			slotInfos.SetCardFromBasicAllStarSlotInfo(slotInfo);
		}

		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_ENTER_ROOM, this);

		Open();
		m_Formation.Load(slotInfos);
		m_Formation.EnterRoomInfo = msg;
		m_Formation.CurState = AllStarFormation.AllStarFormationState.JOIN;
	}

	void Open()
	{
		this.gameObject.SetActive(true);

		foreach (var comeOutObj in m_ComeOutObjList)
		{
			comeOutObj.setOpen();
		}

		foreach (var twAlphaObj in m_TwAlphaObjList)
		{
			twAlphaObj.Play(true);
			twAlphaObj.Reset();
		}

		var objTw = m_Formation.m_CardListUI.GetComponent<TweenPosition>();
		objTw.Play(true);
		objTw.Reset();
	}

	/// <summary>
	/// Calls Init so closing works even if the panel was never opened. The panel is deactivated by
	/// the close callback, not here.
	/// </summary>
	public void Close()
	{
		Init();

		foreach (var comeOutObj in m_ComeOutObjList)
		{
			comeOutObj.setClose();
		}

		foreach (var twAlphaObj in m_TwAlphaObjList)
		{
			twAlphaObj.Play(false);
			twAlphaObj.Reset();
		}

		var objTw = m_Formation.m_CardListUI.GetComponent<TweenPosition>();
		objTw.Play(false);
		objTw.Reset();
	}
}
