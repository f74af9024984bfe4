/*
 * Keeps the client-side mailbox. MailData turns a server list node into an XML-serializable record
 * keyed by Handle. MailManager holds those records in a dictionary for lookup by handle and in a
 * list ordered oldest first. Every change to NewMailCount is pushed to each registered
 * MailUpdater, so callers recount with RefreshNewMailCount after changing seal states; UpdateMail
 * and RemoveMail do not recount.
 */
using System.Collections.Generic;

public class MailData: IData<long> {
	public MailData () {}
	public MailData (BasicMailListNode info) {
		FromServerData(info);
	}

	[System.Xml.Serialization.XmlAttribute] public long Handle { get; set; }
	[System.Xml.Serialization.XmlAttribute] public string Subject { get; set; }
	[System.Xml.Serialization.XmlAttribute] public string Nickname { get; set; }
	[System.Xml.Serialization.XmlAttribute] public eRewardType RewardType { get; set; }
	[System.Xml.Serialization.XmlAttribute] public int RewardCardID { get; set; }
	[System.Xml.Serialization.XmlAttribute] public ushort RewardCardLv { get; set; }
	[System.Xml.Serialization.XmlAttribute] public int RewardCount { get; set; }
	[System.Xml.Serialization.XmlAttribute] public eMailSealState SealState { get; set; }
	[System.Xml.Serialization.XmlAttribute] public System.DateTime Date { get; set; }
	
	[System.Xml.Serialization.XmlIgnore]
	public  string DateStr {
		get {
			return Date.ToString("yyyy-MM-dd HH:mm:ss");
		}
		set {
			// DateTime.Parse throws FormatException on a date string it cannot read.
			Date = System.DateTime.Parse(value);
		}
	}

	public long Key {
		get {
			return Handle;
		}
	}
	
	public void FromServerData(BasicMailListNode info) {
		Handle = info.handle;
		Subject = Util.GetStringTrimNull(info.subject);
		Subject = Util.StringTrim(Subject, '\n');
		Nickname = Util.GetStringTrimNull(info.nickname);		
		RewardType = (eRewardType)info.type;
		// The generic params map by position: param1 is the count, param2 the card or box id, and
		// param3 the level, cast down to ushort.
		RewardCount = info.param1;
		RewardCardID = info.param2;
		RewardCardLv = (ushort) info.param3;
		SealState = (eMailSealState) info.seal;
		DateStr = Util.GetStringTrimNull(info.date);
	}
}

public class MailDatas: IDataList<MailData, long> {
	public MailDatas () {} 
	[System.Xml.Serialization.XmlElement("MailData")] public List<MailData> DataList { get; set; }
};

public class MailManager : Singleton<MailManager> {
	private MailManager () {}

	private int m_NewMailCount;
	public int NewMailCount {
		get {
			return m_NewMailCount;
		}set {
			// Updaters are notified on every assignment, even when the count has not changed.
			m_NewMailCount = value;
			UpdateUpdater();
		}
	}

	private Dictionary <long, MailData> m_MailDic = new Dictionary<long, MailData>();
	public Dictionary <long, MailData> MailDic {
		get {
			return m_MailDic;
		}
	}

	private List<MailData> m_MailList = new List<MailData>();
	public List<MailData> MailList {
		get{
			return m_MailList;
		}
	}


	#region updater
	private HashSet<MailUpdater> m_Updaters = new HashSet<MailUpdater>();
	
	public void RegisterUpdater( MailUpdater updater) {
		if(!m_Updaters.Contains(updater)) {
			m_Updaters.Add(updater);
		}
	}

	public void DeregisterUpdater( MailUpdater updater) {
		if(m_Updaters.Contains(updater)) {
			m_Updaters.Remove(updater);
		}
	}
	
	/// <summary>
	/// UpdateData must not register or deregister updaters, since changing the HashSet during this
	/// loop throws InvalidOperationException.
	/// </summary>
	private void UpdateUpdater() {
		foreach(MailUpdater updater in m_Updaters) {
			updater.UpdateData();
		}
	}
	#endregion


	/// <summary>
	/// An unknown handle is a no-op; only the first list entry with the handle is removed.
	/// </summary>
	public void RemoveMail(long handle) {
		m_MailDic.Remove(handle);
		for(int i=0; i < m_MailList.Count; i++) {
			if(m_MailList[i].Handle == handle) {
				m_MailList.RemoveAt(i);
				break;
			}
		}
	}

	public void UpdateMail(BasicMailUpdate info) {
		// A DELETE state removes the mail; any other state overwrites the stored one, and an
		// unknown handle is ignored.
		if(info.seal == (int)eMailSealState.DELETE) {
			RemoveMail(info.handle);
		} else {
			MailData mail = null;
			m_MailDic.TryGetValue(info.handle, out mail);
			if(mail != null) {
				mail.SealState = (eMailSealState) info.seal;
			}
		}
	}


	public void AddMail(List<MailData> mails, bool bInit = true) {
		if(bInit) {
			m_MailDic.Clear();
			m_MailList.Clear();
		}

		// Sorts in place, oldest Date first, so the caller's list is reordered.
		mails.Sort(delegate(MailData x, MailData y) {
			return x.Date < y.Date ? -1: 1;
		});

		foreach( var mail in mails) {
			// Dictionary.Add throws on a duplicate handle, including one already held when bInit
			// is false.
			m_MailDic.Add(mail.Key, mail);
		}

		if(m_MailList.Count == 0) {
			// When its list is empty, the manager adopts the caller's list object itself, so later
			// changes through either reference affect both.
			m_MailList = mails;
		} else {
			m_MailList.AddRange(mails);
		}
		RefreshNewMailCount();
	}

	public void RefreshNewMailCount() {
		int newMailCount = 0;
		foreach(var mail in m_MailList) {
			if(mail.SealState == eMailSealState.NEW) {
				newMailCount++;
			}
		}
		NewMailCount = newMailCount;
	}
};
