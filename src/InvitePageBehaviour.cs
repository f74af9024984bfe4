/*
 * Runs the friend invitation page: reward tiers from the event table, the player's invite count
 * fetched from the server, and a tab switch between a Kakao link sender and a paged Facebook
 * friend list fetched asynchronously. Reward objects are filled in table order, skipping counts of
 * zero or less. The count reply walks the table the same way, so its checks land on the same
 * objects. For zh_CN the friend box is hidden and tabs are not switched.
 */
using UnityEngine;
using System.Collections.Generic;

public class InvitePageBehaviour : MonoBehaviour
{
	private enum eINVITE_APP_TYPE
	{
		FACEBOOK = 0,
		KAKAO,
	}

	public GameObject m_RewardBox;
	public GameObject m_FriendBox;
	public UILabel m_RewardSubTitleLabel;
	public UILabel m_InviteCountLabel;
	public List<GameObject> m_RewardContentList;

	public UILocalizeSprite m_FacebookRadioBtnBg;
	public UISprite m_KakaoRadioBtnBg;
	public GameObject m_FacebookObj;
	public GameObject m_KakaoObj;

	public UILabel m_FriendBoxTitleLabel;
	public UIGrid m_FacebookFriendGrid;
	public GameObject m_FriendInviteContentPrefab;
	public List<FriendInviteContent> m_FacebookFriendContentList;
	public UIButton m_FacebookFriendPrevBtn;
	public UIButton m_FacebookFriendNextBtn;
	public UILabel m_FacebookFriendPageLabel;

	private bool m_IsInit = false;
	private eINVITE_APP_TYPE m_CurAppType = eINVITE_APP_TYPE.KAKAO;
	private static Color KakaoTitleColor = new Color(254/255.0f, 251/255.0f, 111/255.0f);
	private static Color FacebookTitleColor = new Color(106/255.0f, 163/255.0f, 212/255.0f);

	/// <summary>
	/// The current page is 1-based, and RefreshFacebookPage clamps both values.
	/// </summary>
	int m_FacebookCurPage = 1;
	int m_FacebookMaxPage = 1;
	List<JSONObject> m_FacebookFriendInfoList = new List<JSONObject>();

