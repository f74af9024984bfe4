using System;
using System.Collections;
using UnityEngine;
using Xunit;

[Collection("game")]
public class BattleTests
{
	// The account's team and the match's rival set up as the team preview does before it starts a match
	// (MainBattleTeamFormationView.SetUserPlayerCards/SetRivalPlayerCards/OnGameStart), then the Battle scene.
	static void StartBattle(int matchId)
	{
		GameFixture.EnterMain();
		TeamFormation team = Singleton<TeamFormationManager>.Instance.CurTeamFormation;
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
		// A recommended player's forward joins the forwards, as the friend pick gives one.
		FriendInfo friend = new FriendInfo(new InvenCard(Singleton<HandleGenerator>.Instance.Gen(), 10501, 1), FriendInfo.FriendState.ADVENTURER);
		userCards.Insert(3, new Card { data = friend.CardInfo, eHelpCard = eHELPCARD.FRIEND, eSkillEffPos = eSKILL_EFF_POS.FW });
		friend.CardInfo.CalcGameStats();
		Match match = SingletonBehaviour<DBManager>.Instance.GetGameMatch(matchId);
		int[] rows = { match.match_player_f1, match.match_player_f2, match.match_player_f3, match.match_player_f4,
			match.match_player_m1, match.match_player_m2, match.match_player_m3, match.match_player_m4,
			match.match_player_d1, match.match_player_d2, match.match_player_d3, match.match_player_d4, match.match_player_g };
		int[] levels = { match.match_player_f1_lv, match.match_player_f2_lv, match.match_player_f3_lv, match.match_player_f4_lv,
			match.match_player_m1_lv, match.match_player_m2_lv, match.match_player_m3_lv, match.match_player_m4_lv,
			match.match_player_d1_lv, match.match_player_d2_lv, match.match_player_d3_lv, match.match_player_d4_lv, match.match_player_g_lv };
		ArrayList rivalCards = new ArrayList();
		for (int i = 0; i < rows.Length; i++)
		{
			if (rows[i] == 0)
				continue;
			byte lv = (byte)Math.Max(1, match.match_skill_lv);
			Card card = new Card { data = new InvenCard(Singleton<HandleGenerator>.Instance.Gen(), rows[i], (ushort)levels[i], 0, 0, 0, 0, 0, 0, 0, new byte[] { lv, lv, lv, lv }) };
			card.isAce = rows[i] == match.match_player_ace;
			card.IsGK = rows[i] == match.match_player_g;
			card.eSkillEffPos = i >= 8 ? eSKILL_EFF_POS.DF : (eSKILL_EFF_POS)(i / 4);
			rivalCards.Add(card);
		}
		BattleInfo info = Singleton<BattleInfo>.Instance;
		info.SetPlayerCards(userCards, FormationType.f334);
		info.SetMatchData(eCONTENT.NORMAL, eCHAPTER.NORMAL, null, match);
		info.Friend = friend;
		info.SetRivalCards(rivalCards, match.match_player_f4 != 0 ? FormationType.f334 : match.match_player_m4 != 0 ? FormationType.f343 : FormationType.f433);
		info.SelectedTeamIdx = team.TeamIdx;
		info.m_eHelpCard = eHELPCARD.FRIEND;
		info.m_eFriendState = FriendInfo.FriendState.NONE;
		Singleton<MatchManager>.Instance.PlayMatchId = matchId;
		Singleton<MatchManager>.Instance.m_PlayBattle = true;
		SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.BATTLE);
		GameFixture.Until(() => BattleSceneManager.Instance != null);
	}

	[Fact]
	public void AutoPlaysAMatchToItsEnd()
	{
		Console.SetError(new System.IO.StreamWriter("/tmp/battle-log.txt") { AutoFlush = true });
		StartBattle(10101);
		eSTATE_BATTLESCENE last = eSTATE_BATTLESCENE.STATE_MAX;
		GameFixture.Until(() =>
		{
			if (BattleSceneManager.Instance.m_CurrentBattleState != last)
				Console.Error.WriteLine("STATE " + (last = BattleSceneManager.Instance.m_CurrentBattleState) + " t=" + Time.time);
			return last == eSTATE_BATTLESCENE.STATE_STAGEEND;
		}, 200);
	}
}
