// Stand-in for the game server; not the real server.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServerStandIn
{
	/// <summary>The league, special match and mission tables.</summary>
	public partial class MasterData
	{
		Dictionary<int, Chapter> m_Chapters, m_HChapters;
		Dictionary<int, SChapter> m_SChapters;
		Dictionary<int, Match> m_Matchs;
		Dictionary<int, HMatch> m_HMatchs;
		Dictionary<int, SMatch> m_SMatchs;
		Dictionary<int, Mission> m_Missions;
		public Dictionary<int, Chapter> Chapters => m_Chapters ??= Load<Chapter, Chapters, int>("Chapters");
		public Dictionary<int, Chapter> HChapters => m_HChapters ??= Load<HChapter, HChapters, int>("HChapters").ToDictionary(p => p.Key, p => (Chapter)p.Value);
		public Dictionary<int, SChapter> SChapters => m_SChapters ??= Load<SChapter, SChapters, int>("SChapters");
		public Dictionary<int, Match> Matchs => m_Matchs ??= Load<Match, Matchs, int>("Matchs");
		public Dictionary<int, HMatch> HMatchs => m_HMatchs ??= Load<HMatch, HMatchs, int>("HMatchs");
		public Dictionary<int, SMatch> SMatchs => m_SMatchs ??= Load<SMatch, SMatchs, int>("SMatchs");
		public Dictionary<int, Mission> Missions => m_Missions ??= Load<Mission, Missions, int>("Missions");

		/// <summary>A match of any of the three tables, as DBManager.GetGameMatch looks it up.</summary>
		public Match GetMatch(int id)
		{
			Match match;
			if (Matchs.TryGetValue(id, out match)) return match;
			HMatch hMatch;
			if (HMatchs.TryGetValue(id, out hMatch)) return hMatch;
			SMatch sMatch;
			return SMatchs.TryGetValue(id, out sMatch) ? sMatch : null;
		}

		/// <summary>The league chapter (normal or challenge) that lists the match, or null.</summary>
		public Chapter LeagueOf(int matchId)
		{
			return Chapters.Values.Concat(HChapters.Values).FirstOrDefault(c => c.matchs.Contains(matchId));
		}

		/// <summary>The league chapter after this one in its table (by chapter_num), or null.</summary>
		public Chapter NextLeague(Chapter chapter)
		{
			var table = HChapters.ContainsKey(chapter.Key) ? HChapters : Chapters;
			return table.Values.Where(c => c.chapter_num > chapter.chapter_num && c.chapter_id != TutorialManager.st_nEventChapterId).OrderBy(c => c.chapter_num).FirstOrDefault();
		}
	}

	/// <summary>The match that the account started and not yet completed, with the rewards fixed at its start.</summary>
	public class StartedMatch
	{
		public int MatchId;
		public byte[] RewardType = new byte[5];
		public int[] RewardCardId = new int[5];
		public int RewardCardLv;
	}

	public partial class User
	{
		public StartedMatch Started;
		/// <summary>The answer to the last result granted.</summary>
		public SC_MatchComplete Completed;
		/// <summary>League results by chapter id (points and record, see MatchPlay.Record): the player's, then the three other teams' (the chapter's matches in order).</summary>
		public Dictionary<int, int[]> Leagues = new Dictionary<int, int[]>();
		/// <summary>The normal league chapter last played; its points come with the login (Account.iLeague_Result_*).</summary>
		public int LeagueChapter;
		public uint MaxScore;
		/// <summary>League and special matches won.</summary>
		public int Wins;
		/// <summary>Special match plays of the day (local date), by match id.</summary>
		public Dictionary<int, int> SpecialPlays = new Dictionary<int, int>();
		public DateTime SpecialPlayDay;

		public BasicMatch GetMatch(int id)
		{
			return Matches.FirstOrDefault(m => m.MatchId == id);
		}
	}

	/// <summary>
	/// League and special matches: CS_MatchStart, CS_MatchComplete, CS_RefreshSpecialMatch.
	/// A league chapter is one league of the player and the teams of its matches, played once each: BasicMatch
	/// status 3 locked, 0 to play, 4/5/6 won/drawn/lost in this league, 1 the league won (free replay; the next
	/// chapter opens), 2 the league lost (all matches to play again).
	/// </summary>
	public static class MatchPlay
	{
		public const byte Locked = 3, ToPlay = 0, LeagueWon = 1, LeagueLost = 2;
		/// <summary>Entries of one special match a day.</summary>
		public const int SpecialEntries = MatchManager.c_nEndPlayCount;

		public static void Register(Server server)
		{
			server.On<CS_MatchStart>(MSG_COMMAND.CS_MATCH_START, OnMatchStart);
			server.On<CS_MatchComplete>(MSG_COMMAND.CS_MATCH_COMPLETE, OnMatchComplete);
			server.On<CS_RefreshSpecialMatch>(MSG_COMMAND.CS_REFRESH_SPECIAL_MATCH, OnRefreshSpecialMatch);
		}

		/// <summary>A new account's matches: the tutorial's event match and the first league chapter, open at their first match.</summary>
		public static void OpenFirstLeague(MasterData data, User user)
		{
			var leagues = data.Chapters.Values.Where(c => c.chapter_id != TutorialManager.st_nEventChapterId).OrderBy(c => c.chapter_num).Take(1);
			foreach (Chapter chapter in data.Chapters.Values.Where(c => c.chapter_id == TutorialManager.st_nEventChapterId).Concat(leagues))
				OpenLeague(data, user, chapter);
		}

		static List<BasicMatch> OpenLeague(MasterData data, User user, Chapter chapter)
		{
			var changed = new List<BasicMatch>();
			bool first = true;
			foreach (int id in chapter.matchs.Where(id => data.GetMatch(id) != null)) {
				BasicMatch match = user.GetMatch(id);
				if (match == null) {
					match = Wire.New<BasicMatch>();
					match.MatchId = id;
					match.sMission.MissionId = data.Missions.ContainsKey(id) ? id : 0;
					user.Matches.Add(match);
				}
				match.MatchStatus = first ? ToPlay : Locked;
				first = false;
				changed.Add(match);
			}
			return changed;
		}

		/// <summary>
		/// Refuses with the reasons that the client shows: NOHAVEENTER for a match that the account can't play now
		/// (unknown, locked, already played in the running league), NOHAVEENTER_FOR_SMATCH for a special match that
		/// is closed or has no entries left today, NOSTAMINA. Else takes the stamina (SC_UPDATE_STSP) and answers
		/// SC_MATCH_START with the rewards of the goals, fixed now: the match's card for the first goal, then a card
		/// from the match's goal box (Boxs → Drops) for each further goal.
		/// </summary>
		static void OnMatchStart(Session s, CS_MatchStart msg)
		{
			User user = s.User;
			MasterData data = s.Server.Data;
			Match match = data.GetMatch(msg.match_id);
			byte reason = 0;
			if (match is SMatch) {
				BasicSpecialMatch special = SpecialMatch(data, user, (SMatch)match, DateTime.Now);
				if (!special.isOpen || special.match.MatchStatus == Locked)
					reason = (byte)enumMatchStartFailReason.NOHAVEENTER_FOR_SMATCH;
			}
			else {
				BasicMatch state = match == null ? null : user.GetMatch(match.match_id);
				if (state == null || state.MatchStatus == Locked || state.MatchStatus > Locked)
					reason = (byte)enumMatchStartFailReason.NOHAVEENTER;
			}
			if (reason == 0 && match.match_req_st > user.Stamina.Current)
				reason = (byte)enumMatchStartFailReason.NOSTAMINA;
			if (reason != 0) {
				SC_MatchStartFail fail = Wire.New<SC_MatchStartFail>();
				fail.match_id = msg.match_id;
				fail.reason = reason;
				s.Send(MSG_COMMAND.SC_MATCHSTART_FAIL, fail);
				return;
			}

			user.Stamina.Value -= match.match_req_st;
			if (match is SMatch)
				user.SpecialPlays[match.match_id] = user.SpecialPlays.GetValueOrDefault(match.match_id) + 1;
			Rewards.SendSTSP(s);

			var started = new StartedMatch { MatchId = match.match_id, RewardCardLv = Math.Max(1, match.match_goal_reward_lv) };
			Box box;
			data.Boxs.TryGetValue(match.match_goal_reward, out box);
			for (int i = 0; i < 5; i++) {
				int card = i == 0 ? match.match_reward : 0;
				Drop drop;
				if (i > 0 && box != null && data.Drops.TryGetValue(box.GenDropID(UnityEngine.Random.value), out drop))
					card = drop.GenCardID();
				started.RewardCardId[i] = card;
				started.RewardType[i] = (byte)(card == 0 ? 4 : 0);
			}
			user.Started = started;

			SC_MatchStart reply = Wire.New<SC_MatchStart>();
			reply.match_id = match.match_id;
			reply.reward_type = (byte[])started.RewardType.Clone();
			reply.reward_card_id = (int[])started.RewardCardId.Clone();
			reply.reward_card_lv = started.RewardCardLv;
			for (int i = 0; i < 5; i++)
				reply.isnewcard[i] = (byte)(started.RewardCardId[i] != 0 && !user.Cards.Any(c => c.iId == started.RewardCardId[i]) ? 1 : 0);
			s.Send(MSG_COMMAND.SC_MATCH_START, reply);
		}

		/// <summary>
		/// The result of the started match (a resent result already granted gets its answer again and nothing more;
		/// another or none gets the empty reply, match_id 0). Grants the match's exp and gold (doubled by the match's
		/// events, multiplied by the account's buffs) to the account (SC_UPDATE_USER_EXP, SC_USER_LEVEL_UP by the Ranks
		/// table, SC_UPDATE_MONEY), the exp to each card of the team played (SC_UPDATE_CARD_EXP, levels by
		/// NumValCalculator), the reward cards of the goals scored (SC_CARD), the match's missions and the league
		/// (SC_UPDATE_MATCH for each match changed), then SC_MATCH_COMPLETE.
		/// </summary>
		static void OnMatchComplete(Session s, CS_MatchComplete msg)
		{
			User user = s.User;
			MasterData data = s.Server.Data;
			StartedMatch started = user.Started;
			SC_MatchComplete reply = Wire.New<SC_MatchComplete>();
			if (AllStar.Complete(s, msg))
				return;
			if (started == null || started.MatchId != msg.match_id) {
				s.Send(MSG_COMMAND.SC_MATCH_COMPLETE, user.Completed != null && user.Completed.match_id == msg.match_id ? user.Completed : reply);
				return;
			}
			user.Started = null;
			Match match = data.GetMatch(msg.match_id);
			BasicMatch state = match is SMatch ? SpecialMatch(data, user, (SMatch)match, DateTime.Now).match : user.GetMatch(match.match_id);
			int exp = match.match_exp * (state.isExpDoubleEvent ? 2 : 1) * user.BuffMultiple(data, 1);
			int gold = match.match_gold * (state.isGoldDoubleEvent ? 2 : 1) * user.BuffMultiple(data, 2);

			GrantUserExp(s, user, data, exp);
			user.Gold += gold;
			Rewards.SendMoney(s);

			Team team;
			if (user.Teams.TryGetValue(msg.team_id, out team))
				foreach (long handle in team.iCardHandle.Where(h => h != 0))
					GrantCardExp(s, user, data, handle, exp);

			for (int i = 0; i < 5; i++) {
				reply.reward_type[i] = 4;
				if (i >= msg.point || started.RewardCardId[i] == 0)
					continue;
				reply.isnewcard[i] = (byte)(user.Cards.Any(c => c.iId == started.RewardCardId[i]) ? 0 : 1);
				BasicCard card = s.Server.Accounts.NewCard(started.RewardCardId[i]);
				card.iLv = (ushort)started.RewardCardLv;
				card.iMaxExp = NumValCalculator.CalcReqExp(card.iLv, data.Characters[card.iId]);
				user.Cards.Add(card);
				Social.CardGot(data, user, card.iId);
				SC_Card cardMsg = Wire.New<SC_Card>();
				cardMsg.card = card;
				s.Send(MSG_COMMAND.SC_CARD, cardMsg);
				reply.reward_type[i] = started.RewardType[i];
				reply.get_card_id[i] = started.RewardCardId[i];
			}

			var changed = new List<BasicMatch> { state };
			UpdateMissions(data, state, msg);
			MissionPlay.MatchCompleted(s, msg);
			Chapter league = data.LeagueOf(match.match_id);
			int[] points = null;
			if (league != null && state.MatchStatus != LeagueWon)
				changed.AddRange(PlayLeague(data, user, league, state, msg, out points));
			if (msg.point > msg.lose_point) {
				user.Wins++;
				if (match is SMatch)
					Social.AddHistory(user, eHISTORY.SMATCH, match.match_id);
			}
			if (league != null && msg.point > msg.lose_point)
				AllStar.AfterWin(s, match);
			if (league != null && !data.HChapters.ContainsKey(league.Key))
				user.LeagueChapter = league.Key;
			foreach (BasicMatch m in changed.Distinct()) {
				if (m == state && match is SMatch)
					continue;
				SC_UpdateMatch update = Wire.New<SC_UpdateMatch>();
				update.updateMatch = m;
				s.Send(MSG_COMMAND.SC_UPDATE_MATCH, update);
			}

			user.MaxScore = Math.Max(user.MaxScore, msg.score);
			reply.match_id = msg.match_id;
			reply.point = msg.point;
			reply.lose_point = msg.lose_point;
			reply.score = msg.score;
			reply.get_exp = (ushort)exp;
			reply.get_gold = (ushort)gold;
			reply.get_card_lv = started.RewardCardLv;
			if (points != null) {
				reply.league_result_my = points[0];
				reply.league_result_t1 = points[1];
				reply.league_result_t2 = points[2];
				reply.league_result_t3 = points[3];
			}
			reply.card_exp = exp;
			reply.maxscore = user.MaxScore;
			s.Send(MSG_COMMAND.SC_MATCH_COMPLETE, user.Completed = reply);
		}

		/// <summary>
		/// Counts the match in its league (Record: points, then the record); the other teams also play each other,
		/// the higher match_score winning. When every match of the league is played, first place (a tie goes to the
		/// player, as MatchManager.RankSort orders it) wins the league and opens the next chapter; otherwise the
		/// league starts again. Returns the matches changed.
		/// </summary>
		static List<BasicMatch> PlayLeague(MasterData data, User user, Chapter league, BasicMatch state, CS_MatchComplete msg, out int[] points)
		{
			var changed = new List<BasicMatch>();
			List<BasicMatch> matches = league.matchs.Select(user.GetMatch).Where(m => m != null).ToList();
			if (state.MatchStatus == LeagueLost || !user.Leagues.ContainsKey(league.Key)) {
				user.Leagues[league.Key] = new int[4];
				foreach (BasicMatch m in matches.Where(m => m != state && m.MatchStatus > Locked)) {
					m.MatchStatus = ToPlay;
					changed.Add(m);
				}
			}
			points = user.Leagues[league.Key];
			int index = Array.IndexOf(league.matchs, state.MatchId);
			int result = msg.point > msg.lose_point ? eACHIEVEMENT.WIN : msg.point == msg.lose_point ? eACHIEVEMENT.DRAW : eACHIEVEMENT.LOSE;
			state.MatchStatus = (byte)result;
			points[0] += Record(result);
			if (index < 3)
				points[index + 1] += Record(eACHIEVEMENT.WIN + eACHIEVEMENT.LOSE - result);
			BasicMatch next = matches.FirstOrDefault(m => m.MatchStatus == Locked);
			if (next != null) {
				next.MatchStatus = ToPlay;
				changed.Add(next);
			}
			if (matches.Any(m => m.MatchStatus <= Locked))
				return changed;

			// The other teams' games against each other.
			for (int a = 0; a < Math.Min(3, matches.Count); a++)
				for (int b = a + 1; b < Math.Min(3, matches.Count); b++) {
					int sa = data.GetMatch(matches[a].MatchId).match_score, sb = data.GetMatch(matches[b].MatchId).match_score;
					points[a + 1] += Record(sa > sb ? eACHIEVEMENT.WIN : sa == sb ? eACHIEVEMENT.DRAW : eACHIEVEMENT.LOSE);
					points[b + 1] += Record(sb > sa ? eACHIEVEMENT.WIN : sa == sb ? eACHIEVEMENT.DRAW : eACHIEVEMENT.LOSE);
				}
			int mine = points[0];
			bool won = points.Skip(1).All(p => mine >= p);
			foreach (BasicMatch m in matches) {
				m.MatchStatus = won ? LeagueWon : LeagueLost;
				changed.Add(m);
			}
			// The league is over: its result goes with this answer, and a later login has no league under way.
			user.Leagues.Remove(league.Key);
			Chapter nextLeague = won ? data.NextLeague(league) : null;
			if (nextLeague != null && user.GetMatch(nextLeague.matchs[0]) == null)
				changed.AddRange(OpenLeague(data, user, nextLeague));
			// The league's chapter where challenge mode opens (MatchManager.IsOpenChallengeMode) opens the first H chapter.
			Chapter firstH = data.HChapters.Values.OrderBy(c => c.chapter_num).First();
			if (nextLeague != null && nextLeague.chapter_num == MatchManager.c_cOpenChallengeModeChapterIndex && !data.HChapters.ContainsKey(nextLeague.Key) && user.GetMatch(firstH.matchs[0]) == null)
				changed.AddRange(OpenLeague(data, user, firstH));
			return changed;
		}

		/// <summary>A game in a team's league result as MatchRankListItem reads it: points above the thousands (3 a win, 1 a draw), then the wins, draws and losses.</summary>
		static int Record(int result)
		{
			return result == eACHIEVEMENT.WIN ? 3100 : result == eACHIEVEMENT.DRAW ? 1010 : 1;
		}

		/// <summary>The match's missions (Missions row of the match's mission id): GOAL goals scored, WIN wins, SCORE winning margin.</summary>
		static void UpdateMissions(MasterData data, BasicMatch state, CS_MatchComplete msg)
		{
			Mission mission;
			if (!data.Missions.TryGetValue(state.sMission.MissionId, out mission))
				return;
			for (int i = 0; i < state.sMission.MissionStatus.Length && i < mission.arMissionType.Length; i++) {
				int value = mission.arMissionType[i] == eMissionType.GOAL ? msg.point
					: mission.arMissionType[i] == eMissionType.WIN ? state.sMission.Value[i] + (msg.point > msg.lose_point ? 1 : 0)
					: mission.arMissionType[i] == eMissionType.SCORE ? msg.point - msg.lose_point
					: 0;
				state.sMission.Value[i] = (ushort)Math.Max(state.sMission.Value[i], Math.Max(value, 0));
				if (state.sMission.MissionStatus[i] == (byte)eMissionStatus.PROGRESS && value >= mission.arMissionTarget[i] && mission.arMissionType[i] != eMissionType.NONE)
					state.sMission.MissionStatus[i] = (byte)eMissionStatus.COMPLTE;
			}
		}

		public static void GrantUserExp(Session s, User user, MasterData data, int exp)
		{
			int prevLevel = user.HomeLv;
			user.HomeExp += (uint)exp;
			Rank rank;
			while (data.Ranks.TryGetValue(user.HomeLv + 1, out rank) && user.HomeExp >= user.HomeMaxExp) {
				user.HomeLv++;
				user.HomeMaxExp += (uint)rank.Pl_Req_Exp;
				user.Cost = (ushort)rank.Pl_Max_Cost;
				user.MaxFriend = (ushort)rank.Pl_Max_Friend;
				user.Stamina.Max = rank.Pl_Max_St;
				user.Spirit.Max = rank.Pl_Max_Sp;
			}
			SC_UpdateUserExp expMsg = Wire.New<SC_UpdateUserExp>();
			expMsg.earned_exp = exp;
			expMsg.current_exp = (int)user.HomeExp;
			expMsg.max_exp = (int)user.HomeMaxExp;
			expMsg.current_level = user.HomeLv;
			s.Send(MSG_COMMAND.SC_UPDATE_USER_EXP, expMsg);
			if (user.HomeLv != prevLevel) {
				SC_UserLevelUp levelUp = Wire.New<SC_UserLevelUp>();
				levelUp.prev_level = prevLevel;
				levelUp.new_level = user.HomeLv;
				s.Send(MSG_COMMAND.SC_USER_LEVEL_UP, levelUp);
				Rewards.SendSTSP(s);
			}
		}

		public static void GrantCardExp(Session s, User user, MasterData data, long handle, int exp)
		{
			int index = user.Cards.FindIndex(c => c.iHandle == handle);
			if (index < 0)
				return;
			BasicCard card = user.Cards[index];
			Character character = data.Characters[card.iId];
			card.iExp += exp;
			card.iLv = (ushort)NumValCalculator.CalcLv(card.iExp, character, character.Ch_MaxLv, card.iLv);
			card.iMaxExp = NumValCalculator.CalcReqExp(card.iLv, character);
			user.Cards[index] = card;
			SC_UpdateCardExp msg = Wire.New<SC_UpdateCardExp>();
			msg.card_handle = handle;
			msg.earned_exp = exp;
			msg.current_exp = card.iExp;
			msg.max_exp = card.iMaxExp;
			msg.current_level = card.iLv;
			s.Send(MSG_COMMAND.SC_UPDATE_CARD_EXP, msg);
		}

		/// <summary>
		/// A special match as it stands at the given local time. A chapter with start and end times (hours of the
		/// day) is open between them and its time left counts to the end hour; one without is open all day, its
		/// time left counting to midnight, when the entries renew. A match with no entries left today is locked.
		/// </summary>
		static BasicSpecialMatch SpecialMatch(MasterData data, User user, SMatch match, DateTime now)
		{
			if (user.SpecialPlayDay != now.Date) {
				user.SpecialPlays.Clear();
				user.SpecialPlayDay = now.Date;
			}
			SChapter chapter;
			data.SChapters.TryGetValue(match.chapter_id, out chapter);
			DateTime end = now.Date.AddDays(1);
			bool open = chapter != null;
			if (open && chapter.IsGuerrilla) {
				end = now.Date.AddHours(chapter.chapter_end_time);
				open = now >= now.Date.AddHours(chapter.chapter_start_time) && now < end;
			}
			BasicSpecialMatch special = Wire.New<BasicSpecialMatch>();
			special.match.MatchId = match.match_id;
			special.match.MatchStatus = user.SpecialPlays.GetValueOrDefault(match.match_id) >= SpecialEntries ? Locked : ToPlay;
			special.isOpen = open;
			special.remain_time = open ? (uint)Math.Ceiling((end - now).TotalMinutes) : 0;
			return special;
		}

		static void OnRefreshSpecialMatch(Session s, CS_RefreshSpecialMatch msg)
		{
			DateTime now = DateTime.Now;
			List<BasicSpecialMatch> open = s.Server.Data.SMatchs.Values.Select(m => SpecialMatch(s.Server.Data, s.User, m, now)).Where(m => m.isOpen).ToList();
			SC_AllSpecialMatch reply = Wire.New<SC_AllSpecialMatch>();
			reply.match_count = open.Count;
			s.Send(MSG_COMMAND.SC_ALL_SPECIAL_MATCH, reply, open);
		}
	}
}
