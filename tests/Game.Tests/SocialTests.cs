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
		GameFixture.Until(() => Singleton<FriendListManager>.Instance.GetFriendCnt() == 1);
		Assert.Contains(me.Handle, asker.Friends);

		panel.m_FriendListRadioBtn.isChecked = true;
		Row(panel, asker).SendMessage("OnClickDeleteBtn");
		MsgBoxManager.Instance.MsgBoxYN.SendMessage("OnClickYesBtn");
		GameFixture.Until(() => !asker.Friends.Contains(me.Handle) && panel.m_NoFriendObject.activeSelf);
	}
}
