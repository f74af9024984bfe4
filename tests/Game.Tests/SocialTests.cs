using System;
using System.Linq;
using GameServerStandIn;
using ServerUser = GameServerStandIn.User;
using UnityEngine;
using Xunit;

[Collection("game")]
public class SocialTests
{
	// Another player on the server: a nickname and a team led by one card, as after its tutorial.
	static ServerUser Other(string prefix)
	{
		lock (GameFixture.Server.Sync)
		{
			ServerUser user = GameFixture.Server.Accounts.Create(prefix + Guid.NewGuid().ToString("N"));
			user.NickName = prefix + user.Handle;
			user.LastLogin = DateTime.Now;
			BasicCard card = GameFixture.Server.Accounts.NewCard(10101);
			user.Cards.Add(card);
			Team team = Wire.New<Team>();
			team.iCardHandle[0] = card.iHandle;
			user.Teams[0] = team;
			return user;
		}
	}

	static FriendListPanel OpenFriends()
	{
		MenuMain.instance.SendMessage("FriendBtnClick");
		GameFixture.Until(() => MenuMain.instance.FriendListPanel != null && MenuMain.instance.FriendListPanel.gameObject.activeSelf);
		GameFixture.Wait(0.5f);
		return MenuMain.instance.FriendListPanel;
	}

	static MenuFriendListItem Row(FriendListPanel panel, ServerUser user)
	{
		MenuFriendListItem row = null;
		GameFixture.Until(() => (row = panel.m_Grid.GetComponentsInChildren<MenuFriendListItem>().FirstOrDefault(r => r.FriendInfo != null && r.FriendInfo.SID == user.Handle)) != null);
		return row;
	}

	static bool IsFriend(ServerUser user)
	{
		return Singleton<FriendListManager>.Instance.FriendList.Any(f => f.SID == user.Handle && f.State == FriendInfo.FriendState.ALREADY_FRIEND);
	}

	static MailListItem[] Mails()
	{
		return MenuMain.instance.MailPanel.m_ReadMailTab.GetComponent<Mail_ReadTab>().m_Grid.GetComponentsInChildren<MailListItem>();
	}

	// J30: the player finds another by nickname and asks to be friends; accepts a third player's request, which
	// makes them friends on both sides; then deletes that friend.
	[Fact]
	public void FriendsFindRequestAcceptDelete()
	{
		GameFixture.EnterMain();
		ServerUser me = GameFixture.Player, other = Other("f"), asker = Other("a");
		lock (GameFixture.Server.Sync)
			me.FriendRequests.Add(asker.Handle);
		FriendListPanel panel = OpenFriends();

		panel.m_FriendFindRadioBtn.isChecked = true;
		panel.m_FindInput.Type(other.NickName);
		panel.SendMessage("OnClickFindBtn");
		MenuFriendListItem row = Row(panel, other);
		Assert.Equal(FriendInfo.FriendState.FIND_TARGET, row.FriendInfo.State);
		row.SendMessage("OnClickReqFriendBtn");
		GameFixture.Until(() => other.FriendRequests.Contains(me.Handle));

		panel.m_FriendReqRadioBtn.isChecked = true;
		Row(panel, asker).SendMessage("OnClickAcceptBtn");
		GameFixture.Until(() => IsFriend(asker));
		Assert.Contains(me.Handle, asker.Friends);

		panel.m_FriendListRadioBtn.isChecked = true;
		Row(panel, asker).SendMessage("OnClickDeleteBtn");
		MsgBoxManager.Instance.MsgBoxYN.SendMessage("OnClickYesBtn");
		GameFixture.Until(() => !asker.Friends.Contains(me.Handle) && !IsFriend(asker));
	}

