// Stand-in for the game server; not the real server.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServerStandIn
{
	public partial class MasterData
	{
		Dictionary<int, CMatch> m_CMatchs;
		Dictionary<int, RMatch> m_RMatchs;
		Dictionary<int, CReward> m_CRewards;
		public Dictionary<int, CMatch> CMatchs => m_CMatchs ??= Load<CMatch, CMatchs, int>("CMatchs");
		public Dictionary<int, RMatch> RMatchs => m_RMatchs ??= Load<RMatch, RMatchs, int>("RMatchs");
		public Dictionary<int, CReward> CRewards => m_CRewards ??= Load<CReward, CRewards, int>("CRewards");

		/// <summary>The colosseum's round of a number (CMatch.match_number), or null.</summary>
		public CMatch ColosseumRound(int number)
		{
			return CMatchs.Values.FirstOrDefault(m => m.match_number == number);
		}
	}

	public partial class User
	{
		/// <summary>The colosseum season of the values below; the season before, its best score and whether its reward was taken.</summary>
		public int ColoSeason, ColoRound = 1, ColoScore, ColoHighRound, ColoHighScore, ColoResets;
		public int ColoPrevSeason, ColoPrevScore;
		public bool ColoPrevRewarded;
		public int ColoStarted;
	}

	/// <summary>
	/// The colosseum (J27): CS_ColosseumInfo, CS_ColosseumChangeRankPage, CS_ColosseumReset, CS_ColosseumReward,
	/// CS_ColosseumStart, CS_ColosseumComplete. A season is a week (ColosseumManager's 7 days), the first one the
	/// week the server started. The rounds are the CMatchs by match_number; a won round adds the match's score
	/// (the client's) to the run and opens the next round, a lost one is played again; the last round ends the
	/// run (the client shows the end). The ranking is by each account's best run score of the season, among the
	/// accounts that played it; a reset starts the run again at round 1, free once a season, then for crystals.
	/// The season's rank gives the reward of the CRewards row that holds it, taken in the next season.
	/// The last round that can be played is the champion match (see Champion).
	/// </summary>
	public static class Colosseum
	{
		public const int SeasonDays = 7, ResetCrystals = 10, PageSize = 5;
		/// <summary>The RMatchs row of the champion match ("콜로세움 챔피언").</summary>
		public const int ChampionMatch = 41001;
		static readonly DateTime s_FirstSeason = DateTime.UtcNow.Date;

		public static void Register(Server server)
		{
			server.On<CS_ColosseumInfo>(MSG_COMMAND.CS_COLOSSEUM_INFO, OnInfo);
			server.On<CS_ColosseumChangeRankPage>(MSG_COMMAND.CS_COLOSSEUM_CHANGE_RANK_PAGE, OnChangeRankPage);
			server.On<CS_ColosseumReset>(MSG_COMMAND.CS_COLOSSEUM_RESET, OnReset);
			server.On<CS_ColosseumReward>(MSG_COMMAND.CS_COLOSSEUM_REWARD, OnReward);
			server.On<CS_ColosseumStart>(MSG_COMMAND.CS_COLOSSEUM_START, OnStart);
			server.On<CS_ColosseumComplete>(MSG_COMMAND.CS_COLOSSEUM_COMPLETE, OnComplete);
		}

		public static int Season(DateTime now)
		{
			return (int)((now - s_FirstSeason).TotalDays / SeasonDays) + 1;
		}

		/// <summary>Moves the account into the running season, keeping the one it played before for its reward.</summary>
		static void Roll(User user)
		{
			int season = Season(DateTime.UtcNow);
			if (user.ColoSeason == season)
				return;
			if (user.ColoHighScore > 0) {
				user.ColoPrevSeason = user.ColoSeason;
				user.ColoPrevScore = user.ColoHighScore;
				user.ColoPrevRewarded = false;
			}
			user.ColoSeason = season;
			user.ColoRound = 1;
			user.ColoScore = user.ColoHighRound = user.ColoHighScore = user.ColoResets = 0;
		}

		/// <summary>
		/// The champion match where the round is the last one that can be played (the one before the last CMatch,
		/// which ends the run), else null. The client plays it against the RMatch's team at the level of its lineup.
		/// </summary>
		static RMatch Champion(MasterData data, int round)
		{
			return round == data.CMatchs.Count - 1 ? data.RMatchs[ChampionMatch] : null;
		}

		static int ScoreIn(User user, int season)
		{
			return user.ColoSeason == season ? user.ColoHighScore : user.ColoPrevSeason == season ? user.ColoPrevScore : 0;
		}

		/// <summary>The accounts that scored in the season, best first (the earlier handle first on a tie).</summary>
		static List<User> Ranking(Server server, int season)
		{
			return server.Accounts.All.Where(u => ScoreIn(u, season) > 0).OrderByDescending(u => ScoreIn(u, season)).ThenBy(u => u.Handle).ToList();
		}

		static BasicColosseumRank Row(Server server, User user, int rank)
		{
			BasicColosseumRank row = Wire.New<BasicColosseumRank>();
			if (user == null)
				return row;
			Team team;
			row.sid = user.Handle;
			row.card_id = user.Teams.TryGetValue(user.MainTeamIndex, out team) && team.iAceIndex >= 0 ? user.GetCard(team.iCardHandle[team.iAceIndex]).iId : 0;
			row.strNickName = Wire.Bytes(user.NickName, 40);
			row.rank = rank;
			row.match = user.ColoHighRound;
			row.score = user.ColoHighScore;
			return row;
		}

		static BasicColosseumRank[] Page(Server server, List<User> ranking, int page)
		{
			return Enumerable.Range(page * PageSize, PageSize)
				.Select(i => Row(server, i < ranking.Count ? ranking[i] : null, i + 1)).ToArray();
		}

		/// <summary>
		/// SC_COLOSSEUM_REMAIN_COUNT (the season's time left), then SC_COLOSSEUM_INFO: the run (with the champion
		/// match and its level on its round), the first page of the ranking, the count ranked (max_list) and the
		/// friend ranking (the account and its friends who scored).
		/// </summary>
		static void OnInfo(Session s, CS_ColosseumInfo msg)
		{
			User user = s.User;
			Roll(user);
			DateTime end = s_FirstSeason.AddDays(user.ColoSeason * SeasonDays);
			SC_Colosseum_RemainCount remain = Wire.New<SC_Colosseum_RemainCount>();
			remain.remain_second = (int)(end - DateTime.UtcNow).TotalSeconds;
			s.Send(MSG_COMMAND.SC_COLOSSEUM_REMAIN_COUNT, remain);

			List<User> ranking = Ranking(s.Server, user.ColoSeason);
			SC_ColosseumInfo reply = Wire.New<SC_ColosseumInfo>();
			reply.free_reset = user.ColoResets == 0 ? 1 : 0;
			reply.now_rank = ranking.IndexOf(user) + 1;
			reply.now_match = s.Server.Data.ColosseumRound(user.ColoRound).match_id;
			reply.now_score = user.ColoScore;
			RMatch champ = Champion(s.Server.Data, user.ColoRound);
			reply.isChamp = champ?.match_id ?? 0;
			reply.champ_lv = champ?.match_player_f1_lv ?? 0;
			reply.high_match = user.ColoHighRound;
			reply.high_score = user.ColoHighScore;
			reply.season = user.ColoSeason;
			reply.max_list = ranking.Count;
			reply.Rank = Page(s.Server, ranking, 0);
			reply.reward_type = user.ColoPrevScore > 0 && !user.ColoPrevRewarded ? 1 : 0;
			List<User> friends = ranking.Where(u => u == user || user.Friends.Contains(u.Handle)).ToList();
			reply.friend_rank_count = friends.Count;
			s.Send(MSG_COMMAND.SC_COLOSSEUM_INFO, reply, friends.Select(u => Row(s.Server, u, ranking.IndexOf(u) + 1)));
		}

		/// <summary>A page of the season's ranking (the page asked, or the last one).</summary>
		static void OnChangeRankPage(Session s, CS_ColosseumChangeRankPage msg)
		{
			Roll(s.User);
			List<User> ranking = Ranking(s.Server, s.User.ColoSeason);
			SC_ColosseumChangeRankPage reply = Wire.New<SC_ColosseumChangeRankPage>();
			reply.page = Math.Max(0, Math.Min(msg.page, (ranking.Count - 1) / PageSize));
			reply.Rank = Page(s.Server, ranking, reply.page);
			reply.type = msg.type;
			reply.max_list = ranking.Count;
			s.Send(MSG_COMMAND.SC_COLOSSEUM_CHANGE_RANK_PAGE, reply);
		}

		/// <summary>Result 0: the run starts again at round 1 (free once a season, then ResetCrystals); 1: not enough crystals.</summary>
		static void OnReset(Session s, CS_ColosseumReset msg)
		{
			User user = s.User;
			Roll(user);
			SC_ColosseumReset reply = Wire.New<SC_ColosseumReset>();
			if (user.ColoResets > 0 && user.Stone < ResetCrystals)
				reply.result = 1;
			else {
				if (user.ColoResets++ > 0)
					Rewards.Grant(s, eMissionRewardType.CRY, -ResetCrystals);
				user.ColoRound = 1;
				user.ColoScore = 0;
			}
			s.Send(MSG_COMMAND.SC_COLOSSEUM_RESET, reply);
		}

		/// <summary>The first CRewards row that ColosseumRewardPopup shows as a percentage bracket (its c_nRateRewardDBIndex).</summary>
		const int RateRewardIndex = 4;

		/// <summary>
		/// The reward of the season before (type -1 when there is none to take); its rank among that season's
		/// accounts picks the CRewards row as ColosseumRewardPopup shows them: the rows before RateRewardIndex
		/// by the rank (creward_min -1: any rank up to creward_max), the rows from it by the rank's percentage
		/// past ColosseumManager.c_nRateRank, as GameListColosseumInfo shows it. A rank of no row gets
		/// type 0, value 0 (the client's "not received"). The reply's type is the reward type plus one.
		/// </summary>
		static void OnReward(Session s, CS_ColosseumReward msg)
		{
			User user = s.User;
			Roll(user);
			SC_ColosseumReward reply = Wire.New<SC_ColosseumReward>();
			if (user.ColoPrevScore == 0 || user.ColoPrevRewarded)
				reply.type = -1;
			else {
				List<User> ranking = Ranking(s.Server, user.ColoPrevSeason);
				int rank = ranking.IndexOf(user) + 1;
				float rate = (float)(rank - ColosseumManager.c_nRateRank - 1) / (ranking.Count - ColosseumManager.c_nRateRank) * 100.0f;
				CReward row = s.Server.Data.CRewards.Values.OrderBy(r => r.creward_index)
					.FirstOrDefault(r => r.creward_index < RateRewardIndex ? (r.creward_min == -1 || r.creward_min <= rank) && rank <= r.creward_max
						: rank > ColosseumManager.c_nRateRank && r.creward_min <= rate && rate <= r.creward_max);
				user.ColoPrevRewarded = true;
				if (row != null) {
					Rewards.Grant(s, row.creward_content, row.creward_value);
					reply.type = (int)row.creward_content + 1;
					reply.value = row.creward_value;
				}
			}
			s.Send(MSG_COMMAND.SC_COLOSSEUM_REWARD, reply);
		}

		/// <summary>Takes the round's battle points (SC_UPDATE_STSP); match_id -1 when the run is at its end.</summary>
		static void OnStart(Session s, CS_ColosseumStart msg)
		{
			User user = s.User;
			Roll(user);
			CMatch round = s.Server.Data.ColosseumRound(user.ColoRound);
			SC_ColosseumStart reply = Wire.New<SC_ColosseumStart>();
			reply.match_id = round == null || round.match_number == s.Server.Data.CMatchs.Count ? -1 : round.match_id;
			if (reply.match_id > 0) {
				user.Spirit.Value -= Math.Min(round.match_req_bp, user.Spirit.Current);
				user.ColoStarted = round.match_id;
				Rewards.SendSTSP(s);
			}
			s.Send(MSG_COMMAND.SC_COLOSSEUM_START, reply);
		}

		/// <summary>
		/// The started round's result (match_id -1 for another or none): the round's exp to the account
		/// (match_player_exp) and to the cards of the team played (match_exp); a win adds the score to the run,
		/// gives the round's GP (match_reward) and opens the next round; the run's best goes to the ranking. A won
		/// champion round gives the champion match's GP and its hero card at the match's level (SC_CARD), which the
		/// reply's get_ fields name.
		/// </summary>
		static void OnComplete(Session s, CS_ColosseumComplete msg)
		{
			User user = s.User;
			SC_ColosseumComplete reply = Wire.New<SC_ColosseumComplete>();
			reply.match_id = -1;
			if (user.ColoStarted == 0 || user.ColoStarted != msg.match_id) {
				s.Send(MSG_COMMAND.SC_COLOSSEUM_COMPLETE, reply);
				return;
			}
			user.ColoStarted = 0;
			CMatch round = s.Server.Data.CMatchs[msg.match_id];
			MatchPlay.GrantUserExp(s, user, s.Server.Data, round.match_player_exp);
			Team team;
			if (user.Teams.TryGetValue(msg.team_id, out team))
				foreach (long handle in team.iCardHandle.Where(h => h != 0))
					MatchPlay.GrantCardExp(s, user, s.Server.Data, handle, round.match_exp);
			reply.get_exp = (ushort)round.match_exp;
			reply.get_player_exp = (ushort)round.match_player_exp;
			RMatch champ = Champion(s.Server.Data, round.match_number);
			reply.isChamp = champ?.match_id ?? 0;
			if (msg.point > msg.lose_point) {
				user.ColoScore += msg.score;
				user.ColoHighScore = Math.Max(user.ColoHighScore, user.ColoScore);
				user.ColoHighRound = Math.Max(user.ColoHighRound, round.match_number);
				user.ColoRound = round.match_number + 1;
				Rewards.Grant(s, eMissionRewardType.GP, champ?.match_reward ?? round.match_reward);
				if (champ != null) {
					reply.isnewcard = (byte)(user.Cards.Any(c => c.iId == champ.match_hero) ? 0 : 1);
					BasicCard hero = s.Server.Accounts.NewCard(champ.match_hero);
					hero.iLv = (ushort)champ.match_player_f1_lv;
					hero.iMaxExp = NumValCalculator.CalcReqExp(hero.iLv, s.Server.Data.Characters[hero.iId]);
					user.Cards.Add(hero);
					SC_Card cardMsg = Wire.New<SC_Card>();
					cardMsg.card = hero;
					s.Send(MSG_COMMAND.SC_CARD, cardMsg);
					reply.get_card_id = hero.iId;
					reply.get_card_lv = hero.iLv;
				}
			}
			reply.match_id = msg.match_id;
			s.Send(MSG_COMMAND.SC_COLOSSEUM_COMPLETE, reply);
		}

	}
}
