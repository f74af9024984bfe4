/*
 * Keeps a new-mail badge in sync with MailManager. It registers itself while enabled so the
 * manager can call UpdateData, and it refreshes once on each enable.
 */
using UnityEngine;

public class MailUpdater : MonoBehaviour 
{
	public UILabel	m_NewCntLabel;
	public GameObject m_NewObj;

	public bool		m_IsShowTotalCnt;

	void OnEnable()
	{
		Singleton<MailManager>.Instance.RegisterUpdater(this);

		UpdateData();
	}

	void OnDisable()
	{
		Singleton<MailManager>.Instance.DeregisterUpdater(this);
	}

	public virtual void UpdateData()
	{
		int newMailCnt = Singleton<MailManager>.Instance.NewMailCount;

		if (m_NewCntLabel != null) {
			if (m_IsShowTotalCnt) {
				// With 3 new mails out of 10, the label reads 3/10, with the 3 coloured by NGUI
				// markup.
				m_NewCntLabel.text = string.Format("[FED83F]{0}[-]/{1}", newMailCnt, Singleton<MailManager>.Instance.MailList.Count);
			} else {
				m_NewCntLabel.text = newMailCnt.ToString();
			}
		}
		if (m_NewObj != null) {
			// The marker shows only when at least one mail is new.
			m_NewObj.SetActive(newMailCnt > 0);
		}
	}
}