	// J30: a request to a player whose friend list is full is refused with the client's message, and not filed.
	[Fact]
	public void FriendRequestToAFullListIsRefused()
	{
		GameFixture.EnterMain();
		ServerUser me = GameFixture.Player, full = Other("x");
		lock (GameFixture.Server.Sync)
			full.MaxFriend = 0;
		FriendListPanel panel = OpenFriends();
		panel.m_FriendFindRadioBtn.isChecked = true;
		panel.m_FindInput.Type(full.NickName);
		panel.SendMessage("OnClickFindBtn");
		Row(panel, full).SendMessage("OnClickReqFriendBtn");
		string fullError = SingletonBehaviour<DBManager>.Instance.GetText("ui_friend_full_apply_error");
		GameFixture.Until(() => MsgBoxManager.Instance.MsgBoxNotice.gameObject.activeSelf && MsgBoxManager.Instance.MsgBoxNotice.m_DescLabel.text == fullError);
		Assert.Empty(full.FriendRequests);
		MsgBoxManager.Instance.MsgBoxNotice.SendMessage("OnClickYesBtn");
	}

	// J31: a friend's letter and the crystals of a referral reach the mailbox (the badge counts them); the player
	// reads the letter, claims the crystals once, writes back to the friend (a prohibited word is refused first)
	// and deletes the mail that holds nothing more.
	[Fact]
	public void MailReadClaimWriteDelete()
	{
		GameFixture.EnterMain();
		ServerUser me = GameFixture.Player, friend = Other("m"), invited = Other("i");
		long cash = SingletonBehaviour<PlayerAssetManager>.Instance.Cash;
		lock (GameFixture.Server.Sync)
		{
			me.Friends.Add(friend.Handle);
			friend.Friends.Add(me.Handle);
			GameServerStandIn.Social.SendMail(me, friend.NickName, "안녕하세요 감독님");
			GameServerStandIn.Social.Referred(GameFixture.Server, invited, me.NickName);
		}
		GameFixture.Until(() => Singleton<MailManager>.Instance.NewMailCount == 2);

		MenuMain.instance.SendMessage("MailBtnClick");
		MailListItem[] rows = null;
		GameFixture.Until(() => MenuMain.instance.MailPanel != null && (rows = Mails()).Length == 2);
		MailListItem letter = rows.Single(r => r.Mail.RewardType == eRewardType.NONE), crystals = rows.Single(r => r.Mail.RewardType == eRewardType.CASH);
		letter.SendMessage("OnClickBody");
		MsgBoxOpenMail open = MsgBoxManager.Instance.MsgBoxOpenMail;
		GameFixture.Until(() => open.gameObject.activeSelf);
		Assert.Equal("안녕하세요 감독님", open.m_DescLabel.text);
		open.SendMessage("OnClick2ndBtn");

		crystals.SendMessage("OnClickReceiveBtn");
		GameFixture.Until(() => crystals.Mail.SealState == eMailSealState.READ_AND_GET);
		Assert.Equal(cash + 10, SingletonBehaviour<PlayerAssetManager>.Instance.Cash);
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(new CS_MailItemReceive { mail_sid = crystals.Mail.Handle });
		GameFixture.Wait(1f);
		Assert.Equal(cash + 10, me.Stone);

		MenuMain.instance.MailPanel.m_WriteMailRadioBtn.isChecked = true;
		GameFixture.Until(() => MenuMain.instance.FriendListPanel != null && MenuMain.instance.FriendListPanel.gameObject.activeSelf);
		Row(MenuMain.instance.FriendListPanel, friend).SendMessage("OnClickWriteMailSelectBtn");
		MsgBoxWriteMail write = MsgBoxManager.Instance.MsgBoxWriteMail;
		write.m_Input.Type("운영자입니다");
		write.SendMessage("OnClick1stBtn");
		Assert.True(MsgBoxManager.Instance.MsgBoxNotice.gameObject.activeSelf);
		MsgBoxManager.Instance.MsgBoxNotice.SendMessage("OnClickYesBtn");
		write.m_Input.Type("반갑습니다");
		write.SendMessage("OnClick1stBtn");
		GameFixture.Until(() => friend.Mails.Count == 1);
		Assert.Equal("반갑습니다", friend.Mails[0].Content);

		MenuMain.instance.MailPanel.m_ReadMailRadioBtn.isChecked = true;
		GameFixture.Wait(1f);
		MenuMain.instance.MailPanel.m_ReadMailTab.GetComponent<Mail_ReadTab>().SendMessage("OnClickDeleteAllBtn");
		MsgBoxManager.Instance.MsgBoxYN.SendMessage("OnClickYesBtn");
		GameFixture.Until(() => me.Mails.Count == 0 && Mails().Length == 0);
	}

