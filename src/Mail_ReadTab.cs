/*
 * Drives the read-mail tab. Enabling it clears the rows, subscribes to six mail responses and asks
 * the server for the mailbox; the load response fills MailManager and rebuilds the rows with the
 * newest at the top. A click on a row's body or receive button stores that row and sends a
 * request, and the open, delete or receive response is applied only if it names the same handle.
 * Receive-all and delete-all responses apply every update through MailManager and rebuild the
 * list, and each change is followed by a recount of new mail.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class Mail_ReadTab : MonoBehaviour {
	public UIGrid m_Grid;
	public GameObject m_MailListItemPrefab;

	/// <summary>
	/// This is the row whose request awaits a response; handlers drop a response and clear this
	/// field when it is null or its handle differs.
	/// </summary>
	MailListItem m_CurClickItem = null;

	 void OnEnable() {
		ClearList();
		
		NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_MAIL_LOAD, this);
		NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_MAIL_OPEN, this);
		NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_MAIL_DELETE, this);
		NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_MAIL_ITEM_RECEIVE, this);
		NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_MAIL_ITEM_RECEIVE_ALL, this);
		NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_MAIL_DELETE_ALL, this);

		CS_MailLoad msg = new CS_MailLoad();
		NetworkManager.Instance.ReqSendMsg(msg);
	}

	 void OnDisable() {
		NetworkManager.Instance.DeregMsgReceiver(MSG_COMMAND.SC_MAIL_LOAD, this);
		NetworkManager.Instance.DeregMsgReceiver(MSG_COMMAND.SC_MAIL_OPEN, this);
		NetworkManager.Instance.DeregMsgReceiver(MSG_COMMAND.SC_MAIL_DELETE, this);
		NetworkManager.Instance.DeregMsgReceiver(MSG_COMMAND.SC_MAIL_ITEM_RECEIVE, this);
		NetworkManager.Instance.DeregMsgReceiver(MSG_COMMAND.SC_MAIL_ITEM_RECEIVE_ALL, this);
		NetworkManager.Instance.DeregMsgReceiver(MSG_COMMAND.SC_MAIL_DELETE_ALL, this);
	}

	/// <summary>
	/// Nodes are packed back to back after the message: with a 40-byte node, node 2 starts at
	/// attachedInfoStartOffset + 80. AddMail runs with bInit true, so the load replaces the whole
	/// mailbox.
	/// </summary>
	void OnRecv_SC_MailLoad(SC_MailLoad msg, int attachedInfoStartOffset) {
		int size = CNetConverter.GetSize<BasicMailListNode>();
		List<MailData> mails = new List<MailData>();
		for(int i = 0; i < msg.count; i++) {
			BasicMailListNode infoL = CNetConverter.ByteArrayToObject<BasicMailListNode>(
					NetworkManager.Instance.RecvBuf,
					attachedInfoStartOffset + i * size
			);
			mails.Add(new MailData(infoL));
		}
		Singleton<MailManager>.Instance.AddMail(mails);
		ReloadList();
	}

	void ClearList() {
		// Inactive rows are included, and DestroyImmediate removes them at once so the grid is
		// empty before new rows are added. The click target is cleared because it may be one of
		// these rows.
		MailListItem[] items = m_Grid.GetComponentsInChildren<MailListItem>(true);
		foreach(MailListItem item in items) {
			GameObject.DestroyImmediate(item.gameObject);
		}
		m_CurClickItem = null;
	}

	void ReloadList() {
		ClearList();
		
		List <MailData> mails = Singleton<MailManager>.Instance.MailList;
		for(int i = 0; i < mails.Count; i++) {
			GameObject obj = (GameObject) Instantiate(m_MailListItemPrefab);
			obj.transform.parent = m_Grid.transform;
			obj.transform.localPosition = new Vector3(0f, 0f, -0.1f);
			obj.transform.localScale = Vector3.one;
			obj.name = string.Format("MailListItem{0:d3}", i);
			// The manager's list is oldest first, so rows are filled from its end. With mails A,
			// B, C, row 000 gets C and row 002 gets A; setting Mail also renders the row.
			obj.GetComponent<MailListItem>().Mail = mails[(mails.Count) - 1 - i];
		}

		m_Grid.Reposition();
	}





	public void OnClickMailListItemBody(MailListItem item) {
		m_CurClickItem = item;
		CS_MailOpen msg = new CS_MailOpen();
		msg.mail_sid = item.Mail.Handle;
		NetworkManager.Instance.ReqSendMsg(msg);
	}

	void OnRecv_SC_MailOpen(SC_MailOpen msg, int attachedInfoStartOffset) {
		if(m_CurClickItem == null || m_CurClickItem.Mail.Handle != msg.handle) {
			// 순서가 꼬이면 곤란
			m_CurClickItem = null;
			return;
		}

		// Only a NEW mail changes locally: rewardless mail becomes READ_AND_GET, and mail with a
		// reward becomes READ so its receive button stays.
		if(m_CurClickItem.Mail.SealState == eMailSealState.NEW )  {			
			m_CurClickItem.Mail.SealState = m_CurClickItem.Mail.RewardType == eRewardType.NONE ? eMailSealState.READ_AND_GET : eMailSealState.READ;
		}
		m_CurClickItem.RefreshInfo();

		// The body is read from the receive buffer at attachedInfoStartOffset with length
		// msg.len_content.
		MsgBoxManager.Instance.MsgBoxOpenMail.Open(m_CurClickItem.Mail, 
               Util.GetStringTrimNull(NetworkManager.Instance.RecvBuf, attachedInfoStartOffset, msg.len_content));

		Singleton<MailManager>.Instance.RefreshNewMailCount();
	}




	/// <summary>
	/// Delete responses are matched against m_CurClickItem, which in this class only an open click
	/// or a receive request sets.
	/// </summary>
	void OnRecv_SC_MailDelete(SC_MailDelete msg) {
		if(msg.result != 0 || m_CurClickItem == null || m_CurClickItem.Mail.Handle != msg.info.handle) {
			// 순서가 꼬이면 곤란
			m_CurClickItem = null;
			return;
		}

		// The server's seal state is applied. Only DELETE removes the mail from the manager and
		// destroys the row; any other state just redraws it.
		m_CurClickItem.Mail.SealState = (eMailSealState) msg.info.seal;
		if(m_CurClickItem.Mail.SealState == eMailSealState.DELETE) {
			Singleton<MailManager>.Instance.RemoveMail(msg.info.handle);
			GameObject.DestroyImmediate(m_CurClickItem.gameObject);
			m_CurClickItem = null;
			m_Grid.Reposition();
		} else {
			m_CurClickItem.RefreshInfo();
		}

		Singleton<MailManager>.Instance.RefreshNewMailCount();

		MsgBoxManager.Instance.MsgBoxNotice.Open(
			null,
			"ui_mail_delete_complete_title",
			"ui_mail_delete_complete",
			null,
			null
			);
	}



	// 우편 아이템 즉시 받기
	public void OnClickMailListItemReceiveBtn(MailListItem item) {
		// The checks run in order, and each can stop the request. A CARD reward stops if the
		// lodge-limit box opens. BP and STAMINA stop with a notice when already full, ask about
		// overflow when the total would pass the maximum, and ask to confirm use when it stays
		// below. For example, with Spirit 90 of 100, a count of 20 asks about overflow, 5 asks
		// about use, and exactly 10 is sent with no prompt.
		if(item.Mail.RewardType == eRewardType.CARD) {
			if(MsgBoxManager.Instance.MsgBoxLodgeLimitOver.Open()) {
				return;
			}
		} 

		if (item.Mail.RewardType == eRewardType.BP)
		{
			if (PlayerAssetManager.Instance.AssetInfo.Spirit == PlayerAssetManager.Instance.AssetInfo.MaxSpirit)
			{
				MsgBoxManager.Instance.MsgBoxNotice.Open(null,
														   "ui_mail_item_impossible_title",
														   "ui_mail_item_impossible_bp",
														   null,
														   null
														   );
				return;
			}
		}
		else if (item.Mail.RewardType == eRewardType.STAMINA)
		{
			if (PlayerAssetManager.Instance.AssetInfo.Stamina == PlayerAssetManager.Instance.AssetInfo.MaxStamina)
			{
				MsgBoxManager.Instance.MsgBoxNotice.Open(null,
														   "ui_mail_item_impossible_title",
														   "ui_mail_item_impossible_st",
														   null,
														   null
														   );
				return;
			}
		}

		if (item.Mail.RewardType == eRewardType.BP)
		{
			if (item.Mail.RewardCount + PlayerAssetManager.Instance.AssetInfo.Spirit > PlayerAssetManager.Instance.AssetInfo.MaxSpirit)
			{
				MsgBoxManager.Instance.MsgBoxYN.Open(() => { OkMailItemReceive(item); },
														"ui_mail_item_over_title",
														"ui_mail_item_over_bp",
														null,
														null
														);
				return;
			}
		}
		else if (item.Mail.RewardType == eRewardType.STAMINA)
		{
			if (item.Mail.RewardCount + PlayerAssetManager.Instance.AssetInfo.Stamina > PlayerAssetManager.Instance.AssetInfo.MaxStamina)
			{
				MsgBoxManager.Instance.MsgBoxYN.Open(() => { OkMailItemReceive(item); },
														"ui_mail_item_over_title",
														"ui_mail_item_over_st",
														null,
														null
														);
				return;
			}
		}

		if (item.Mail.RewardType == eRewardType.BP)
		{
			if (item.Mail.RewardCount + PlayerAssetManager.Instance.AssetInfo.Spirit < PlayerAssetManager.Instance.AssetInfo.MaxSpirit)
			{
				MsgBoxManager.Instance.MsgBoxYN.Open(() => { OkMailItemReceive(item); },
														"ui_mail_item_use_title",
														"ui_mail_item_use_bp",
														null,
														null
														);
				return;
			}
		}
		else if (item.Mail.RewardType == eRewardType.STAMINA)
		{
			if (item.Mail.RewardCount + PlayerAssetManager.Instance.AssetInfo.Stamina < PlayerAssetManager.Instance.AssetInfo.MaxStamina)
			{
				MsgBoxManager.Instance.MsgBoxYN.Open(() => { OkMailItemReceive(item); },
														"ui_mail_item_use_title",
														"ui_mail_item_use_st",
														null,
														null
														);
				return;
			}
		}

		m_CurClickItem = item;
		CS_MailItemReceive msg = new CS_MailItemReceive();
		msg.mail_sid = item.Mail.Handle;
		NetworkManager.Instance.ReqSendMsg(msg);
	}

	/// <summary>
	/// The confirmation boxes call this to send the same request as the direct path.
	/// </summary>
	private void OkMailItemReceive(MailListItem item)
	{
		m_CurClickItem = item;
		CS_MailItemReceive msg = new CS_MailItemReceive();
		msg.mail_sid = item.Mail.Handle;
		NetworkManager.Instance.ReqSendMsg(msg);

	}




	void OnRecv_SC_MailItemReceive(SC_MailItemReceive msg) {
		if(msg.result != 0 || m_CurClickItem == null || m_CurClickItem.Mail.Handle != msg.info.handle) {
			// 순서가 꼬이면 곤란
			m_CurClickItem = null;
			return;
		}

		// The seal state comes from the server response rather than being set locally.
		m_CurClickItem.Mail.SealState = (eMailSealState) msg.info.seal;
		m_CurClickItem.RefreshInfo();

		Singleton<MailManager>.Instance.RefreshNewMailCount();

		// When the first value in v is 11 or 12, the random-box popup opens with the first two
		// values; the mission reward popup is requested for every accepted response.
		if (msg.v[0] == 11 || msg.v[0] == 12)
		{
			//메일랜덤박스
			MsgBoxManager.Instance.MsgBoxReward.OpenMailRandomBox(msg.v[0], msg.v[1]);
		}


		Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();
	}




	void OnClickCloseBtn() {
		MenuMain.instance.onGotoBack();
	}



	/// <summary>
	/// Receive-all is sent without confirmation, unlike delete-all, which first asks through a
	/// yes/no box.
	/// </summary>
	void OnClickReceiveAllBtn() {
		CS_MailItemReceiveAll msg = new CS_MailItemReceiveAll();
		NetworkManager.Instance.ReqSendMsg(msg);
	}
	
	void OnClickDeleteAllBtn() {
		MsgBoxManager.Instance.MsgBoxYN.Open(
			SendMailDeleteAllMsg,
			"ui_mail_mail_delete",
			"ui_mail_item_delete"
			);
	}


	void SendMailDeleteAllMsg ()
	{
		CS_MailDeleteAll msg = new CS_MailDeleteAll();
		NetworkManager.Instance.ReqSendMsg(msg);
	}

	void OnRecv_SC_MailItemReceiveAll(SC_MailItemReceiveAll msg, int attachedInfoStartOffset) {
		int size = CNetConverter.GetSize<BasicMailUpdate>();
		for(int i =0; i < msg.count; i++) {
			BasicMailUpdate infoL = CNetConverter.ByteArrayToObject<BasicMailUpdate>(
					NetworkManager.Instance.RecvBuf,
					attachedInfoStartOffset + i * size
			);
			// Each update overwrites a known mail's state or removes the mail on DELETE. The list
			// is then rebuilt, which also clears m_CurClickItem.
			Singleton<MailManager>.Instance.UpdateMail(infoL);
		}
		ReloadList();
		Singleton<MailManager>.Instance.RefreshNewMailCount();

		MsgBoxManager.Instance.MsgBoxNotice.Open(
			OkMailItemReceiveAllBox,
			"ui_mail_get_complete",
			"ui_mail_all_get_complete",
			null,
			null
			);
	}

	void OkMailItemReceiveAllBox()
	{
		// Mission rewards are shown only once the receive-all notice is confirmed.
		Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();
	}

	void OnRecv_SC_MailDeleteAll(SC_MailDeleteAll msg, int attachedInfoStartOffset) {
		int size = CNetConverter.GetSize<BasicMailUpdate>();
		for(int i =0; i < msg.count; i++) {
			BasicMailUpdate infoL = CNetConverter.ByteArrayToObject<BasicMailUpdate>(
					NetworkManager.Instance.RecvBuf,
					attachedInfoStartOffset + i * size
			);
			// Deleted mails leave the manager here, so ReloadList shows only the ones that remain.
			Singleton<MailManager>.Instance.UpdateMail(infoL);
		}
		ReloadList();
		Singleton<MailManager>.Instance.RefreshNewMailCount();		

		MsgBoxManager.Instance.MsgBoxNotice.Open(
			null,
			"ui_mail_delete_complete",
			"ui_mail_all_delete_complete",
			null,
			null
			);
	}
}
