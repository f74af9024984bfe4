using System;
using System.Collections.Generic;
using System.IO;
using GameServerStandIn;
using UnityEngine;
using Xunit;

[Collection("game")]
public class LobbyTests
{
	// J07: each main-page button opens what it opens without an error, the pages move by the arrows, the top bar
	// shows the account, and the notice bubble shows the operator's notice file's line, as the server's CS_Display
	// answer holds it.
	[Fact]
	public void LobbyButtonsOpenAndTheHudShowsTheAccount()
	{
		GameFixture.EnterMain();
		var errors = new List<string>();
		Application.RegisterLogCallback((text, stack, type) => errors.Add(text));
		string noticeFile = Lobby.NoticeFile;
		try
		{
			MenuMain menu = MenuMain.instance;
			MainTopUserInfo top = menu.GetComponentInChildren<MainTopUserInfo>();
			Assert.Equal(GameFixture.Player.NickName, top.transform.Find("LabelName").GetComponent<UILabel>().text);
			Assert.Equal(UIUtil.ConvertToNumStrWithComma(GameFixture.Player.Gold), top.transform.Find("LabelCoin").GetComponent<UILabel>().text);

			lock (GameFixture.Server.Sync)
				File.WriteAllText(Lobby.NoticeFile = Path.GetTempFileName(), "서버 점검 안내\n");
			menu.SendMessage("RightArrowClick");
			GameFixture.Wait(1f);
			Assert.Equal(eMAINPAGE.MANAGE, menu.CurPage);
			menu.SendMessage("LeftArrowClick");
			GameFixture.Until(() => menu.NoticeBubble.m_Label.text == "서버 점검 안내");
			Assert.Equal(eMAINPAGE.MAIN, menu.CurPage);

			foreach (string button in new[] { "ShopBtnClick", "OnClickCardManage", "OptionBtnClick", "OnClickHeroine", "OnClickBeginnerPackage", "MailBtnClick", "FriendBtnClick", "ProfileBtnClick", "CollectionBtnClick", "SponsorBtnClick", "TransferMarketBtnClick", "OnClickGacha" })
			{
				menu.SendMessage(button);
				GameFixture.Wait(1f);
				Assert.Empty(errors);
				if (button == "OptionBtnClick")
					Assert.True(menu.OptionPopup.m_Parent.activeSelf);
			}
		}
		finally
		{
			Application.RegisterLogCallback(null);
			lock (GameFixture.Server.Sync)
				Lobby.NoticeFile = noticeFile;
			GameFixture.Relogin();
		}
	}

	// J08: the first login of a day moves the daily reward on by one day and gives it (day 1 gold, day 2 GP); the
	// popup shows that day once; another login the same day gives nothing more.
	[Fact]
	public void DailyRewardIsGivenOnceADay()
	{
		GameFixture.EnterMain();
		GameServerStandIn.User user = GameFixture.Player;
		PlayerAssetManager asset = SingletonBehaviour<PlayerAssetManager>.Instance;
		lock (GameFixture.Server.Sync)
			user.DailyRewardDate = DateTime.Now.Date.AddDays(-1);
		long gp = asset.GP;
		GameFixture.Relogin();

		int day = asset.AssetInfo.DailyLogin;
		Assert.Equal(user.DailyTurn, day);
		Dailyevent reward = SingletonBehaviour<DBManager>.Instance.GetDailyEvent(0, day - 1);
		Assert.Equal(eMissionRewardType.GP, reward.Content);
		Assert.Equal(gp + reward.Value, asset.GP);
		DailyEventPopup popup = MenuMain.instance.m_DailyEventPopup;
		Assert.True(popup.gameObject.activeSelf);
		popup.SendMessage("CloseBtnClick");

		GameFixture.Relogin();
		Assert.Equal(day, asset.AssetInfo.DailyLogin);
		Assert.Equal(gp + reward.Value, asset.GP);
		Assert.False(MenuMain.instance.m_DailyEventPopup.gameObject.activeSelf);
	}

	// J02: a scene change passes through the loading scene; each sub-scene loads beside the main scene, reports
	// itself to SubSceneManager and is gone after it is unloaded for good.
	[Fact]
	public void SubScenesLoadAndUnload()
	{
		GameFixture.EnterMain();
		SubSceneManager manager = SubSceneManager.Instance;
		foreach (eSUBSCENE scene in new[] { eSUBSCENE.MAIL, eSUBSCENE.COLLECTION, eSUBSCENE.TRANSFER_MARKET, eSUBSCENE.FRIEND, eSUBSCENE.PROFILE, eSUBSCENE.SPONSOR, eSUBSCENE.MANAGEMENT, eSUBSCENE.MANAGEMENT_SELECTION, eSUBSCENE.ALLSTAR, eSUBSCENE.CARDMANAGE, eSUBSCENE.GACHA, eSUBSCENE.TEAM_PREVIEW, eSUBSCENE.PURCHASE_PACKAGE, eSUBSCENE.PVP })
		{
			SubScene loaded = null;
			manager.LoadSubScene(scene, MenuMain.instance.transform, s => loaded = s);
			GameFixture.Until(() => loaded != null);
			Assert.Equal(scene, loaded.eSubScne);
			manager.UnloadSubScene(scene, true);
			GameFixture.Wait(0.1f);
			Assert.Null(manager.GetLoadedSubScene(scene));
			Assert.True(loaded == null);
		}

		var levels = new List<string>();
		SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.MAIN);
		GameFixture.Until(() => { levels.Add(Application.loadedLevelName); return levels.Count > 1 && Application.loadedLevelName == "main"; });
		Assert.Contains("loading", levels);
	}
}
