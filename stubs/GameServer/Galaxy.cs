// Stand-in for the game server; not the real server.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServerStandIn
{
	public partial class MasterData
	{
		Dictionary<int, PvpRewardLink> m_PvpRewardLinks;
		public Dictionary<int, PvpRewardLink> PvpRewardLinks => m_PvpRewardLinks ??= Load<PvpRewardLink, PvpRewardLinks, int>("PvpRewardLinks");

		/// <summary>The reward row of the tier that a PVP score is in (as PVPLeagueManager.GetLeague reads Pr_require).</summary>
		public PvpRewardLink PvpTier(long score)
		{
			return PvpRewardLinks.Values.Where(r => score >= r.Pr_require).OrderByDescending(r => r.Pr_require).First();
		}
	}

	/// <summary>One account's galaxy league: 16 slots of account handles (-1 empty) and the stage each reached.</summary>
	public class GalaxyLeague
	{
		public int[] Sids = Enumerable.Repeat(-1, 16).ToArray();
		public byte[] Final = Enumerable.Repeat((byte)16, 16).ToArray();
		/// <summary>0 playing, 1 won the stage before (the league when Stage is 1), 2 out.</summary>
		public byte Result;
		public bool Rewarded;
		public int RoundsWon, MatchScore, Started = -1;
		public SC_GalaxyLeagueComplete Complete;
	}

	public partial class User
	{
		public long PvpScore;
		public GalaxyLeague Galaxy;
		public DateTime GalaxyFreeReset;
		public int AwayWins, AwayGold;
	}

	/// <summary>
	/// The galaxy league (J29): CS_GalaxyInfo, CS_GalaxyMatchTarget, CS_GalaxyMatchStart, CS_GalaxyMatchComplete,
	/// CS_GalaxyLeagueReward, CS_GalaxyLeagueReset, CS_GalaxyRank, CS_ShopGlobe. A league is a knock-out of 16
	/// slots: the account and up to 15 other accounts with a PVP team (team 5 full and a support card), nearest
	/// PVP score first. Neighbours in the stage's list play each other (PVPLeagueManager.GetMatchTargetSlotInfo);
	/// the account's own games are played, the others' are won by the higher PVP score (the earlier slot on a tie),
	/// and a slot without a rival goes on alone. A match costs a globe; a won round gives the tier's round item
	/// and GP (PvpRewardLinks by the account's score), the league's end adds Pr_Base_Score for each round won to
	/// the score and rewards the item of the round it ended in. A rival who loses against this account's team
	/// gives it an away win of AwayWinGold gold.
	/// </summary>
	public static class Galaxy
	{
		public const int AwayWinGold = 100, ResetCrystals = 10, GlobeCrystals = 10, RankPageSize = 5;
		public static readonly TimeSpan FreeResetEvery = TimeSpan.FromDays(1);

		public static void Register(Server server)
		{
			server.On<CS_GalaxyInfo>(MSG_COMMAND.CS_GALAXY_INFO, OnInfo);
			server.On<CS_GalaxyMatchTarget>(MSG_COMMAND.CS_GALAXY_MATCH_TARGET, OnMatchTarget);
			server.On<CS_GalaxyMatchStart>(MSG_COMMAND.CS_GALAXY_MATCH_START, OnMatchStart);
			server.On<CS_GalaxyMatchComplete>(MSG_COMMAND.CS_GALAXY_MATCH_COMPLETE, OnMatchComplete);
			server.On<CS_GalaxyLeagueReward>(MSG_COMMAND.CS_GALAXY_LEAGUE_REWARD, OnLeagueReward);
			server.On<CS_GalaxyLeagueReset>(MSG_COMMAND.CS_GALAXY_LEAGUE_RESET, OnLeagueReset);
			server.On<CS_GalaxyRank>(MSG_COMMAND.CS_GALAXY_RANK, OnRank);
			server.On<CS_ShopGlobe>(MSG_COMMAND.CS_SHOP_GLOBE, OnShopGlobe);
		}

		/// <summary>The PVP team (server team 4) with its ten cards; null when not full.</summary>
		static Team? PvpTeam(User user)
		{
			Team team;
			return user.Teams.TryGetValue(PVPLeagueManager.c_nPVPTeamIndex - 1, out team) && team.iCardHandle.All(h => user.GetCard(h).iHandle != 0) ? team : null;
		}

		static int AceCard(User user)
		{
			Team team = PvpTeam(user).Value;
			return user.GetCard(team.iCardHandle[Math.Max(0, (int)team.iAceIndex)]).iId;
		}

		static User Find(Server server, int sid)
		{
			return server.Accounts.All.FirstOrDefault(u => u.Handle == sid);
		}

		static GalaxyLeague NewLeague(Server server, User user)
		{
			var league = new GalaxyLeague();
			List<User> rivals = server.Accounts.All.Where(u => u != user && u.SupportCard != 0 && PvpTeam(u) != null)
				.OrderBy(u => Math.Abs(u.PvpScore - user.PvpScore)).ThenBy(u => u.Handle).Take(15).ToList();
			league.Sids[0] = user.Handle;
			for (int i = 0; i < rivals.Count; i++)
				league.Sids[i + 1] = rivals[i].Handle;
			return league;
		}

		/// <summary>The slots still in at a stage, in slot order.</summary>
		static List<int> InAt(GalaxyLeague league, int stage)
		{
			return Enumerable.Range(0, 16).Where(i => league.Sids[i] != -1 && league.Final[i] <= stage).ToList();
		}

		/// <summary>The slot that the account's slot plays at its stage, or -1.</summary>
		static int Rival(GalaxyLeague league)
		{
			List<int> list = InAt(league, league.Final[0]);
			int me = list.IndexOf(0), other = me % 2 == 0 ? me + 1 : me - 1;
			return other < list.Count ? list[other] : -1;
		}

		/// <summary>Plays the stage: the account's pair by its result, the others by PVP score; a slot alone goes on.</summary>
		static void PlayStage(Server server, GalaxyLeague league, int stage, bool won)
		{
			List<int> list = InAt(league, stage);
			for (int p = 0; p < list.Count; p += 2) {
				int a = list[p], b = p + 1 < list.Count ? list[p + 1] : -1;
				bool aWins = b == -1 || (a == 0 ? won : b == 0 ? !won
					: Find(server, league.Sids[a]).PvpScore >= Find(server, league.Sids[b]).PvpScore);
				league.Final[aWins ? a : b] = (byte)(stage / 2);
			}
		}

		static void SendGlobe(Session s)
		{
			SC_UpdateGlobe msg = Wire.New<SC_UpdateGlobe>();
			msg.globe = s.User.Globe.Current;
			msg.remain_next_refill_time = s.User.Globe.RemainMs / 1000;
			s.Send(MSG_COMMAND.SC_UPDATE_GLOBE, msg);
		}

		static void GiveItem(Session s, int itemId)
		{
			if (itemId == 0)
				return;
			BasicItem item = new BasicItem { sid = Rewards.NextItemSid++, id = itemId };
			s.User.Items.Add(item);
			SC_Item_Add add = Wire.New<SC_Item_Add>();
			add.item = item;
			s.Send(MSG_COMMAND.SC_ITEM_ADD, add);
		}

		/// <summary>
		/// SC_GALAXY_INFO_ERROR 1 without a support card, 2 without a full PVP team. Else the away wins since the
		/// last visit (SC_GALAXY_AWAY_REWARD, the gold given), then the league (a new one when there is none).
		/// </summary>
		static void OnInfo(Session s, CS_GalaxyInfo msg)
		{
			User user = s.User;
			byte error = (byte)(user.SupportCard == 0 ? 1 : PvpTeam(user) == null ? 2 : 0);
			if (error != 0) {
				SC_GalaxyInfoError fail = Wire.New<SC_GalaxyInfoError>();
				fail.error_code = error;
				s.Send(MSG_COMMAND.SC_GALAXY_INFO_ERROR, fail);
				return;
			}
			if (user.AwayWins > 0) {
				Rewards.Grant(s, eMissionRewardType.GOLD, user.AwayGold);
				SC_GalaxyAwayReward away = Wire.New<SC_GalaxyAwayReward>();
				away.away_win_cnt = user.AwayWins;
				away.total_gold_reward = user.AwayGold;
				user.AwayWins = user.AwayGold = 0;
				s.Send(MSG_COMMAND.SC_GALAXY_AWAY_REWARD, away);
			}
			user.Galaxy ??= NewLeague(s.Server, user);
			GalaxyLeague league = user.Galaxy;
			SC_GalaxyInfo reply = Wire.New<SC_GalaxyInfo>();
			reply.pvp_score = (int)user.PvpScore;
			reply.match_score = league.MatchScore;
			reply.now_league = league.Final[0];
			reply.league_result = league.Result;
			reply.league_ck = (byte)(league.Complete != null && !league.Rewarded ? 0 : 1);
			reply.remain_reset_time = (uint)Math.Max(0, (user.GalaxyFreeReset - DateTime.UtcNow).TotalSeconds);
			for (int i = 0; i < 16; i++) {
				User other = league.Sids[i] == -1 ? null : Find(s.Server, league.Sids[i]);
				reply.slot[i].sid = league.Sids[i];
				reply.slot[i].slot_index = (byte)i;
				reply.slot[i].final_league = league.Final[i];
				reply.slot[i].card_id = other != null && PvpTeam(other) != null ? AceCard(other) : 0;
				reply.slot[i].nickname = Wire.Bytes(other?.NickName, 40);
			}
			s.Send(MSG_COMMAND.SC_GALAXY_INFO, reply);
		}

		/// <summary>The rival's PVP team: its ten cards and its support card, with its ace's index.</summary>
		static void OnMatchTarget(Session s, CS_GalaxyMatchTarget msg)
		{
			User target = Find(s.Server, msg.target_sid);
			SC_GalaxyMatchTarget reply = Wire.New<SC_GalaxyMatchTarget>();
			Team? team = target == null ? null : PvpTeam(target);
			if (team != null) {
				for (int i = 0; i < 10; i++)
					reply.Card[i] = target.GetCard(team.Value.iCardHandle[i]);
				reply.Card[10] = target.GetCard(target.SupportCard);
				reply.target_ace_index = (byte)Math.Max(0, (int)team.Value.iAceIndex);
			}
			s.Send(MSG_COMMAND.SC_GALAXY_MATCH_TARGET, reply);
		}

		static int Round(int stage)
		{
			return stage == 16 ? 1 : stage == 8 ? 2 : stage == 4 ? 3 : stage == 2 ? 4 : 5;
		}

		static int RoundItem(PvpRewardLink tier, int round)
		{
			return new[] { tier.Pr_1stRound, tier.Pr_2ndRound, tier.Pr_3rdRound, tier.Pr_4thRound, tier.Pr_5thRound }[round - 1];
		}

		static int RoundGp(PvpRewardLink tier, int round)
		{
			return new[] { tier.Pr_1stRound_Gp, tier.Pr_2ndRound_Gp, tier.Pr_3rdRound_Gp, tier.Pr_4thRound_Gp, tier.Pr_5thRound_Gp }[round - 1];
		}

		/// <summary>
		/// Error 3 when the league is over (a reset starts the next), 1 when the target is not the stage's rival,
		/// 2 without a globe. Else takes a globe and answers the item that a win gives.
		/// </summary>
		static void OnMatchStart(Session s, CS_GalaxyMatchStart msg)
		{
			User user = s.User;
			GalaxyLeague league = user.Galaxy;
			SC_GalaxyMatchStart reply = Wire.New<SC_GalaxyMatchStart>();
			if (league == null || league.Result == 2 || league.Final[0] == 1)
				reply.error_code = 3;
			else if (Rival(league) == -1 || league.Sids[Rival(league)] != msg.target_sid)
				reply.error_code = 1;
			else if (user.Globe.Current == 0)
				reply.error_code = 2;
			else {
				user.Globe.Value--;
				SendGlobe(s);
				league.Started = msg.target_sid;
				reply.if_you_win_you_will_get_this_spirit_stone = RoundItem(s.Server.Data.PvpTier(user.PvpScore), Round(league.Final[0]));
			}
			s.Send(MSG_COMMAND.SC_GALAXY_MATCH_START, reply);
		}

		/// <summary>
		/// The started match's result (error 2, no reward, for another or none). A win gives the round's item and GP
		/// and moves the account on, past stages without a rival; a loss gives the rival an away win. The league's
		/// end adds to the PVP score and sends SC_GALAXY_LEAGUE_COMPLETE after the match's reply.
		/// </summary>
		static void OnMatchComplete(Session s, CS_GalaxyMatchComplete msg)
		{
			User user = s.User;
			GalaxyLeague league = user.Galaxy;
			SC_GalaxyMatchComplete reply = Wire.New<SC_GalaxyMatchComplete>();
			if (league == null || league.Started == -1 || league.Started != msg.target_sid) {
				reply.error_code = 2;
				s.Send(MSG_COMMAND.SC_GALAXY_MATCH_COMPLETE, reply);
				return;
			}
			league.Started = -1;
			bool won = msg.result == 1;
			PvpRewardLink tier = s.Server.Data.PvpTier(user.PvpScore);
			int stage = league.Final[0];
			league.MatchScore += msg.match_score;
			PlayStage(s.Server, league, stage, won);
			if (won) {
				league.RoundsWon++;
				reply.earn_gp = RoundGp(tier, Round(stage));
				reply.match_reward_item_id = RoundItem(tier, Round(stage));
				Rewards.Grant(s, eMissionRewardType.GP, reply.earn_gp);
				GiveItem(s, reply.match_reward_item_id);
				for (stage /= 2; stage > 1 && Rival(league) == -1; stage /= 2)
					PlayStage(s.Server, league, stage, true);
			}
			else {
				User target = Find(s.Server, msg.target_sid);
				target.AwayWins++;
				target.AwayGold += AwayWinGold;
			}
			league.Result = (byte)(won ? 1 : 2);
			s.Send(MSG_COMMAND.SC_GALAXY_MATCH_COMPLETE, reply);

			if (!won || league.Final[0] == 1) {
				SC_GalaxyLeagueComplete done = Wire.New<SC_GalaxyLeagueComplete>();
				done.final_league = league.Final[0];
				done.earn_score = league.RoundsWon * tier.Pr_Base_Score;
				done.earn_match_score = league.MatchScore;
				done.league_reward_item_id = RoundItem(tier, Round(league.Final[0]));
				done.earn_gold = league.Final[0] == 1 ? tier.Pr_5thRound_Gp : 0;
				user.PvpScore += done.earn_score;
				done.pvp_score = (int)user.PvpScore;
				league.Complete = done;
				s.Send(MSG_COMMAND.SC_GALAXY_LEAGUE_COMPLETE, done);
			}
		}

		/// <summary>The ended league's reward (its item and gold), once; error 1 when there is none to take.</summary>
		static void OnLeagueReward(Session s, CS_GalaxyLeagueReward msg)
		{
			GalaxyLeague league = s.User.Galaxy;
			SC_GalaxyLeagueReward reply = Wire.New<SC_GalaxyLeagueReward>();
			if (league == null || league.Complete == null || league.Rewarded)
				reply.error_code = 1;
			else {
				league.Rewarded = true;
				GiveItem(s, league.Complete.league_reward_item_id);
				if (league.Complete.earn_gold > 0)
					Rewards.Grant(s, eMissionRewardType.GOLD, league.Complete.earn_gold);
			}
			s.Send(MSG_COMMAND.SC_GALAXY_LEAGUE_REWARD, reply);
		}

		/// <summary>
		/// A new league (the client then asks for the info): free once every FreeResetEvery, else for ResetCrystals;
		/// error 2 when the free one is not due (is_pay 0) or the crystals are short.
		/// </summary>
		static void OnLeagueReset(Session s, CS_GalaxyLeagueReset msg)
		{
			User user = s.User;
			DateTime now = DateTime.UtcNow;
			SC_GalaxyLeagueReset reply = Wire.New<SC_GalaxyLeagueReset>();
			if (msg.is_pay == 0 ? user.GalaxyFreeReset > now : user.Stone < ResetCrystals)
				reply.error_code = 2;
			else {
				if (msg.is_pay == 0)
					user.GalaxyFreeReset = now + FreeResetEvery;
				else
					Rewards.Grant(s, eMissionRewardType.CRY, -ResetCrystals);
				user.Galaxy = NewLeague(s.Server, user);
			}
			reply.remain_reset_time = (uint)Math.Max(0, (user.GalaxyFreeReset - now).TotalSeconds);
			s.Send(MSG_COMMAND.SC_GALAXY_LEAGUE_RESET, reply);
		}

		/// <summary>
		/// A page (1-based) of the accounts that played the league, by PVP score; type 1 (challenger) and 2 (high)
		/// keep those of the account's tier and of the tiers above it.
		/// </summary>
		static void OnRank(Session s, CS_GalaxyRank msg)
		{
			int tier = s.Server.Data.PvpTier(s.User.PvpScore).Pr_require;
			List<User> ranking = s.Server.Accounts.All.Where(u => u.Galaxy != null)
				.Where(u => msg.type == 0 || (msg.type == 1 ? s.Server.Data.PvpTier(u.PvpScore).Pr_require == tier : u.PvpScore >= tier))
				.OrderByDescending(u => u.PvpScore).ThenBy(u => u.Handle).ToList();
			SC_GalaxyRank reply = Wire.New<SC_GalaxyRank>();
			reply.type = msg.type;
			reply.my_rank = ranking.IndexOf(s.User) + 1;
			reply.max_page = Math.Max(1, (ranking.Count + RankPageSize - 1) / RankPageSize);
			reply.current_page = Math.Max(1, Math.Min((int)msg.page, reply.max_page));
			for (int i = 0; i < RankPageSize; i++) {
				int index = (reply.current_page - 1) * RankPageSize + i;
				if (index >= ranking.Count)
					break;
				User u = ranking[index];
				reply.ranker[i].rank = index + 1;
				reply.ranker[i].score = u.PvpScore;
				reply.ranker[i].nickname = Wire.Bytes(u.NickName, 40);
				reply.ranker[i].ace_card = PvpTeam(u) != null ? AceCard(u) : 0;
			}
			s.Send(MSG_COMMAND.SC_GALAXY_RANK, reply);
		}

		/// <summary>GlobeCrystals crystals fill the globes (the popup's 10 for 4): result 1 while globes are left, 2 without the crystals.</summary>
		static void OnShopGlobe(Session s, CS_ShopGlobe msg)
		{
			User user = s.User;
			SC_ShopGlobe reply = Wire.New<SC_ShopGlobe>();
			reply.result = (byte)(user.Globe.Current > 0 ? 1 : user.Stone < GlobeCrystals ? 2 : 0);
			if (reply.result == 0) {
				Rewards.Grant(s, eMissionRewardType.CRY, -GlobeCrystals);
				user.Globe.Value = user.Globe.Max;
				SendGlobe(s);
			}
			s.Send(MSG_COMMAND.SC_SHOP_GLOBE, reply);
		}
	}
}
