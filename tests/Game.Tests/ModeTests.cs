using System;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class ModeTests
{
	// Another account on the server, with a nickname and the starter team.
	static GameServerStandIn.User Rival(string nickName)
	{
		lock (GameFixture.Server.Sync)
		{
			GameServerStandIn.User rival = GameFixture.Server.Accounts.Create("rival" + Guid.NewGuid().ToString("N"));
			rival.NickName = nickName;
			GameServerStandIn.Login.GiveStarter(GameFixture.Server.Accounts, rival, 2);
			return rival;
		}
	}

	// Team 5 (server team 4) filled with new cards, three for each line and a keeper, and a support card.
	static void GivePvpTeam(GameServerStandIn.User user)
	{
		lock (GameFixture.Server.Sync)
		{
			Team team = GameServerStandIn.Wire.New<Team>();
			team.iTeamId = PVPLeagueManager.c_nPVPTeamIndex - 1;
			for (int i = 0; i < 11; i++)
			{
				eChPosition pos = i >= 9 ? eChPosition.GK : (eChPosition)(i / 3 + 1);
				Character character = GameFixture.Server.Data.Characters.Values.Where(c => c.Ch_Position == pos).OrderBy(c => c.Ch_Cost).ElementAt(i % 3);
				BasicCard card = GameFixture.Server.Accounts.NewCard(character.Ch_ID);
				user.Cards.Add(card);
				if (i < 10)
					team.iCardHandle[i] = card.iHandle;
				else
					user.SupportCard = card.iHandle;
			}
			user.Teams[team.iTeamId] = team;
		}
	}

	// The only other account with a PVP team (the earlier tests' accounts keep none), so it is the player's rival.
	static void OnlyPvpRival(GameServerStandIn.User rival)
	{
		lock (GameFixture.Server.Sync)
			foreach (GameServerStandIn.User user in GameFixture.Server.Accounts.All)
				user.Teams.Remove(PVPLeagueManager.c_nPVPTeamIndex - 1);
		GivePvpTeam(rival);
	}

	// A new player in the main scene at home level 10, where the colosseum and the league open.
	static void NewPlayer()
	{
		GameFixture.NewAccount();
		GameFixture.EnterMain();
		lock (GameFixture.Server.Sync)
		{
			GameFixture.Player.HomeLv = PVPLeagueManager.c_nValidEnterLevel;
			GameFixture.Player.Cost = (ushort)GameFixture.Server.Data.Ranks[PVPLeagueManager.c_nValidEnterLevel].Pl_Max_Cost;
		}
		GivePvpTeam(GameFixture.Player);
		GameFixture.Relogin();
	}

	// The BATTLE page's content button (2 colosseum, 3 league), pressed as the player does.
	static void OpenContent(MenuMain menu, int button)
	{
		menu.SendMessage("LeftArrowClick");
		GameFixture.Wait(1f);
		UICamera.Tap(menu.gameContents.transform.Find("ContentButton_" + button).gameObject);
	}

	// The BATTLE page without a list open (a match played before opens its list on the return), where the raid
	// list shows as GameMenuALLSTAR asks for it.
	static void BattlePage()
	{
		MenuMain.instance.SendMessage("LeftArrowClick");
		for (int i = 0; i < 3 && MenuMain.instance.eGameContent != eCONTENT.NOTHING; i++, GameFixture.Wait(1f))
			MenuMain.instance.CurGameList.SendMessage("AppBackButtonClick");
	}

	// The start button of the team preview, then the battle scene that it loads.
	static void StartBattle()
	{
		GameFixture.Until(() => MenuMain.instance.teamformationView != null && MenuMain.instance.teamformationView.IsOpen);
		MenuMain.instance.teamformationView.SendMessage("StartBtnClick");
		// A tap on each screen of a story told before the match.
		for (GameFixture.Wait(0.5f); GameObject.Find("SE_TouchScreen") != null; GameFixture.Wait(0.5f))
			GameObject.Find("SE_TouchScreen").SendMessage("ScreenTouch");
		GameFixture.Until(() => SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.BATTLE);
	}

	// The result as BattleState_StageEnd keeps it for a resend; the next start of the main scene sends it.
	static void Complete(eFAILMATCH kind, object result)
	{
		Singleton<MatchManager>.Instance.SaveFailMatchComplete(kind, result);
		GameFixture.Relogin();
		GameFixture.Until(() => PlayerPrefs.GetString(MatchManager.c_SaveSendFailMatch) == "");
	}

	// J27: the colosseum ranks the other account that played the season; a round won against the CMatch team
	// scores, gives the round's GP and puts the player first.
	[Fact]
	public void ColosseumRanksTheOtherAccountsAndAWonRoundMovesThePlayerUp()
	{
		GameServerStandIn.User rival = Rival("Arena");
		lock (GameFixture.Server.Sync)
		{
			rival.ColoSeason = GameServerStandIn.Colosseum.Season(DateTime.UtcNow);
			rival.ColoHighScore = rival.ColoScore = 500;
			rival.ColoHighRound = 1;
		}
		NewPlayer();
		OpenContent(MenuMain.instance, 2);
		ColosseumManager colosseum = Singleton<ColosseumManager>.Instance;
		GameFixture.Until(() => colosseum.MaxList == 1);
		Assert.Equal("Arena", Util.GetStringTrimNull(colosseum.arRankList[0].strNickName));
		Assert.Equal(0, colosseum.Rank);
		Assert.Equal(40001, colosseum.Match);

		MenuMain.instance.CurGameList.SendMessage("StartBtnClick");
		StartBattle();
		long gp = GameFixture.Player.GP;
		Complete(eFAILMATCH.COLOSSEUM, new CS_ColosseumComplete { match_id = 40001, point = 2, lose_point = 1, score = 900, first_score = 300 });
		Assert.Equal(gp + 100, GameFixture.Player.GP);

		OpenContent(MenuMain.instance, 2);
		GameFixture.Until(() => colosseum.MaxList == 2);
		Assert.Equal(1, colosseum.Rank);
		Assert.Equal(40002, colosseum.Match);
		Assert.Equal(new[] { 900, 500 }, colosseum.arRankList.Take(2).Select(r => r.score));
	}

	// J27: the season before's reward of a rank past ColosseumManager.c_nRateRank is the popup's percentage row
	// that holds the rank's rate as GameListColosseumInfo shows it: rank 53 of 60 is 20%, the row "0%~ 50%".
	[Fact]
	public void ColosseumSeasonRewardOfARankPastTheRateRankIsItsPercentageRow()
	{
		NewPlayer();
		int season = GameServerStandIn.Colosseum.Season(DateTime.UtcNow);
		lock (GameFixture.Server.Sync)
		{
			for (int i = 1; i < 60; i++)
			{
				GameServerStandIn.User rival = GameFixture.Server.Accounts.Create("rival" + Guid.NewGuid().ToString("N"));
				rival.ColoSeason = season;
				rival.ColoPrevSeason = season - 1;
				rival.ColoPrevScore = i * 10;
			}
			GameFixture.Player.ColoSeason = season;
			GameFixture.Player.ColoPrevSeason = season - 1;
			GameFixture.Player.ColoPrevScore = 75;
		}
		OpenContent(MenuMain.instance, 2);
		GameFixture.Until(() => Singleton<ColosseumManager>.Instance.RewardType == 1);
		long gp = GameFixture.Player.GP;
		((GameListCOLOSSEUM)MenuMain.instance.CurGameList).GameListObject.SendMessage("PrevSeasonRewardBtnClick");
		GameFixture.Until(() => MsgBoxManager.Instance.MsgBoxReward.gameObject.activeSelf);
		Assert.Equal(gp + DBManager.Instance.GetCReward(4).creward_value, GameFixture.Player.GP);
	}

	// J27: the season's last round that can be played is the champion match (RMatch 41001 at its lineup's level): its
	// flag shows, it starts from the start button, and won, it gives the champion match's GP (the 5 that the season
	// reward popup quotes) and its hero card at that level.
	[Fact]
	public void ColosseumChampionRoundGivesItsHeroCard()
	{
		NewPlayer();
		lock (GameFixture.Server.Sync)
		{
			GameFixture.Player.ColoSeason = GameServerStandIn.Colosseum.Season(DateTime.UtcNow);
			GameFixture.Player.ColoRound = 4;
		}
		OpenContent(MenuMain.instance, 2);
		ColosseumManager colosseum = Singleton<ColosseumManager>.Instance;
		GameFixture.Until(() => colosseum.Match == 40004);
		Assert.Equal(41001, colosseum.ChampMatch);
		Assert.Equal(40, colosseum.ChampMatchLv);
		GameListColosseumInfo info = ((GameListCOLOSSEUM)MenuMain.instance.CurGameList).GameListObject.GetComponent<GameListColosseumInfo>();
		Assert.True(info.ParentBattleInfo.Find("GroupFlag/CHAMPION").gameObject.activeSelf);

		MenuMain.instance.CurGameList.SendMessage("StartBtnClick");
		StartBattle();
		Assert.Equal(41001, Singleton<BattleInfo>.Instance.BattleMatch.match_id);
		long gp = GameFixture.Player.GP;
		Complete(eFAILMATCH.COLOSSEUM, new CS_ColosseumComplete { match_id = 40004, point = 2, lose_point = 1, score = 900, first_score = 300 });
		Assert.Equal(gp + 5, GameFixture.Player.GP);
		Assert.Equal(31112, colosseum.CompleteMsg.get_card_id);
		Assert.Contains(Singleton<Inventory>.Instance.Cards.Values, c => c.ID == 31112 && c.Lv == 40);
	}

	// J29: the galaxy league puts the other account with a PVP team in the player's bracket; the match against
	// its team wins the league (no one else is left), adds to the PVP score and ranks the player first. Back on the
	// page, the league's reward popup shows the win, and its button takes the reward (the stage's item and the
	// winner's gold); the ranking popup shows the player's row.
	[Fact]
	public void GalaxyLeagueMatchesTheOtherAccountsTeamAndRanksTheWinner()
	{
		GameServerStandIn.User rival = Rival("Galaxy");
		OnlyPvpRival(rival);
		NewPlayer();
		OpenContent(MenuMain.instance, 3);
		PVPLeagueManager league = Singleton<PVPLeagueManager>.Instance;
		GameFixture.Until(() => league.SlotList[1].sid == rival.Handle);
		Assert.Equal(16, league.NowStage);
		Assert.Equal(-1, league.SlotList[2].sid);

		GameListLEAGUEInfo info = null;
		GameFixture.Until(() => (info = UnityEngine.Object.FindObjectOfType<GameListLEAGUEInfo>()) != null);
		info.SendMessage("BattleStartBtnClick");
		StartBattle();
		Assert.Equal(PlayerAssetManager.c_nMaxGlobe - 1, SingletonBehaviour<PlayerAssetManager>.Instance.Globe);
		Complete(eFAILMATCH.GALAXYMATCH, new CS_GalaxyMatchComplete { target_sid = rival.Handle, match_score = 900, first_score = 300, result = 1 });
		Assert.True(league.LeagueComplete);
		Assert.Equal(1, league.LeagueCompleteMsg.final_league);

		OpenContent(MenuMain.instance, 3);
		GameFixture.Until(() => league.NowStage == 1);
		CPVPRewardPopup reward = null;
		GameFixture.Until(() => (reward = UnityEngine.Object.FindObjectOfType<CPVPRewardPopup>()) != null && reward.gameObject.activeInHierarchy);
		Assert.Equal("우승", reward.LabelStage.text);
		// A claim that the server refuses (the reward already taken) shows its error and leaves the league to be
		// claimed: back on the page, the popup is queued again.
		lock (GameFixture.Server.Sync)
			GameFixture.Player.Galaxy.Rewarded = true;
		reward.SendMessage("RewardBtnClick");
		GameFixture.Until(() => reward == null);
		Assert.True(MsgBoxManager.Instance.MsgBoxNotice.gameObject.activeSelf);
		Assert.True(league.LeagueComplete);
		lock (GameFixture.Server.Sync)
			GameFixture.Player.Galaxy.Rewarded = false;
		MsgBoxManager.Instance.MsgBoxNotice.SendMessage("OnClickYesBtn");
		OpenContent(MenuMain.instance, 3);
		GameFixture.Until(() => (reward = UnityEngine.Object.FindObjectOfType<CPVPRewardPopup>()) != null && reward.gameObject.activeInHierarchy);
		long gold = SingletonBehaviour<PlayerAssetManager>.Instance.Gold;
		int stones = Singleton<SpiritStoneInventory>.Instance.SpiritStones.Values.Count(stone => stone.ID == 1001);
		reward.SendMessage("RewardBtnClick");
		GameFixture.Until(() => reward == null);
		Assert.Equal(gold + 500, SingletonBehaviour<PlayerAssetManager>.Instance.Gold);
		Assert.Equal(stones + 1, Singleton<SpiritStoneInventory>.Instance.SpiritStones.Values.Count(stone => stone.ID == 1001));
		Assert.False(league.LeagueComplete);

		info = UnityEngine.Object.FindObjectOfType<GameListLEAGUEInfo>();
		info.SendMessage("ShowPVPRankingBtnClick");
		CPVPRankingPopup ranking = null;
		GameFixture.Until(() => (ranking = UnityEngine.Object.FindObjectOfType<CPVPRankingPopup>()) != null && ranking.gameObject.activeInHierarchy);
		Assert.Equal(1, league.UserRank);
		Assert.Equal(100, league.PVPScore);
		Transform me = ranking.ParentUserRankItem.Find("PVPRankItem");
		Assert.Equal(GameFixture.Player.NickName, me.Find("LabelName").GetComponent<UILabel>().text);
		Assert.Equal("1", me.GetComponent<CPVPRankItem>().ParentHigh.Find("Rank0/LabelRank").GetComponent<UILabel>().text);
		Assert.Equal(GameFixture.Player.NickName, ranking.ParentRankItems.Find("Item0/PVPRankItem/LabelName").GetComponent<UILabel>().text);
		ranking.SendMessage("CloseBtnClick");
		GameFixture.Wait(0.1f);
		Assert.True(ranking == null);
	}

	// J29: a lost galaxy match puts the player out of the league with no score, and the rival's team, which won
	// while away, has its away win and gold waiting.
	[Fact]
	public void ALostGalaxyMatchEndsTheLeagueAndGivesTheRivalAnAwayWin()
	{
		GameServerStandIn.User rival = Rival("Keeper");
		OnlyPvpRival(rival);
		NewPlayer();
		OpenContent(MenuMain.instance, 3);
		PVPLeagueManager league = Singleton<PVPLeagueManager>.Instance;
		GameFixture.Until(() => league.SlotList[1].sid == rival.Handle);
		GameListLEAGUEInfo info = null;
		GameFixture.Until(() => (info = UnityEngine.Object.FindObjectOfType<GameListLEAGUEInfo>()) != null);
		info.SendMessage("BattleStartBtnClick");
		StartBattle();
		Complete(eFAILMATCH.GALAXYMATCH, new CS_GalaxyMatchComplete { target_sid = rival.Handle, match_score = 400, first_score = 100, result = 2 });
		Assert.Equal(16, league.LeagueCompleteMsg.final_league);
		Assert.Equal(0, league.LeagueCompleteMsg.earn_score);
		Assert.Equal((1, GameServerStandIn.Galaxy.AwayWinGold), (rival.AwayWins, rival.AwayGold));
	}

	// J28: a raid that another account created after a won match is listed; the player enters it, is given a free
	// position and joins it with a card, which the room then holds.
	[Fact]
	public void AllStarRaidOfAnotherAccountIsJoined()
	{
		GameServerStandIn.User rival = Rival("Raider");
		GameServerStandIn.AllStarRoom room;
		lock (GameFixture.Server.Sync)
		{
			rival.Flags["_AS_OPEN"] = GameFixture.Server.Data.RMatchs.Keys.Max().ToString();
			rival.Flags["_RaidLevel"] = "20";
			room = GameServerStandIn.AllStar.Create(rival, rival.Cards[0], 0);
		}
		NewPlayer();
		BattlePage();
		SingletonBehaviour<NetworkManager>.Instance.ReqAllStarList();
		GameFixture.Until(() => MenuMain.instance.eGameContent == eCONTENT.ALLSTAR);
		MenuAllStarRoomListItem item = null;
		GameFixture.Until(() => (item = UnityEngine.Object.FindObjectsOfType(typeof(MenuAllStarRoomListItem)).Cast<MenuAllStarRoomListItem>().FirstOrDefault(i => i.RoomInfo.room_sid == room.Sid)) != null);
		Assert.Equal(MenuAllStarRoomListItem.RoomState.NONE_JOIN, item.CurState);

		item.SendMessage("ItemClick");
		AllStarFormation formation = null;
		GameFixture.Until(() => (formation = UnityEngine.Object.FindObjectOfType<AllStarFormation>()) != null && formation.EnterRoomInfo != null);
		Assert.Equal(1, formation.EnterRoomInfo.my_reservation_index);
		Assert.Equal(20, formation.EnterRoomInfo.raid_level);
		CardListUIContent row = formation.m_CardListUI.m_CardContentList.First(c => c.CardInfo != null);
		UICamera.Tap(row.gameObject);
		formation.m_CardManagePopupUI.SendMessage("OnClickMainBtn");
		MsgBoxManager.Instance.MsgBoxYN_AllStar.SendMessage("OnClickYesBtn");
		GameFixture.Until(() => room.Slots.Count == 2);
		Assert.Equal(row.CardInfo.Handle, room.Slots[1].Card.iHandle);
	}

	// J28: a won league match finds a powerful enemy (the server's flags); the player places an ace against it
	// and opens its raid room, which other accounts then see.
	[Fact]
	public void AWonMatchFindsAPowerfulEnemyWhoseRoomThePlayerOpens()
	{
		GameServerStandIn.User rival = Rival("Partner");
		NewPlayer();
		Singleton<FriendListManager>.Instance.ReqFriendList(true, null);
		GameFixture.Until(() => Singleton<FriendListManager>.Instance.FriendList.Count > 0);
		DBManager db = SingletonBehaviour<DBManager>.Instance;
		MainBattleTeamFormationViewExt.SetViewSafe(MenuMain.instance.teamformationView, eCONTENT.NORMAL, eCHAPTER.NORMAL,
			db.GetGameChapter(1001, eCONTENT.NORMAL), db.GetGameMatch(10101), Singleton<FriendListManager>.Instance.FriendList[0]);
		StartBattle();
		Complete(eFAILMATCH.MATCH, new CS_MatchComplete { match_id = 10101, point = 2, lose_point = 0, score = 900, first_score = 300 });
		FlagManager flags = Singleton<FlagManager>.Instance;
		Assert.True(flags.IsAppearPowerfulEnemy);
		Assert.Equal(db.GetGameMatch(flags.PowerfulEnemyMatchID) is RMatch, true);
		Assert.Equal(PVPLeagueManager.c_nValidEnterLevel, flags.RaidLevel);

		MenuMain.instance.SendMessage("StartAllStarMatchCreate");
		GameFixture.Until(() => MenuMain.instance.AllStarRoomPanel != null && MenuMain.instance.AllStarRoomPanel.gameObject.activeSelf);
		AllStarFormation formation = MenuMain.instance.AllStarRoomPanel.m_Formation;
		GameFixture.Wait(1f);
		InvenCard ace = Singleton<TeamFormationManager>.Instance.GetFormation(1).Ace;
		UICamera.Tap(formation.m_CardListUI.m_CardContentList.First(c => c.CardInfo != null && c.CardInfo.Handle == ace.Handle).gameObject);
		formation.m_CardManagePopupUI.SendMessage("OnClickMainBtn");
		GameFixture.Until(() => MenuMain.instance.teamformationView != null && MenuMain.instance.teamformationView.IsOpen);
		MenuMain.instance.teamformationView.SendMessage("StartBtnClick");
		GameFixture.Until(() => Singleton<MatchManager>.Instance.MyAllStarRoomInfo.IsExist);
		Assert.False(flags.IsAppearPowerfulEnemy);
		lock (GameFixture.Server.Sync)
			Assert.Equal(ace.Handle, GameServerStandIn.AllStar.MyRoom(GameFixture.Player).Slots.Single().Value.Card.iHandle);
	}

	// J28: the creator of a raid plays it from the raid list's match button with the cards that joined; its
	// result (the battle's CS_MatchComplete of the raid) wins the room and clears the player's open room.
	[Fact]
	public void TheCreatorPlaysItsRaidWithTheCardsJoined()
	{
		GameServerStandIn.User ally = Rival("Ally");
		NewPlayer();
		GameServerStandIn.AllStarRoom room;
		lock (GameFixture.Server.Sync)
		{
			GameServerStandIn.User player = GameFixture.Player;
			player.Flags["_AS_OPEN"] = GameFixture.Server.Data.RMatchs.Keys.Max().ToString();
			room = GameServerStandIn.AllStar.Create(player, player.Cards[0], 0);
			player.Flags.Clear();
			room.Slots[3] = (ally, ally.Cards[0]);
		}
		// The BATTLE page's buttons ask for the raid and the colosseum (MatchButtonInfo's Reset); the return from
		// a raid (an RMatch) opens the colosseum's info.
		BattlePage();
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(new CS_ColosseumInfo());
		Singleton<MatchManager>.Instance.Send_CS_MyAllStar(null);
		GameFixture.Until(() => Singleton<MatchManager>.Instance.MyAllStarRoomInfo.IsExist);
		SingletonBehaviour<NetworkManager>.Instance.ReqAllStarList();
		GameFixture.Until(() => MenuMain.instance.eGameContent == eCONTENT.ALLSTAR);
		((GameListALLSTAR)MenuMain.instance.CurGameList).OnClickMatchBtn();
		StartBattle();
		Assert.Equal(room.MatchId, Singleton<BattleInfo>.Instance.BattleMatch.match_id);

		Complete(eFAILMATCH.MATCH, new CS_MatchComplete { match_id = room.MatchId, point = 3, lose_point = 1, score = 900, first_score = 300 });
		Assert.Equal(2, room.Status);
		Assert.False(Singleton<MatchManager>.Instance.MyAllStarRoomInfo.IsExist);
	}
}
