using UnityEngine;

public class MsgBoxOpenMail : MsgBox2BtnBehaviour
{
    public UILabel m_DateLabel;
    private MailData m_Mail;

    public void Open(MailData mail, string desc)
    {
        m_Mail = mail;
        // Shows the sender's nickname as title, with a delete button and a confirm button.
        // Clicking delete calls OnClickDeleteBtn. The mail is kept for the delete request.
        Open(mail.Nickname, desc, DBManager.Instance.GetText("ui_mail_mail_delete"), DBManager.Instance.GetText("ui_ch_array_confirm"), OnClickDeleteBtn);
        m_DateLabel.text = mail.Date.ToString("yyyy.MM.dd");
    }

    void OnClickDeleteBtn()
    {
        // Delete first asks for confirmation; only Yes sends the request.
        MsgBoxManager.Instance.MsgBoxYN.Open(SendMailDeleteMsg, "ui_mail_delete_check_title", "ui_mail_delete_check");
    }

    void SendMailDeleteMsg()
    {
        CS_MailDelete msg = new CS_MailDelete();
        msg.mail_sid = m_Mail.Handle;
        NetworkManager.Instance.ReqSendMsg(msg);
    }
}