	// J34: with every player of the first fire collection, its reward (crystals) is claimed once; an incomplete
	// collection and a second claim are refused; the story button opens the collection's popup.
	[Fact]
	public void CollectionRewardOnce()
	{
		GameFixture.EnterMain();
		ServerUser me = GameFixture.Player;
		lock (GameFixture.Server.Sync)
			foreach (int id in new[] { 31101, 31102, 31112, 31201, 31202, 31301, 31302 })
				me.Cards.Add(GameFixture.Server.Accounts.NewCard(id));
		long cash = SingletonBehaviour<PlayerAssetManager>.Instance.Cash;
		MenuMain.instance.SendMessage("CollectionBtnClick");
		CollectionListItem[] rows = null;
		GameFixture.Until(() => MenuMain.instance.CollectionPanel != null && (rows = MenuMain.instance.CollectionPanel.m_Grid.GetComponentsInChildren<CollectionListItem>()).Length > 0);
		CollectionListItem complete = rows.Single(r => r.CollectionInfo.Col_ID == 1);

		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(new CS_CollectionReward { id = 2 });
		complete.SendMessage("OnClickGetBtn");
		GameFixture.Until(() => Singleton<CollectionManager>.Instance.GetInfo(1).reward == 1);
		Assert.True(MsgBoxManager.Instance.MsgBoxReward.gameObject.activeSelf);
		Assert.Equal(cash + complete.CollectionInfo.Col_Rewordrate, SingletonBehaviour<PlayerAssetManager>.Instance.Cash);
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(new CS_CollectionReward { id = 1 });
		GameFixture.Wait(1f);
		Assert.Equal(cash + complete.CollectionInfo.Col_Rewordrate, me.Stone);

		complete = MenuMain.instance.CollectionPanel.m_Grid.GetComponentsInChildren<CollectionListItem>().Single(r => r.CollectionInfo.Col_ID == 1);
		complete.SendMessage("OnClickStoryBtn");
		Assert.True(MenuMain.instance.CollectionPanel.m_CollectionPopup.gameObject.activeSelf);
	}

	// J35: the player's own profile shows its cards and takes a new memo (a prohibited one is refused); a friend's
	// profile, opened from the friend list, shows the friend and no edit button; an unknown player's is refused.
	[Fact]
	public void ProfileOwnMemoAndFriends()
	{
		GameFixture.EnterMain();
		ServerUser me = GameFixture.Player, friend = Other("p");
		lock (GameFixture.Server.Sync)
		{
			me.Friends.Add(friend.Handle);
			friend.Friends.Add(me.Handle);
			friend.Memo = "잘 부탁해요";
		}
		MenuMain.instance.SendMessage("ProfileBtnClick");
		GameFixture.Until(() => MenuMain.instance.ProfileInfoPopup != null && MenuMain.instance.ProfileInfoPopup.gameObject.activeSelf);
		ProfileInfoPopup popup = MenuMain.instance.ProfileInfoPopup;
		Assert.Equal(me.NickName, popup.ProfileItemInfo.m_PlayerNameLabel.text);
		Assert.Equal(me.Cards.Count + "명", popup.m_CPlay.arProfilePlay[2].transform.Find("CardCount/LabelValue").GetComponent<UILabel>().text);

		popup.SendMessage("EditMemoBtnClick");
		MsgBoxWriteMemo memo = MsgBoxManager.Instance.MsgBoxWriteMemo;
		memo.m_Input.Type("운영자");
		memo.SendMessage("OnClick1stBtn");
		Assert.True(MsgBoxManager.Instance.MsgBoxNotice.gameObject.activeSelf);
		MsgBoxManager.Instance.MsgBoxNotice.SendMessage("OnClickYesBtn");
		popup.SendMessage("EditMemoBtnClick");
		memo.m_Input.Type("반가워요");
		memo.SendMessage("OnClick1stBtn");
		GameFixture.Until(() => popup.m_CMemo.LabelMemo.text == "반가워요");
		Assert.Equal("반가워요", me.Memo);

		Row(OpenFriends(), friend).SendMessage("FriendClick");
		GameFixture.Until(() => popup.ProfileItemInfo.m_PlayerNameLabel.text == friend.NickName);
		Assert.Equal("잘 부탁해요", popup.m_CMemo.LabelMemo.text);
		Assert.False(popup.m_CMemo.EditMemoBtnObject.activeSelf);

		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(new CS_Profile { target_sid = 999999 });
		string unknown = SingletonBehaviour<DBManager>.Instance.GetText("ui_n_error_profile");
		GameFixture.Until(() => MsgBoxManager.Instance.MsgBoxNotice.gameObject.activeSelf && MsgBoxManager.Instance.MsgBoxNotice.m_DescLabel.text == unknown);
	}

