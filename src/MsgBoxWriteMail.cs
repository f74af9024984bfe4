/*
 * A mail compose popup addressed to a friend. Open stores the friend, hooks the character counter
 * and opens the two-button box with the nickname as title and send bound to OnClickSendBtn.
 * Sending rejects empty or prohibited text with a notice; otherwise it encodes the text into a
 * CS_MailWrite request.
 */
using UnityEngine;
using ProtocolClient;

public class MsgBoxWriteMail : MsgBox2BtnBehaviour
{
	const int MaxMailCharCnt = 200;

	public UILabel m_DateLabel;
	public UILabel m_CharCntLabel;
	
	public UIInput m_Input;
	private FriendInfo m_FriendInfo = null;
	
	public void Open(FriendInfo friendInfo)
	{
		m_FriendInfo = friendInfo;
		// The handler is attached only when none is set, so reopening does not rebind it.
		if(m_Input.onUpdateLabel == null) 
			m_Input.onUpdateLabel = OnUpdateInput;
		
		Open(friendInfo.NickName, 
			string.Empty,
			SingletonBehaviour<DBManager>.Instance.GetText("ui_mail_mail_send"), 
			SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_cancel"),
			OnClickSendBtn);
		
		m_DateLabel.text = System.DateTime.Now.ToString("yyyy.MM.dd");
		OnUpdateInput(string.Empty);
	}
	
	private void OnUpdateInput(string text)
	{
		// Counts characters of the label text, not encoded bytes.
		m_CharCntLabel.text = string.Format("[FFFFFF]{0}[-]/{1}", text.Length, MaxMailCharCnt);
	}

	private void OnClickSendBtn()
	{
		if(string.IsNullOrEmpty(m_Input.text))
		{
			OpenWarningPopup("ui_mail_mail_send_error_title", "ui_mail_send_fail");
			return;
		}
		
		// 금칙어 체크
		if(SingletonBehaviour<DBManager>.Instance.IsProhibited(m_Input.text))
		{
            OpenWarningPopup("ui_mail_mail_send_error_title", "ui_mail_send_fail_filtering");
			return;
		}
		
		CS_MailWrite reqMsg = new CS_MailWrite();
		reqMsg.friend_sid = m_FriendInfo.SID;
		
		// The len field carries the byte count of the encoded text, not its character count.
		byte[] content = Util.GetBytes(m_Input.text);
		CNetConverter.ByteCopy(content, reqMsg.content, content.Length);
		reqMsg.len = (ushort)content.Length;
		
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(reqMsg);
	}

	private void OpenWarningPopup(string title_id, string desc_id)
	{
		MsgBoxManager.Instance.MsgBoxNotice.Open
		(
			() => { base.gameObject.SetActive(true); }, 
			title_id, 
			desc_id
		);
	}
}
