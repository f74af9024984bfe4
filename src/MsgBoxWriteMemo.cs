/*
 * A greeting memo editor. Open caps the input at 98 characters and hooks the counter. Send checks
 * for prohibited words, hands the text to the profile popup if one exists, and sends a
 * CS_MemoUpdate request.
 */
using UnityEngine;
using ProtocolClient;

public class MsgBoxWriteMemo : MsgBox2BtnBehaviour
{
	const int MaxMemoCharCnt = 98;

	public UILabel m_CharCntLabel;
	public UIInput m_Input;
	
	public void Open()
	{
		m_Input.maxChars = MaxMemoCharCnt;
		if(m_Input.onUpdateLabel == null)
			m_Input.onUpdateLabel = OnUpdateInput;
		
		Open
		(
			SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_greeting_modify"),
			string.Empty,
			SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_array_confirm"),
			SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_cancel"),
			OnClickSendBtn
		);
		
		OnUpdateInput(string.Empty);
	}
	
	private void OnUpdateInput(string text)
	{
		m_CharCntLabel.text = string.Format("[FFFFFF]{0}[-]/{1}", text.Length, MaxMemoCharCnt);
	}
	
	private void OnClickSendBtn()
	{
		if(SingletonBehaviour<DBManager>.Instance.IsProhibited(m_Input.text))
		{
			// Unlike the mail popup, the notice carries no callback that reopens this editor.
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, string.Empty, "ui_mail_send_fail_filtering");
			return;
		}
		
		CS_MemoUpdate reqMsg = new CS_MemoUpdate();
		// The memo is addressed with the player's own user handle.
		reqMsg.order_sid = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle;
		byte[] content = Util.GetBytes(m_Input.text);
		CNetConverter.ByteCopy(content, reqMsg.memo, content.Length);

		if(MenuMain.instance.ProfileInfoPopup != null)
		{
			// The text is handed to the profile popup before the request is sent.
			MenuMain.instance.ProfileInfoPopup.m_TempMemo = m_Input.text;
		}

		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(reqMsg);
	}
}