	// J35: the profile counts what the account did: after the won last match of its league (the two before set as
	// won), one match won, its two missions cleared (a goal, the win) and that league, not the chapter it opened.
	[Fact]
	public void ProfileCountsWhatTheAccountDid()
	{
		MatchTests.NewPlayer();
		lock (GameFixture.Server.Sync)
		{
			ServerUser me = GameFixture.Player;
			foreach (int id in new[] { 10101, 10102 })
				me.GetMatch(id).MatchStatus = (byte)eACHIEVEMENT.WIN;
			me.GetMatch(10103).MatchStatus = MatchPlay.ToPlay;
			me.Leagues[1001] = new[] { 6200, 1, 1, 0 };
		}
		MatchTests.PlayWithLostResult(10103, 1, 0);
		MenuMain.instance.SendMessage("ProfileBtnClick");
		GameFixture.Until(() => MenuMain.instance.ProfileInfoPopup != null && MenuMain.instance.ProfileInfoPopup.gameObject.activeSelf);
		Transform general = MenuMain.instance.ProfileInfoPopup.m_CPlay.arProfilePlay[1].transform;
		Assert.Equal("1경기", general.Find("PlayCount/LabelValue").GetComponent<UILabel>().text);
		Assert.Equal("2회", general.Find("MissionCount/LabelValue").GetComponent<UILabel>().text);
		DBManager db = SingletonBehaviour<DBManager>.Instance;
		Assert.Equal(db.GetText(db.GetGameChapter(1001).chapter_na_id_Symbol), general.Find("Normal/LabelValue").GetComponent<UILabel>().text);
	}

	// J40: the invite page counts the players who named this one as referrer at their nickname and ticks the
	// rewards reached; KakaoTalk is not on the device (its error is shown); the Facebook list comes back empty.
	[Fact]
	public void InvitePageCountsReferrals()
	{
		GameFixture.EnterMain();
		ServerUser me = GameFixture.Player;
		lock (GameFixture.Server.Sync)
			for (int i = 0; i < 2; i++)
				GameServerStandIn.Social.Referred(GameFixture.Server, Other("r"), me.NickName);
		FriendListPanel panel = OpenFriends();
		panel.m_FriendInviteRadioBtn.isChecked = true;
		InvitePageBehaviour page = panel.m_InviteObj.GetComponent<InvitePageBehaviour>();
		GameFixture.Until(() => page.m_InviteCountLabel.text == "초대한 친구: 2명");
		Assert.True(page.m_RewardContentList[0].transform.Find("GetCheck").gameObject.activeSelf);
		Assert.False(page.m_RewardContentList[1].transform.Find("GetCheck").gameObject.activeSelf);

		page.SendMessage("OnClickKakaoInviteBtn");
		Assert.Equal(SingletonBehaviour<DBManager>.Instance.GetText("friend_invitation_kakaotalk_error"), MsgBoxManager.Instance.MsgBoxNotice.m_DescLabel.text);
		MsgBoxManager.Instance.MsgBoxNotice.SendMessage("OnClickYesBtn");
		page.SendMessage("OnClickFacebookRadioBtn");
		GameFixture.Wait(0.5f);
		Assert.Equal("1 / 1", page.m_FacebookFriendPageLabel.text);
		Assert.True(page.m_FacebookObj.activeSelf);
	}
}
