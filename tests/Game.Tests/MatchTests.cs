using System;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class MatchTests
{
	// A new player in the main scene, with a friend on the server to play beside.
	internal static MenuMain NewPlayer()
	{
		GameFixture.NewAccount();
		GameFixture.EnterMain();
		lock (GameFixture.Server.Sync)
		{
			GameServerStandIn.User partner = GameFixture.Server.Accounts.Create("partner" + Guid.NewGuid().ToString("N"));
			partner.NickName = "Partner";
			GameServerStandIn.Login.GiveStarter(GameFixture.Server.Accounts, partner, 2);
			partner.Friends.Add(GameFixture.Player.Handle);
			GameFixture.Player.Friends.Add(partner.Handle);
		}
		return MenuMain.instance;
	}

	// The BATTLE page's content button (0 league, 1 special), pressed as the player does.
	static GameList OpenContent(MenuMain menu, int button)
	{
		menu.SendMessage("LeftArrowClick");
		GameFixture.Wait(1f);
		UICamera.Tap(menu.gameContents.transform.Find("ContentButton_" + button).gameObject);
		GameFixture.Until(() => menu.eGameContent != eCONTENT.NOTHING && Shown<MenuChapterListItem>(menu.CurGameList).Length > 0);
		return menu.CurGameList;
	}

	// The team preview of a match, as GameList.ShowBattleMatch opens it, with the server's recommended partner.
	static MainBattleTeamFormationView Preview(MenuMain menu, eCONTENT content, int chapterId, int matchId)
	{
		Singleton<FriendListManager>.Instance.ReqFriendList(true, null);
		GameFixture.Until(() => Singleton<FriendListManager>.Instance.FriendList.Any(f => f.NickName == "Partner"));
		DBManager db = SingletonBehaviour<DBManager>.Instance;
		MainBattleTeamFormationViewExt.SetViewSafe(menu.teamformationView, content, content == eCONTENT.SPECIAL ? eCHAPTER.SPECIAL : eCHAPTER.NORMAL,
			db.GetGameChapter(chapterId, content), db.GetGameMatch(matchId), Singleton<FriendListManager>.Instance.FriendList.First(f => f.NickName == "Partner"));
		GameFixture.Until(() => menu.teamformationView != null && menu.teamformationView.IsOpen);
		return menu.teamformationView;
	}

	// The start button, then a tap on each screen of the story told before the match.
	static void Start(MainBattleTeamFormationView view)
	{
		view.SendMessage("StartBtnClick");
		GameFixture.Wait(0.5f);
		while (GameObject.Find("SE_TouchScreen") != null)
		{
			GameObject.Find("SE_TouchScreen").SendMessage("ScreenTouch");
			GameFixture.Wait(0.5f);
		}
	}

	// The active rows of a kind under a list, as the screen shows them.
	static T[] Shown<T>(Component root) where T : Component
	{
		return root.GetComponents<T>().Concat(root.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).SelectMany(t => Shown<T>(t))).ToArray();
	}

	// Starts a league match of its chapter and ends it as BattleState_StageEnd does, except that the result is
	// kept but the connection is lost before it goes out; then the next start of the main scene sends it.
	internal static CS_MatchComplete PlayWithLostResult(int matchId, byte point, byte losePoint)
	{
		Start(Preview(MenuMain.instance, eCONTENT.NORMAL, SingletonBehaviour<DBManager>.Instance.GetGameChapterList(eCONTENT.NORMAL).First(c => c.matchs.Contains(matchId)).chapter_id, matchId));
		GameFixture.Until(() => SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.BATTLE);
		var result = new CS_MatchComplete { match_id = matchId, point = point, lose_point = losePoint, score = 900, first_score = 300,
			team_id = (byte)(Singleton<BattleInfo>.Instance.SelectedTeamIdx - 1) };
		Singleton<MatchManager>.Instance.SaveFailMatchComplete(eFAILMATCH.MATCH, result);
		GameFixture.Relogin();
		GameFixture.Until(() => PlayerPrefs.GetString(MatchManager.c_SaveSendFailMatch) == "");
		return result;
	}

	static string Notice()
	{
		MsgBoxYNBehaviour box = MsgBoxManager.Instance.MsgBoxNotice;
		return box.gameObject.activeSelf ? box.m_DescLabel.text : null;
	}

	// J22: the league lists the account's chapter and its matches, the first to play and the others locked; a
	// locked match stays shut, the open one leads to the partner pick (the friends first, then players with a team:
	// not the one nearest in level who is left at the starter pick), the partner to the team preview.
	[Fact]
	public void LeagueListsTheMatchesAndLeadsToThePartnerPick()
	{
		MenuMain menu = NewPlayer();
		lock (GameFixture.Server.Sync)
		{
			GameServerStandIn.User starter = GameFixture.Server.Accounts.Create("starter" + Guid.NewGuid().ToString("N"));
			starter.NickName = "Starter";
			starter.HomeLv = GameFixture.Player.HomeLv = 99;
		}
		GameList list = OpenContent(menu, 0);
		MenuChapterListItem chapter = Assert.Single(Shown<MenuChapterListItem>(list));
		Assert.Equal(1001, chapter.m_ChapterInfo.chapter_id);

		chapter.SendMessage("ItemClick");
		GameFixture.Until(() => Shown<MenuMatchListItem>(list).Length == 3);
		MenuMatchListItem[] matches = Shown<MenuMatchListItem>(list);
		Assert.Equal(new[] { eNORMALMATCH.PROGRESS, eNORMALMATCH.DISABLE, eNORMALMATCH.DISABLE }, matches.Select(m => m.m_MatchTypeInfo));
		matches[1].SendMessage("ItemClick");
		GameFixture.Wait(1f);
		Assert.Null(menu.FriendListPanel);

		matches[0].SendMessage("ItemClick");
		GameFixture.Until(() => menu.FriendListPanel != null && menu.FriendListPanel.gameObject.activeSelf);
		MenuFriendListItem partner = Shown<MenuFriendListItem>(menu.FriendListPanel)[0];
		Assert.Equal("Partner", partner.FriendInfo.NickName);
		Assert.Equal(FriendInfo.FriendState.ALREADY_FRIEND, partner.FriendInfo.State);
		Assert.All(Shown<MenuFriendListItem>(menu.FriendListPanel), row => Assert.NotNull(row.FriendInfo.CardInfo.CharInfo));
		partner.SendMessage("FriendClick");
		GameFixture.Until(() => menu.teamformationView != null && menu.teamformationView.IsOpen);
	}

	// J24: the preview's arrows reach team 2, which the account never filled: it has no ace to start with, and the
	// arrows go back to team 1; the preview shows the rival of the match's rows; the server refuses a start without
	// stamina with the reason the client shows, then takes the stamina and the battle scene loads with team 1.
	[Fact]
	public void StartTakesTheStaminaAndLoadsTheBattle()
	{
		MenuMain menu = NewPlayer();
		MainBattleTeamFormationView view = Preview(menu, eCONTENT.NORMAL, 1001, 10101);
		view.SendMessage("TeamChangeRightBtnClick");
		GameFixture.Wait(1f);
		Start(view);
		GameFixture.Until(() => Notice() != null);
		Assert.Equal(SingletonBehaviour<DBManager>.Instance.GetText("ui_rmatch_ace_deploy"), Notice());
		MsgBoxManager.Instance.MsgBoxNotice.SendMessage("OnClickYesBtn");
		view.SendMessage("TeamChangeLeftBtnClick");
		GameFixture.Wait(1f);

		GameServerStandIn.User user = GameFixture.Player;
		lock (GameFixture.Server.Sync)
			user.Stamina.Value = 2;
		Start(view);
		GameFixture.Until(() => Notice() != null);
		Assert.Equal(SingletonBehaviour<DBManager>.Instance.GetText("ui_n_error_req_st"), Notice());
		Assert.Contains(10501, Singleton<BattleInfo>.Instance.RivalPlayer.m_CardList.Cast<Card>().Select(c => c.data.CharInfo.Ch_ID));
		MsgBoxManager.Instance.MsgBoxNotice.SendMessage("OnClickYesBtn");

		lock (GameFixture.Server.Sync)
			user.Stamina.Value = 10;
		Start(view);
		GameFixture.Until(() => SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.BATTLE);
		Assert.Equal(7, SingletonBehaviour<PlayerAssetManager>.Instance.ST);
		Assert.Equal(10101, Singleton<BattleInfo>.Instance.BattleMatch.match_id);
		Assert.Equal(31201, Singleton<BattleInfo>.Instance.GetRewardID(0));
		Assert.Equal(1, Singleton<BattleInfo>.Instance.SelectedTeamIdx);
	}

	// J23: the special list shows the open chapters with their time left; a match whose entries are used up is
	// refused and the refresh that the box offers shows it locked.
	[Fact]
	public void SpecialMatchWithoutEntriesIsRefused()
	{
		MenuMain menu = NewPlayer();
		lock (GameFixture.Server.Sync)
		{
			// Special matches open at home level 5 (MenuContent.init).
			GameServerStandIn.User user = GameFixture.Player;
			user.HomeLv = 5;
			user.HomeExp = 1000;
			user.HomeMaxExp = 1500;
		}
		GameFixture.Relogin();
		GameList list = OpenContent(MenuMain.instance, 1);
		Assert.Equal(new[] { 301, 302 }, Shown<MenuChapterListItem>(list).Select(c => c.m_ChapterInfo.chapter_id).OrderBy(id => id));
		Assert.True(Singleton<MatchManager>.Instance.dicChapterEndTimes[301] > DateTime.Now);

		lock (GameFixture.Server.Sync)
			GameFixture.Player.SpecialPlays[30101] = GameServerStandIn.MatchPlay.SpecialEntries;
		Start(Preview(MenuMain.instance, eCONTENT.SPECIAL, 301, 30101));
		GameFixture.Until(() => Notice() != null);
		Assert.Equal(SingletonBehaviour<DBManager>.Instance.GetText("ui_n_error_enter_Smatch"), Notice());
		MsgBoxManager.Instance.MsgBoxNotice.SendMessage("OnClickYesBtn");
		GameFixture.Until(() => Singleton<MatchManager>.Instance.GetSpecialMatchInfo(30101)?.match.MatchStatus == GameServerStandIn.MatchPlay.Locked);
	}

	// J26: a league match picked from the list with a partner and won by the player's commands: its result goes
	// to the server, which grants the match (exp, gold, the reward cards of the goals, its missions, the next match
	// opens); the result and clear popups show it and home, after the story of the won match (J38), returns to the
	// main scene. The same result, kept as unsent and sent again at the next start, gets the same answer and grants
	// nothing more.
	[Fact]
	public void APlayedMatchIsGrantedAndHomeReturnsToMain()
	{
		NewPlayer();
		lock (GameFixture.Server.Sync)
			for (int i = 0; i < GameFixture.Player.Cards.Count; i++)
			{
				BasicCard card = GameFixture.Player.Cards[i];
				card.iLv = 40;
				GameFixture.Player.Cards[i] = card;
			}
		GameFixture.Relogin();
		MenuMain menu = MenuMain.instance;
		PlayerAssetManager asset = SingletonBehaviour<PlayerAssetManager>.Instance;
		long gold = asset.AssetInfo.Gold;
		GameList list = OpenContent(menu, 0);
		Shown<MenuChapterListItem>(list)[0].SendMessage("ItemClick");
		GameFixture.Until(() => Shown<MenuMatchListItem>(list).Length == 3);
		Shown<MenuMatchListItem>(list)[0].SendMessage("ItemClick");
		GameFixture.Until(() => menu.FriendListPanel != null && menu.FriendListPanel.gameObject.activeSelf);
		Shown<MenuFriendListItem>(menu.FriendListPanel)[0].SendMessage("FriendClick");
		GameFixture.Until(() => menu.teamformationView != null && menu.teamformationView.IsOpen);
		Start(menu.teamformationView);
		GameFixture.Until(() => BattleSceneManager.Instance != null);

		Assert.True(BattleTests.Play(true) > 0);
		Assert.Equal(eSTAGERESULT.WIN, BattlePlayManager.Instance.StageResult);
		GameFixture.Wait(1f);
		GameFixture.Until(() => PlayerPrefs.GetString(MatchManager.c_SaveSendFailMatch) == "");
		Assert.Equal(200, Singleton<BattleInfo>.Instance.GoldGained);
		PopupPanelManager.Instance.TransformResult.SendMessage("CloseBtnClick");
		BattleClearPopup clear = UnityEngine.Object.FindObjectOfType<BattleClearPopup>();
		// A tap a second on the clear popup: its counts, then its reward boxes, then home, which tells the story of
		// the won match (J38); a tap on it goes home.
		StoryEventManager story = SingletonBehaviour<StoryEventManager>.Instance;
		GameFixture.Until(() =>
		{
			if (Time.frameCount % 30 == 0)
				clear.SendMessage("AlphaClearPopupBtnClick");
			return story.GetObject("SE_TouchScreen") != null;
		});
		Assert.Equal(SingletonBehaviour<DBManager>.Instance.GetText("se_10101_win_d"), story.GetObject("SE_DescLeft").GetComponent<TP_DescLeft>().LabelDesc.text);
		UICamera.Tap(story.GetObject("SE_TouchScreen"));
		GameFixture.Until(() => Application.loadedLevelName == "main");
		Assert.Equal(gold + 200, asset.AssetInfo.Gold);
		Assert.Equal(50u, asset.AssetInfo.HomeExp);
		Assert.Equal(eACHIEVEMENT.WIN, Singleton<MatchManager>.Instance.GetMatchInfo(10101).MatchStatus);
		// Its missions (Missions 10101): the win done.
		Assert.Equal(1, Singleton<MatchManager>.Instance.GetMatchInfo(10101).sMission.MissionStatus[1]);
		Assert.Equal(GameServerStandIn.MatchPlay.ToPlay, Singleton<MatchManager>.Instance.GetMatchInfo(10102).MatchStatus);
		Assert.Contains(31201, Singleton<Inventory>.Instance.Cards.Values.Select(c => c.CharInfo.Ch_ID));

		Singleton<MatchManager>.Instance.SaveFailMatchComplete(eFAILMATCH.MATCH, new CS_MatchComplete { match_id = 10101, point = 3, score = 900 });
		Singleton<BattleInfo>.Instance.GoldGained = 0;
		GameFixture.Relogin();
		GameFixture.Until(() => PlayerPrefs.GetString(MatchManager.c_SaveSendFailMatch) == "");
		Assert.Equal(200, Singleton<BattleInfo>.Instance.GoldGained);
		Assert.Equal(gold + 200, asset.AssetInfo.Gold);
	}

	// The league of a chapter ends with its last match: first place wins it (its matches free to replay, the next
	// chapter opens, the ranking shows the player first), else it is lost and its matches are to play again; either
	// way it is over, and the next login has no league result.
	[Theory]
	[InlineData(1, 0, true)]
	[InlineData(0, 1, false)]
	public void TheLastMatchDecidesTheLeague(byte point, byte losePoint, bool won)
	{
		NewPlayer();
		lock (GameFixture.Server.Sync)
		{
			GameServerStandIn.User user = GameFixture.Player;
			foreach (int id in new[] { 10101, 10102 })
				user.GetMatch(id).MatchStatus = (byte)(won ? eACHIEVEMENT.WIN : eACHIEVEMENT.LOSE);
			user.GetMatch(10103).MatchStatus = GameServerStandIn.MatchPlay.ToPlay;
			// Points above the thousands, then wins, draws and losses (MatchRankListItem).
			user.Leagues[1001] = won ? new[] { 6200, 1, 1, 0 } : new[] { 2, 3100, 3100, 0 };
		}
		PlayWithLostResult(10103, point, losePoint);

		MatchManager matches = Singleton<MatchManager>.Instance;
		Chapter chapter = SingletonBehaviour<DBManager>.Instance.GetGameChapter(1001);
		Assert.Equal(won, matches.IsCompleteLeague(chapter));
		Assert.Equal(!won, matches.IsFailCompleteLeague(chapter));
		Assert.Equal(won ? 0 : 3, matches.GetLeagueMyRank(chapter));
		Assert.Equal(won, matches.GetMatchInfo(10201)?.MatchStatus == GameServerStandIn.MatchPlay.ToPlay);

		// A lost league's chapter opens with its ranking.
		MenuMain menu = MenuMain.instance;
		Shown<MenuChapterListItem>(OpenContent(menu, 0)).First(c => c.m_ChapterInfo.chapter_id == 1001).SendMessage("ItemClick");
		GameFixture.Wait(3f);
		Assert.Equal(!won, menu.m_MatchRankingPopup.gameObject.activeSelf);
		if (!won)
			Assert.Equal("4", menu.m_MatchRankingPopup.transform.Find("LabelRank").GetComponent<UILabel>().text);

		// A later login has no league under way, so no chapter opens with this ranking again.
		GameFixture.Relogin();
		Assert.Equal(0, Singleton<MatchManager>.Instance.PlayerLeagueResult);
	}

	// J22: an account whose league is at the last match of the chapter before the one where challenge mode opens
	// wins it: that chapter and the first H chapter open, and the league list's challenge mode shows the H chapter
	// and its matches, the first to play.
	[Fact]
	public void TheLeagueOpensTheFirstHChapterWithChallengeMode()
	{
		NewPlayer();
		Chapter last = SingletonBehaviour<DBManager>.Instance.GetGameChapterList(eCONTENT.NORMAL).First(c => c.chapter_num == MatchManager.c_cOpenChallengeModeChapterIndex - 1);
		lock (GameFixture.Server.Sync)
		{
			for (int i = 0; i < 3; i++)
			{
				BasicMatch match = GameServerStandIn.Wire.New<BasicMatch>();
				match.MatchId = last.matchs[i];
				match.MatchStatus = (byte)(i < 2 ? eACHIEVEMENT.WIN : GameServerStandIn.MatchPlay.ToPlay);
				GameFixture.Player.Matches.Add(match);
			}
			GameFixture.Player.Leagues[last.chapter_id] = new[] { 6200, 1, 1, 0 };
		}
		PlayWithLostResult(last.matchs[2], 1, 0);
		Assert.True(Singleton<MatchManager>.Instance.IsOpenChallengeMode);

		GameList list = OpenContent(MenuMain.instance, 0);
		MatchButtonInfoNORMAL modes = list.GameListInfoObject.GetComponentInChildren<MatchButtonInfoNORMAL>();
		UICamera.Tap(modes.m_ChallengeModeRadioBtn.gameObject);
		GameFixture.Until(() => Shown<MenuChapterListItem>(list).Any(c => c.m_ChapterInfo is HChapter));
		MenuChapterListItem chapter = Assert.Single(Shown<MenuChapterListItem>(list));
		Assert.Equal(201, chapter.m_ChapterInfo.chapter_id);
		chapter.SendMessage("ItemClick");
		GameFixture.Until(() => Shown<MenuMatchListItem>(list).Length == 3);
		Assert.Equal(new[] { eNORMALMATCH.PROGRESS, eNORMALMATCH.DISABLE, eNORMALMATCH.DISABLE }, Shown<MenuMatchListItem>(list).Select(m => m.m_MatchTypeInfo));
		UICamera.Tap(modes.m_NormalModeRadioBtn.gameObject);
		Assert.False(Singleton<MatchManager>.Instance.IsChallengeMode);
	}
}