	/// <summary>
	/// Runs once. A count below zero is skipped, zero supplies the subtitle value, and each
	/// positive count fills the next reward object. For example, counts 0, 3, -1, 5 give a subtitle
	/// plus two objects for 3 and 5.
	/// </summary>
	private void Init()
	{
		if (m_IsInit == false)
		{
			var list = SingletonBehaviour<DBManager>.Instance.VeventList;
			int index = 0;
			foreach (var item in list)
			{
				if (item.count < 0)
					continue;
				else if(item.count == 0)
					m_RewardSubTitleLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("friend_invitation_chronostone"), item.Value);
				else
					SetContentInfo(item, m_RewardContentList[index++]);
			}

			m_IsInit = true;
		}
	}

	/// <summary>
	/// Fills one reward object through its child names. Crystal rewards show the cash icon with
	/// Value as the amount. Card rewards show the thumbnail of character Value with an amount of 1.
	/// </summary>
	private void SetContentInfo(Vevent info, GameObject targetObj)
	{
		UILabel inviteLabel = targetObj.transform.Find("InviteLabel").GetComponent<UILabel>();

		Transform rewardInfoTrans = targetObj.transform.Find("RewardInfo");
		GameObject cashIcon = rewardInfoTrans.Find("CashIcon").gameObject;
		UISprite cardImg = rewardInfoTrans.Find("CardImg").GetComponent<UISprite>();
		UILabel cntLabel = rewardInfoTrans.Find("CntLabel").GetComponent<UILabel>();

		inviteLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("friend_invitation_result"), info.count);

		int reward_cnt = 1;
		if (info.Content == eMissionRewardType.CRY)
		{
			cashIcon.SetActive(true);
			reward_cnt = info.Value;;
		}
		else if (info.Content == eMissionRewardType.CARD)
		{
			cardImg.gameObject.SetActive(true);
			Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(cardImg, SingletonBehaviour<DBManager>.Instance.GetCharacter(info.Value), true);
		}
		cntLabel.text = string.Format("x {0}", reward_cnt);
	}

	/// <summary>
	/// The page is not activated here; it appears when the invite count reply arrives. The receiver
	/// is registered before the request is sent so the reply is handled.
	/// </summary>
	public void Open()
	{
		Init();

		if (Singleton<OptionManager>.Instance.Language == eLanguage.zh_CN)
		{
			m_FriendBox.SetActive(false);
			Vector3 pos = m_RewardBox.transform.localPosition;
			pos.x = 0;
			m_RewardBox.transform.localPosition = pos;
		}
		else
		{
			m_FriendBox.SetActive(true);
			Vector3 pos = m_RewardBox.transform.localPosition;
			pos.x = -324.0f;
			m_RewardBox.transform.localPosition = pos;
		}

		// 초기화 할 때 카카오톡이 켜지게 만듦.
		SelectAppType(eINVITE_APP_TYPE.KAKAO);

		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_RECOMMEND_COUNT, this);
		CS_RecommendCount msg = new CS_RecommendCount();
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);
	}

	private void OnRecv_SC_RecommendCount(SC_RecommendCount msg)
	{
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_RECOMMEND_COUNT, this);

		OnResponseInviteCount(msg.count);
	}

	/// <summary>
	/// Marks each positive tier the player has reached: with 4 invites and tiers 3 and 5, only tier
	/// 3 shows its check.
	/// </summary>
	private void OnResponseInviteCount(int cnt)
	{
		this.gameObject.SetActive(true);

		m_InviteCountLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("friend_invitation_success"), cnt);
		var list = SingletonBehaviour<DBManager>.Instance.VeventList;
		int index = 0;
		foreach (var item in list)
		{
			if (item.count <= 0)
				continue;

			GameObject objData = m_RewardContentList[index++];
			objData.transform.Find("GetCheck").gameObject.SetActive(cnt >= item.count);
		}
	}

	/// <summary>
	/// A false result from SendKakaoAppLink shows an error notice; success needs no further UI.
	/// </summary>
	private void OnClickKakaoInviteBtn()
	{
		bool isSendSucc = Util.SendKakaoAppLink();

		if (false == isSendSucc)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open
			(
				null, "friend_invitation_main", "friend_invitation_kakaotalk_error"
				, null, null, false
			);
		}
	}

	private void OnClickFacebookRadioBtn()
	{
		SelectAppType(eINVITE_APP_TYPE.FACEBOOK);
	}

	private void OnClickKakaoRadioBtn()
	{
		SelectAppType(eINVITE_APP_TYPE.KAKAO);
	}

	/// <summary>
	/// Swaps the tab sprites and resizes them to their images, sets the box title and colour, and
	/// shows one app's panel. Choosing Facebook hides old friend entries, resets paging to 1 / 1
	/// without printing, and requests the list, which fills in through OnRecvFBInvitationList.
	/// </summary>
	private void SelectAppType(eINVITE_APP_TYPE appType)
	{
		if (Singleton<OptionManager>.Instance.Language == eLanguage.zh_CN) return;
		
		if (appType == eINVITE_APP_TYPE.KAKAO)
		{
			m_KakaoRadioBtnBg.spriteName = "frind_invite_tab_cacaotalk_sel";
			m_KakaoRadioBtnBg.MakePixelPerfect();

			m_FacebookRadioBtnBg.spriteName = "frind_invite_tab_facebook";
			m_FacebookRadioBtnBg.MakePixelPerfect();

			m_FriendBoxTitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("friend_invitation_kakaotalk");
			m_FriendBoxTitleLabel.color = KakaoTitleColor;

			m_FacebookObj.SetActive(false);
			m_KakaoObj.SetActive(true);
		}
		else if (appType == eINVITE_APP_TYPE.FACEBOOK)
		{
			m_KakaoRadioBtnBg.spriteName = "frind_invite_tab_cacaotalk";
			m_KakaoRadioBtnBg.MakePixelPerfect();

			m_FacebookRadioBtnBg.spriteName = "frind_invite_tab_facebook_sel";
			m_FacebookRadioBtnBg.MakePixelPerfect();

			m_FriendBoxTitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("friend_invitation_facebook");
			m_FriendBoxTitleLabel.color = FacebookTitleColor;

			m_FacebookObj.SetActive(true);
			m_KakaoObj.SetActive(false);

			foreach (FriendInviteContent component in m_FacebookFriendContentList)
			{
				component.gameObject.SetActive(false);
			}
			m_FacebookCurPage = 1;
			m_FacebookMaxPage = 1;
			RefreshFacebookPage(true, false);

			SingletonBehaviour<DRATADEXHubManager>.Instance.RequestFBInvitationList(OnRecvFBInvitationList);
		}
	}

	/// <summary>
	/// Clamps the page into the range 1 to max, with max at least 1. Prev is enabled above page 1
	/// and Next below the last page. isInit is passed to the buttons, and only bPrintPage redraws
	/// the entries.
	/// </summary>
	private void RefreshFacebookPage(bool isInit, bool bPrintPage)
	{
		m_FacebookMaxPage = Mathf.Max(m_FacebookMaxPage, 1);
		
		if (m_FacebookCurPage < 1)
			m_FacebookCurPage = 1;
		else if (m_FacebookCurPage > m_FacebookMaxPage)
			m_FacebookCurPage = m_FacebookMaxPage;

		m_FacebookFriendPrevBtn.SetEnableWithOtherWidgets (m_FacebookCurPage > 1, isInit);
		m_FacebookFriendNextBtn.SetEnableWithOtherWidgets (m_FacebookCurPage < m_FacebookMaxPage, isInit);

		m_FacebookFriendPageLabel.text = string.Format("{0} / {1}", m_FacebookCurPage, m_FacebookMaxPage);

		if (bPrintPage)
			PrintCurPage();
	}

	/// <summary>
	/// Next and Prev only step the page; RefreshFacebookPage clamps it back if it leaves the range.
	/// </summary>
	private void OnClickNextBtn()
	{
		m_FacebookCurPage++;
		RefreshFacebookPage(false, true);
	}

	private void OnClickPrevBtn()
	{
		m_FacebookCurPage--;
		RefreshFacebookPage(false, true);
	}

	/// <summary>
	/// Page p starts at entry slotCount × (p − 1): with 6 slots, page 2 shows entries 6 to 11.
	/// Slots past the end of the list are hidden.
	/// </summary>
	private void PrintCurPage()
	{
		int maxCnt = m_FacebookFriendContentList.Count;
		for (int i = 0; i < maxCnt; i++)
		{
			FriendInviteContent component = m_FacebookFriendContentList[i];
			int index = maxCnt * (m_FacebookCurPage - 1) + i;

			if (m_FacebookFriendInfoList.Count > index)
			{
				component.gameObject.SetActive(true);
				component.SetData(m_FacebookFriendInfoList[index]);
			}
			else
			{
				component.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Replaces the list with the response's users and rounds the page count up: 13 users over 6
	/// slots gives 2, plus 1 for the remainder, so 3. No users gives 0, which RefreshFacebookPage
	/// raises to 1.
	/// </summary>
	private void OnRecvFBInvitationList(JSONObject jsonObject)
	{
		JSONObject users = jsonObject.GetField("users");

		m_FacebookFriendInfoList.Clear();
		foreach (var item in users.list)
		{
			m_FacebookFriendInfoList.Add(item as JSONObject);
		}

		int infoCnt = m_FacebookFriendInfoList.Count;
		int maxCnt = m_FacebookFriendContentList.Count;

		m_FacebookMaxPage = infoCnt / maxCnt;
		if (m_FacebookFriendInfoList.Count % maxCnt > 0)
			++m_FacebookMaxPage;

		m_FacebookCurPage = 1;
		RefreshFacebookPage(false, true);
	}
}
