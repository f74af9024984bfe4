/*
 * Shows a rotating one-line bubble of notices that fades each entry in and out in turn.
 * RefreshNoticeList stops any running rotation and sends a display request tagged with the current
 * language. OnRecvDisplay rebuilds the list from the received notice and chat text plus local mail
 * and friend alerts, starts the fade loop, and refills the main menu's event banner. StartFadeIn
 * and StartFadeOut call each other through the tween's onFinished callback, and every fade-in
 * advances to the next notice.
 */
using UnityEngine;
using System.Collections.Generic;

public class NoticeBubble : MonoBehaviour 
{
	static private Color MainNoticeColor = new Color(0.92156863f, 0.25882354f, 0);			// EB 42 00  235 66 0
	static private Color SubNoticeColor = new Color(0.30588236f, 0.48235294f, 0.8862745f);	// 4E 7B E2  78 123 226
	static private Color ChatColor = new Color(0.47058824f, 0.3764706f, 0.34117648f);		// 78 60 57 120 96 87

	/// <summary>
	/// When the player's DefaultCard equals this value, the mail and friend alerts use their _eve
	/// text keys.
	/// </summary>
	private const int EVE_CARD = 2;

	/// <summary>
	/// A single tween drives the fade in both directions, and its onFinished callback is what keeps
	/// the rotation going.
	/// </summary>
	public TweenAlphaGroup	m_TwAlphaSelf;
	public UILabel			m_Label;

	/// <summary>
	/// Marks the kind of each entry; only MAIN is checked, to decide what the event banner
	/// receives.
	/// </summary>
	private enum eNOTICE
	{
		MAIN,
		MAIL,
		FRIEND,
		CHAT,
		MAX
	}

	private class Notice
	{
		public string str = string.Empty;
		public Color color;
		public eNOTICE eNotice;

		public Notice(string _str, Color _color, eNOTICE eType)
		{
			this.str = _str;
			this.color = _color;
			this.eNotice = eType;
		}
	}

	/// <summary>
	/// Index of the next notice to display; it is reset to 0 whenever the list is rebuilt.
	/// </summary>
	private int				 m_CurNoticeIdx = 0;
	private List<Notice>	 m_NoticeList   = new List<Notice>();

	public void Stop()
	{
		// Clearing onFinished breaks the fade-in/fade-out chain, so no further notice is shown.
		m_TwAlphaSelf.onFinished = null;
		m_TwAlphaSelf.alpha      = 0.0f;
		m_TwAlphaSelf.enabled    = false;
	}

	public void RefreshNoticeList()
	{
		// Stops the current rotation before asking for fresh text, and OnRecvDisplay restarts it.
		Stop();

		CS_Display sndMsg = new CS_Display();
		sndMsg.locale_code = (byte)Singleton<OptionManager>.Instance.Language;

		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(sndMsg);
	}

	public void OnRecvDisplay(string strNotice, string strChat)
	{
		m_NoticeList.Clear();
		m_CurNoticeIdx = 0;

		// Splits on the two-character sequence backslash-period, since the verbatim string is not
		// a regex. Empty pieces are dropped, so empty input adds nothing.
		string[] delimiter = { @"\." };

		string[] recvNotice = strNotice.Split(delimiter, System.StringSplitOptions.RemoveEmptyEntries);
		string[] recvChat   = strChat.Split(delimiter, System.StringSplitOptions.RemoveEmptyEntries);

		int MainNoticeCnt = 0;

		foreach(string notice in recvNotice)
		{			
			m_NoticeList.Add(new Notice(notice, MainNoticeColor, eNOTICE.MAIN));
			MainNoticeCnt++;
		}

		// Mail and friend-request alerts sit between main notices and chat lines, so the rotation
		// order is main, mail, friend, chat.
		if(Singleton<MailManager>.Instance.NewMailCount > 0)
			m_NoticeList.Add(new Notice(SingletonBehaviour<DBManager>.Instance.GetText(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.DefaultCard==EVE_CARD ? "ui_notice_mail_eve" : "ui_notice_mail"), SubNoticeColor, eNOTICE.MAIL));

		if(Singleton<FriendListManager>.Instance.FriendReqCnt > 0)
			m_NoticeList.Add(new Notice(SingletonBehaviour<DBManager>.Instance.GetText(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.DefaultCard==EVE_CARD ? "ui_notice_friend_eve" : "ui_notice_friend"), SubNoticeColor, eNOTICE.FRIEND));

		foreach(string chat in recvChat)
		{			
			m_NoticeList.Add(new Notice(chat, ChatColor, eNOTICE.CHAT));
		}

		// With nothing to show, no fade starts and the banner is left unchanged.
		if(m_NoticeList.Count > 0)
		{
			StartFadeIn();

			if(MenuMain.instance != null && MenuMain.instance.eventBanner != null)
			{
				MenuMain.instance.eventBanner.GetComponent<EventBanner>().ClearList();
				
				// With no main notices, the banner gets every entry, alerts and chat included;
				// otherwise it gets only the main ones.
				if(MainNoticeCnt == 0)
				{
					foreach(Notice notice in m_NoticeList)
					{
						MenuMain.instance.eventBanner.GetComponent<EventBanner>().AddNotice(notice.str);
					}
				}
				else
				{
					foreach(Notice notice in m_NoticeList)
					{
						if(notice.eNotice == eNOTICE.MAIN)
						{
							MenuMain.instance.eventBanner.GetComponent<EventBanner>().AddNotice(notice.str);
						}
					}
				}


				MenuMain.instance.eventBanner.GetComponent<EventBanner>().StartFadeIn();
			}
		}
	}

	private void ChangeNotice()
	{
		// An empty list clears the label and leaves the index unchanged.
		if(m_NoticeList.Count < 1)
		{
			m_Label.text = null;
			return;
		}

		Notice notice = m_NoticeList[m_CurNoticeIdx];

		m_Label.text = notice.str;
		m_Label.color = notice.color;
		m_Label.alpha = 0f;

		// Advances and wraps around, so with 3 notices the index runs 0, 1, 2, 0.
		m_CurNoticeIdx++;

		if(m_CurNoticeIdx >= m_NoticeList.Count)
			m_CurNoticeIdx = 0;
	}

	/// <summary>
	/// The tween parameter matches the onFinished callback signature, and its default lets
	/// OnRecvDisplay call this method directly.
	/// </summary>
	private void	StartFadeIn(UITweener tween = null)
	{
		ChangeNotice();

		// Fades in without delay, then hands off to StartFadeOut.
		m_TwAlphaSelf.onFinished = StartFadeOut;
		m_TwAlphaSelf.delay = 0f;
		m_TwAlphaSelf.Play(true);
		m_TwAlphaSelf.Reset();
	}

	private void	StartFadeOut(UITweener tween=null)
	{
		m_TwAlphaSelf.onFinished = StartFadeIn;
		// Keeps the notice visible for 5 seconds, fades out, and then StartFadeIn shows the next
		// notice, closing the loop.
		m_TwAlphaSelf.delay = 5.0f;
		m_TwAlphaSelf.Play(false);
		m_TwAlphaSelf.Reset();
	}

}
