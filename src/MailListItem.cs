/*
 * Renders one mail row. Assigning Mail stores the data and calls RefreshInfo, which sets the icon,
 * the texts, the receive button and the dimming. It then shows the reward child named after the
 * reward type and fills in its count, image or range text, handing buff rewards to
 * SetBuffMailItem. Clicks pass the row to the mail panel.
 */
using UnityEngine;
using System;

public class MailListItem : MonoBehaviour {

	public UISprite m_Bg;
	public GameObject m_NewIconObj;
	public UILabel m_SubjectLabel;
	public UILabel m_NicknameLabel;
	public GameObject m_ReceiveBtnObj;
	public GameObject m_RewardObj;

	private MailData m_Mail;
	public MailData Mail {
		get {
			return m_Mail;
		}
		set {
			// Every assignment redraws the row, so Mail must not be null here.
			m_Mail = value;
			RefreshInfo();
		}
	}

	public void RefreshInfo() {
		m_NewIconObj.SetActive(Mail.SealState == eMailSealState.NEW);
		m_SubjectLabel.text = Mail.Subject;
		m_NicknameLabel.text = Mail.Nickname;
		// The button is shown only for NEW or READ mail that carries a reward.
		m_ReceiveBtnObj.SetActive((Mail.SealState == eMailSealState.NEW || Mail.SealState == eMailSealState.READ) && (Mail.RewardType != eRewardType.NONE));

		float alpha;
		// Only NEW mail is drawn at full opacity; every other state dims the background and labels
		// to 0.3.
		alpha = Mail.SealState == eMailSealState.NEW ? 1f : 0.3f;

		m_Bg.alpha = alpha;
		m_SubjectLabel.alpha = alpha;
		m_NicknameLabel.alpha = alpha;
		// If no child has the reward type's name, no reward is displayed at all.
		Transform tr = m_RewardObj.transform.ActivateChildWithName(Mail.RewardType.ToString());
		if(tr != null) {
			string strCount = Mail.RewardCount.ToString();
			if (Mail.RewardType == eRewardType.CARD ||
				Mail.RewardType == eRewardType.CASH ||
				Mail.RewardType == eRewardType.ITEM) {
				// For these three types a count of 5 shows as *5.
				strCount = "*" + strCount;
			}
			tr.GetComponentInChildren<UILabel>().text = strCount;
			
			if (Mail.RewardType == eRewardType.CARD)			{
				Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(tr.GetComponentInChildren<UISprite>(), DBManager.Instance.GetCharacter(Mail.RewardCardID));
			}
			else if (Mail.RewardType == eRewardType.ITEM)
			{
				tr.GetComponentInChildren<SpiritStoneBehaviour>().StoneInfo = new SpiritStone(0, Mail.RewardCardID, 0);
			}
			else if (Mail.RewardType == eRewardType.ITEMBOX)
			{
				Boxitem boxItem = DBManager.Instance.GetBoxItem(Mail.RewardCardID);
				if (boxItem != null)
				{
					// A fixed nonzero size takes the singular text, so Min 3 Max 3 is singular
					// while Min 0 Max 0 or Min 1 Max 4 is plural. Either text replaces the count
					// label set above.
					if (boxItem.Box_Min != 0 && boxItem.Box_Min == boxItem.Box_Max)
					{
						tr.GetComponentInChildren<UILabel>().text = string.Format(DBManager.Instance.GetText("ui_randombox_spirit_singular"), boxItem.Box_Min);
					}
					else
					{
						tr.GetComponentInChildren<UILabel>().text = string.Format(DBManager.Instance.GetText("ui_randombox_spirit_plural"), boxItem.Box_Min, boxItem.Box_Max);
					}
				}
			}
			else if (Mail.RewardType == eRewardType.CARDBOX)
			{
				Box boxItem = DBManager.Instance.GetBox(Mail.RewardCardID);
				if (boxItem != null)
				{
					if (boxItem.Box_Min != 0 && boxItem.Box_Min == boxItem.Box_Max)
					{
						// Box_Gate equal to 1 selects the gate texts; any other value selects the
						// player texts.
						if (boxItem.Box_Gate == 1)
						{
							tr.GetComponentInChildren<UILabel>().text = string.Format(DBManager.Instance.GetText("ui_randombox_gate_singular"), boxItem.Box_Min);
						}
						else
						{
							tr.GetComponentInChildren<UILabel>().text = string.Format(DBManager.Instance.GetText("ui_randombox_player_singular"), boxItem.Box_Min);
						}
					}
					else
					{
						if (boxItem.Box_Gate == 1)
						{
							tr.GetComponentInChildren<UILabel>().text = string.Format(DBManager.Instance.GetText("ui_randombox_gate_plural"), boxItem.Box_Min, boxItem.Box_Max);
						}
						else
						{
							tr.GetComponentInChildren<UILabel>().text = string.Format(DBManager.Instance.GetText("ui_randombox_player_plural"), boxItem.Box_Min, boxItem.Box_Max);
						}
					}
				}
			}
			else if (Mail.RewardType == eRewardType.BUFF)
			{
				SetBuffMailItem(tr, Mail);
			}

			UIWidget[] widgets =  tr.GetComponentsInChildren<UIWidget>();
			foreach(UIWidget w in widgets){
				// Rewards dim only after READ_AND_GET, so a READ mail has a dimmed row but a
				// full-opacity reward.
				w.alpha = Mail.SealState == eMailSealState.READ_AND_GET ? 0.3f : 1f;
			}
		} 
	}


	/// <summary>
	/// Uses RewardCount as the buff key and does nothing when no buff matches. Parent needs
	/// LabelDay, LabelDouble and a Type node with a child for each buff type; otherwise Find
	/// returns null and the call throws.
	/// </summary>
	private void SetBuffMailItem(Transform Parent, MailData MainInfo)
	{
		BuffItem itemdata = DBManager.Instance.GetBuffItem(MainInfo.RewardCount);
		if (itemdata != null)
		{
			UILabel daylabel = Parent.Find("LabelDay").GetComponent<UILabel>();
			// buff_time is divided by 24, so 48 shows as 2.
			daylabel.text = string.Format(DBManager.Instance.GetText("ui_buffevent_day_title"), itemdata.buff_time / 24);
			UILabel doublelabel = Parent.Find("LabelDouble").GetComponent<UILabel>();
			doublelabel.text = string.Format("x{0}", itemdata.buff_multiple);

			foreach(Transform child in Parent.Find("Type"))
			{
				child.gameObject.SetActive(false);
			}

			Parent.Find("Type").Find(itemdata.buff_type.ToString()).gameObject.SetActive(true);
		}
	}

	private void OnClickReceiveBtn() {
		MenuMain.instance.MailPanel.OnClickMailListItemReceiveBtn(this);
	}

	private void OnClickBody() {
		MenuMain.instance.MailPanel.OnClickMailListItemBody(this);
	}
}
