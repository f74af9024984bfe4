using System;
using System.Collections;
using UnityEngine;
using Xunit;

[Collection("game")]
public class BattleTests
{
	// The main scene, left from a match as its result's home button does.
	static void ToMain()
	{
		if (Application.loadedLevelName == "Battle")
		{
			SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.MAIN);
			GameFixture.Until(() => Application.loadedLevelName == "main");
		}
		// An account left before the tutorial's end makes way for a new one, which EnterMain makes a returning player.
		if (Application.loadedLevelName == "main" && GameFixture.Player.Tutorial != TutorialManager.c_nCompleteStep)
			GameFixture.NewAccount();
		GameFixture.EnterMain();
	}

	// The account's cards at the given level, as the server sends a changed card (SC_CARD).
	static void SetCardLevels(ushort level)
	{
		ToMain();
		lock (GameFixture.Server.Sync)
			for (int i = 0; i < GameFixture.Player.Cards.Count; i++)
			{
				BasicCard card = GameFixture.Player.Cards[i];
				card.iLv = level;
				GameFixture.Player.Cards[i] = card;
				SC_Card changed = GameServerStandIn.Wire.New<SC_Card>();
				changed.type = 1;
				changed.card = card;
				GameFixture.Player.Session.Send(MSG_COMMAND.SC_CARD, changed);
			}
		GameFixture.Until(() => Singleton<TeamFormationManager>.Instance.CurTeamFormation.Ace.Lv == level);
	}

	// The account's team with a recommended player's forward and the match's rival, set up as the team preview
	// does before it starts a match (MainBattleTeamFormationView.SetUserPlayerCards/SetRivalPlayerCards/
	// StartBattlePlay/OnGameStart), then the Battle scene up to the kick-off.
	static void StartBattle(int matchId, eCHAPTER chapter)
	{
		TeamFormation team = Singleton<TeamFormationManager>.Instance.CurTeamFormation;
		FriendInfo friend = new FriendInfo(new InvenCard(Singleton<HandleGenerator>.Instance.Gen(), 10501, 1), FriendInfo.FriendState.ADVENTURER);
		ArrayList userCards = new ArrayList();
		int[] counts = { 3, 3, 3, 1 };
		for (int pos = 0; pos < 4; pos++)
			for (int i = 0; i < counts[pos]; i++)
			{
				Card card = new Card { data = team.GetCardExceptionExtra((eChPosition)(pos + 1), i, team.Ace.Lv, team.Ace.CharInfo.Ch_Elements[0]) };
				card.isAce = card.data == team.Ace;
				card.IsGK = pos == 3;
				card.eSkillEffPos = pos == 3 ? eSKILL_EFF_POS.DF : (eSKILL_EFF_POS)pos;
				card.data.CalcGameStats();
				userCards.Add(card);
			}
		friend.CardInfo.CalcGameStats();
		userCards.Insert(3, new Card { data = friend.CardInfo, eHelpCard = eHELPCARD.FRIEND, eSkillEffPos = eSKILL_EFF_POS.FW });

		Match match = SingletonBehaviour<DBManager>.Instance.GetGameMatch(matchId);
		int[] rows = { match.match_player_f1, match.match_player_f2, match.match_player_f3, match.match_player_f4,
			match.match_player_m1, match.match_player_m2, match.match_player_m3, match.match_player_m4,
			match.match_player_d1, match.match_player_d2, match.match_player_d3, match.match_player_d4, match.match_player_g };
		int[] levels = { match.match_player_f1_lv, match.match_player_f2_lv, match.match_player_f3_lv, match.match_player_f4_lv,
			match.match_player_m1_lv, match.match_player_m2_lv, match.match_player_m3_lv, match.match_player_m4_lv,
			match.match_player_d1_lv, match.match_player_d2_lv, match.match_player_d3_lv, match.match_player_d4_lv, match.match_player_g_lv };
		byte skillLv = (byte)Math.Max(1, match.match_skill_lv);
		ArrayList rivalCards = new ArrayList();
		for (int i = 0; i < rows.Length; i++)
		{
			if (rows[i] == 0)
				continue;
			Card card = new Card { data = new InvenCard(Singleton<HandleGenerator>.Instance.Gen(), rows[i], (ushort)levels[i], 0, 0, 0, 0, 0, 0, 0, new byte[] { skillLv, skillLv, skillLv, skillLv }) };
			card.isAce = rows[i] == match.match_player_ace;
			card.IsGK = rows[i] == match.match_player_g;
			card.eSkillEffPos = i >= 8 ? eSKILL_EFF_POS.DF : (eSKILL_EFF_POS)(i / 4);
			rivalCards.Add(card);
		}

		BattleInfo info = Singleton<BattleInfo>.Instance;
		info.SetPlayerCards(userCards, FormationType.f334);
		info.SetMatchData(eCONTENT.NORMAL, chapter, null, match);
		info.Friend = friend;
		info.SetRivalCards(rivalCards, match.match_player_f4 != 0 ? FormationType.f334 : match.match_player_m4 != 0 ? FormationType.f343 : FormationType.f433);
		info.SelectedTeamIdx = team.TeamIdx;
		info.m_eHelpCard = eHELPCARD.FRIEND;
		info.m_eFriendState = friend.State;
		Singleton<MatchManager>.Instance.PlayMatchId = matchId;
		Singleton<MatchManager>.Instance.m_PlayBattle = true;
		SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.BATTLE);
		// The loading screen may wait for a character's art, a bundle that this checkout doesn't have: it shows blank.
		GameFixture.Until(() =>
		{
			Loading loading = UnityEngine.Object.FindObjectOfType<Loading>();
			if (loading != null)
				loading.m_CharacterTypeCharImg.enabled = true;
			return BattleSceneManager.Instance != null;
		});
		PlayUntil(() => BattleSceneManager.Instance.m_CurrentBattleState == eSTATE_BATTLESCENE.STATE_INTRO);
	}

	// Runs frames without pacing (a match needs no network until its end) until the condition holds.
	static void PlayUntil(Func<bool> condition)
	{
		for (int frame = 0; !condition(); frame++)
		{
			Assert.True(frame < 30 * 600, "the match stayed in " + BattleSceneManager.Instance.m_CurrentBattleState);
			PlayerLoop.Frame();
		}
	}

	// Until the match reaches the state; the player confirms the skill's use popup, and taps a command whenever the
	// menu has come in (the skill, the shot, the attack or steal, the pass or block, or waiting: the first one
	// enabled), or leaves it to the auto AI. Gives the number of commands taken.
	internal static int Play(bool byCommands, eSTATE_BATTLESCENE state = eSTATE_BATTLESCENE.STATE_STAGEEND)
	{
		// The match's draws start from a known point, whatever ran before.
		UnityEngine.Random.seed = 1;
		int taken = 0;
		PlayUntil(() =>
		{
			CommandPanelManager commands = CommandPanelManager.Instance;
			Transform use = PopupPanelManager.Instance.TransformSkillInfoUse;
			if (byCommands && use.gameObject.activeInHierarchy && use.GetComponent<SkillInfoPopupBehaviour>() != null)
				use.SendMessage("OnClickUseBtn");
			else if (byCommands && commands.IsEnableCommand())
				foreach (string name in new[] { "CommandSkill", "CommandShoot", "CommandAttack", "CommandPass", "CommandWait" })
				{
					Transform command = commands.ParentCommand.Find(name);
					if (command.gameObject.activeSelf && !command.GetComponent<TweenPosition>().enabled && command.Find("BattleCommandBtn/Enable").gameObject.activeSelf)
					{
						UICamera.Tap(command.Find("BattleCommandBtn").gameObject);
						taken++;
						break;
					}
				}
			return BattleSceneManager.Instance.m_CurrentBattleState == state;
		});
		return taken;
	}

	// J25: a cleared match replayed by the auto AI (the player's auto toggle), from the kick-off to the end: the
	// stronger team scores and wins, and the result goes to the server.
	[Fact]
	public void AutoPlaysAClearedMatchToAWin()
	{
		SetCardLevels(40);
		StartBattle(10101, eCHAPTER.FREE);
		BattleAutoAIManager.Instance.SendMessage("AutoAIBtnClick");
		Assert.True(BattleAutoAIManager.Instance.m_ReserveAuto);

		Assert.Equal(0, Play(false));
		BattlePlayManager play = BattlePlayManager.Instance;
		Assert.Equal(eSTAGERESULT.WIN, play.StageResult);
		Assert.True(play.GetGameContent(ePLAYER.PLAYER_USER).Score > play.GetGameContent(ePLAYER.PLAYER_RIVAL).Score);
	}

	// J25: from the battle menu, resuming goes on with the match and giving up leaves it for the main scene.
	[Fact]
	public void TheMenuResumesOrGivesUpTheMatch()
	{
		ToMain();
		StartBattle(10101, eCHAPTER.NORMAL);
		PopupPanelManager popups = PopupPanelManager.Instance;
		popups.SendMessage("MenuBtnClick");
		Assert.True(popups.IsShowMenuPopup());
		popups.TransformMenu.SendMessage("PlayBtnClick");
		Play(true, eSTATE_BATTLESCENE.STATE_FIGHT);

		popups.SendMessage("MenuBtnClick");
		popups.TransformMenu.SendMessage("StopBtnClick");
		GameFixture.Until(() => Application.loadedLevelName == "main");
		Assert.Empty(Singleton<BattleInfo>.Instance.UserPlayer.m_CardList);
	}

	// J25: a new match played by the player's commands against a stronger team is lost; auto play is refused
	// in a match not yet cleared.
	[Fact]
	public void CommandsPlayAMatchToALoss()
	{
		SetCardLevels(1);
		StartBattle(10205, eCHAPTER.NORMAL);
		BattleAutoAIManager.Instance.SendMessage("AutoAIBtnClick");
		Assert.False(BattleAutoAIManager.Instance.m_ReserveAuto);

		Assert.True(Play(true) > 0);
		Assert.Equal(eSTAGERESULT.LOSE, BattlePlayManager.Instance.StageResult);
	}
}
