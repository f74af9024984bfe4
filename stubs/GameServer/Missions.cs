// Stand-in for the game server; not the real server.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServerStandIn
{
	public partial class MasterData
	{
		Dictionary<int, SMission> m_SMissions;
		Dictionary<int, CMission> m_CMissions;
		public Dictionary<int, SMission> SMissions => m_SMissions ??= Load<SMission, SMissions, int>("SMissions");
		public Dictionary<int, CMission> CMissions => m_CMissions ??= Load<CMission, CMissions, int>("CMissions");
	}

	public partial class User
	{
		/// <summary>The day (UTC) the daily sponsor's missions were started, and the month (first day) of the season sponsor's.</summary>
		public DateTime SponsorDay, SponsorSeason;
	}

	/// <summary>
	/// Missions: the daily and season sponsors' (SMissions rows; a row without mission_start_day is a daily one, with
	/// one a season one; SponsorManager.c_nBigBallId is the chain missions' logo, no sponsor), the chain missions
	/// (CMissions; the rows with cmission_open start the chain, a claimed one brings the next row) and the three
	/// missions of each match (Missions row of BasicMatch.sMission, advanced by the match play). Statuses as
	/// eMissionStatus: in progress, cleared, reward taken. The rewards go out by Rewards.Grant.
	/// </summary>
	public static class MissionPlay
	{
		public static void Register(Server server)
		{
			server.On<CS_ChainMissionList>(MSG_COMMAND.CS_CHAIN_MISSION_LIST, OnChainMissionList);
			server.On<CS_SponsorChange>(MSG_COMMAND.CS_SPONSOR_CHANGE, OnSponsorChange);
			server.On<CS_SponsorMissionReward>(MSG_COMMAND.CS_SPONSOR_MISSION_REWARD, OnSponsorMissionReward);
			server.On<CS_ChainMissionReward>(MSG_COMMAND.CS_CHAIN_MISSION_REWARD, OnChainMissionReward);
			server.On<CS_MissionReward>(MSG_COMMAND.CS_MISSION_REWARD, OnMissionReward);
			server.On<CS_MissionRewardAll>(MSG_COMMAND.CS_MISSION_REWARD_ALL, OnMissionRewardAll);
		}

		/// <summary>
		/// Starts what is due: the first chain missions of a new account, the first daily and season sponsors, and a
		/// sponsor's missions afresh each day (daily) or month (season). Called at login, before the lists go out.
		/// </summary>
		public static void Assign(MasterData data, User user)
		{
			if (user.ChainMissions.Count == 0)
				foreach (CMission row in data.CMissions.Values.Where(r => r.cmission_open != 0))
					user.ChainMissions.Add(NewChainMission(row.cmission_id));
			DateTime now = DateTime.UtcNow;
			if (user.SponsorDay != now.Date)
				Restart(user.DailySponsor, user.DailySponsor.sponsor_id != 0 ? user.DailySponsor.sponsor_id : FirstSponsor(data, false));
			if (user.SponsorSeason != new DateTime(now.Year, now.Month, 1))
				Restart(user.SeasonSponsor, user.SeasonSponsor.sponsor_id != 0 ? user.SeasonSponsor.sponsor_id : FirstSponsor(data, true));
			user.SponsorDay = now.Date;
			user.SponsorSeason = new DateTime(now.Year, now.Month, 1);
		}

		static int FirstSponsor(MasterData data, bool season)
		{
			return data.SMissions.Values.Where(r => r.mission_id != SponsorManager.c_nBigBallId && (r.mission_start_day != 0) == season).Select(r => r.mission_id).FirstOrDefault();
		}

		static void Restart(BasicSponsorMission sponsor, int sponsorId)
		{
			sponsor.sponsor_id = sponsorId;
			sponsor.status = new byte[18];
			sponsor.val = new int[18];
		}

		static BasicChainMission NewChainMission(int id)
		{
			return new BasicChainMission { mission_id = id };
		}

		/// <summary>
		/// Counts amount towards each running mission of the type (eMissionType or eCMISSION_TYPE name) of the
		/// account's sponsors and chain; a mission that reaches its target is cleared. Pushes SC_UPDATE_SPONSOR_MISSION
		/// (apply_index 1 at the missions that this clears, -1 elsewhere) and SC_UPDATE_CHAIN_MISSION for a cleared
		/// chain mission. The areas call it for what the account does (e.g. "SCOUT" for a player bought).
		/// </summary>
		public static void Advance(Session s, string type, int amount)
		{
			User user = s.User;
			foreach (BasicSponsorMission sponsor in new[] { user.DailySponsor, user.SeasonSponsor }) {
				SMission row;
				if (!s.Server.Data.SMissions.TryGetValue(sponsor.sponsor_id, out row))
					continue;
				SC_UpdateSponsorMission update = Wire.New<SC_UpdateSponsorMission>();
				bool changed = false;
				for (int i = 0; i < 18; i++) {
					update.apply_index[i] = -1;
					if (row.arMissionType[i].ToString() != type || sponsor.status[i] != (byte)eMissionStatus.PROGRESS)
						continue;
					changed = true;
					sponsor.val[i] += amount;
					if (sponsor.val[i] >= row.arMissionTarget[i]) {
						sponsor.status[i] = (byte)eMissionStatus.COMPLTE;
						update.apply_index[i] = 1;
					}
				}
				if (!changed)
					continue;
				update.sponsor_mission_id = sponsor.sponsor_id;
				update.status = (byte[])sponsor.status.Clone();
				s.Send(MSG_COMMAND.SC_UPDATE_SPONSOR_MISSION, update);
			}
			foreach (BasicChainMission mission in user.ChainMissions) {
				CMission row;
				if (mission.status != (byte)eMissionStatus.PROGRESS || !s.Server.Data.CMissions.TryGetValue(mission.mission_id, out row) || row.cmission_type1.ToString() != type)
					continue;
				mission.val += amount;
				if (mission.val < row.cmission_target1)
					continue;
				mission.status = (byte)eMissionStatus.COMPLTE;
				SC_UpdateChainMission update = Wire.New<SC_UpdateChainMission>();
				update.chain_mission_id = mission.mission_id;
				update.status = mission.status;
				s.Send(MSG_COMMAND.SC_UPDATE_CHAIN_MISSION, update);
			}
		}

		/// <summary>
		/// The hook for a completed match (CS_MatchComplete, after its result is counted): a match played, won, and
		/// the goals scored.
		/// </summary>
		public static void MatchCompleted(Session s, CS_MatchComplete msg)
		{
			foreach (string type in new[] { "TMATC", "CMATCH" })
				Advance(s, type, 1);
			if (msg.point > msg.lose_point)
				foreach (string type in new[] { "WIN", "MATMC", "CWIN" })
					Advance(s, type, 1);
			if (msg.point > 0)
				foreach (string type in new[] { "GOAL", "CGOAL" })
					Advance(s, type, msg.point);
		}

		static void OnChainMissionList(Session s, CS_ChainMissionList msg)
		{
			SC_ChainMissionList reply = Wire.New<SC_ChainMissionList>();
			reply.chain_mission_count = s.User.ChainMissions.Count;
			s.Send(MSG_COMMAND.SC_CHAIN_MISSION_LIST, reply, s.User.ChainMissions);
		}

		/// <summary>
		/// The sponsor of the slot that old_sponsor_id holds (the daily one for 0) becomes sponsor_id, its missions
		/// started afresh. Refused: CONDITION_FAIL for an id that is no sponsor of that slot's kind, HAVING_MISSION
		/// while the slot has a cleared mission whose reward is not taken.
		/// </summary>
		static void OnSponsorChange(Session s, CS_SponsorChange msg)
		{
			User user = s.User;
			BasicSponsorMission slot = msg.old_sponsor_id != 0 && msg.old_sponsor_id == user.SeasonSponsor.sponsor_id ? user.SeasonSponsor : user.DailySponsor;
			SMission row;
			byte error = !s.Server.Data.SMissions.TryGetValue(msg.sponsor_id, out row) || row.mission_id == SponsorManager.c_nBigBallId
				|| (row.mission_start_day != 0) != (slot == user.SeasonSponsor) ? (byte)enumSponsorFailReason.CONDITION_FAIL
				: slot.status.Contains((byte)eMissionStatus.COMPLTE) ? (byte)enumSponsorFailReason.HAVING_MISSION : (byte)0;
			if (error != 0) {
				SC_SponsorChangeFail fail = Wire.New<SC_SponsorChangeFail>();
				fail.error_code = error;
				s.Send(MSG_COMMAND.SC_SPONSOR_CHANGE_FAIL, fail);
				return;
			}
			Restart(slot, msg.sponsor_id);
			SC_SponsorChange reply = Wire.New<SC_SponsorChange>();
			reply.using_sponsor = slot;
			s.Send(MSG_COMMAND.SC_SPONSOR_CHANGE, reply);
		}

		/// <summary>The reason a mission's reward can't be taken (eMissionRewardFailReason), or 0.</summary>
		static byte RewardFail(byte status)
		{
			return status == (byte)eMissionStatus.PROGRESS ? (byte)eMissionRewardFailReason.NOTALLCLEAR
				: status == (byte)eMissionStatus.COMPLTE_RECEIVE ? (byte)eMissionRewardFailReason.ALREADYGET : (byte)0;
		}

		static void OnSponsorMissionReward(Session s, CS_SponsorMissionReward msg)
		{
			User user = s.User;
			BasicSponsorMission sponsor = msg.sponsor_id == 0 ? null : new[] { user.DailySponsor, user.SeasonSponsor }.FirstOrDefault(m => m.sponsor_id == msg.sponsor_id);
			SMission row = null;
			int fail = sponsor == null || !s.Server.Data.SMissions.TryGetValue(sponsor.sponsor_id, out row) ? (int)eMissionRewardFailReason.NOTFOUNDSID
				: msg.index < 0 || msg.index >= 18 || row.arMissionType[msg.index] == eMissionType.NONE ? (int)eMissionRewardFailReason.NOTHAVEMISSION
				: RewardFail(sponsor.status[msg.index]);
			if (fail != 0) {
				SC_SponsorMissionRewardFail reply = Wire.New<SC_SponsorMissionRewardFail>();
				reply.sponsor_id = msg.sponsor_id;
				reply.index = msg.index;
				reply.fail_reason = fail;
				s.Send(MSG_COMMAND.SC_SPONSOR_MISSION_REWARD_FAIL, reply);
				return;
			}
			sponsor.status[msg.index] = (byte)eMissionStatus.COMPLTE_RECEIVE;
			Rewards.Grant(s, row.arMissionRewardType[msg.index], row.arMissionRewardRate[msg.index]);
			SC_SponsorMissionReward ok = Wire.New<SC_SponsorMissionReward>();
			ok.sponsor_id = msg.sponsor_id;
			ok.index = msg.index;
			ok.reward_type = (byte)(row.arMissionRewardType[msg.index] + 1);
			ok.reward_value = row.arMissionRewardRate[msg.index];
			s.Send(MSG_COMMAND.SC_SPONSOR_MISSION_REWARD, ok);
		}

		/// <summary>
		/// The reward of a cleared chain mission; the next CMissions row that the account has not had joins the chain
		/// (SC_ADD_CHAIN_MISSION, before the reward's answer, on which the client rebuilds the list) and the mission
		/// stays in the list as taken (SC_CLEAR_CHAIN_MISSION).
		/// </summary>
		static void OnChainMissionReward(Session s, CS_ChainMissionReward msg)
		{
			User user = s.User;
			BasicChainMission mission = user.ChainMissions.FirstOrDefault(m => m.mission_id == msg.chain_mission_id);
			CMission row = null;
			byte fail = mission == null || !s.Server.Data.CMissions.TryGetValue(mission.mission_id, out row) ? (byte)enumSponsorChainMissionFailReason.NOT_FOUND_SID
				: mission.status == (byte)eMissionStatus.PROGRESS ? (byte)enumSponsorChainMissionFailReason.NOT_ALL_CLEAR
				: mission.status == (byte)eMissionStatus.COMPLTE_RECEIVE ? (byte)enumSponsorChainMissionFailReason.ALREADY_GET : (byte)0;
			if (fail != 0) {
				SC_ChainMissionRewardFail reply = Wire.New<SC_ChainMissionRewardFail>();
				reply.chain_mission_id = msg.chain_mission_id;
				reply.error_code = fail;
				s.Send(MSG_COMMAND.SC_CHAIN_MISSION_REWARD_FAIL, reply);
				return;
			}
			mission.status = (byte)eMissionStatus.COMPLTE_RECEIVE;
			Rewards.Grant(s, row.cmission_reword1, row.cmission_rewordrate1);
			CMission next = s.Server.Data.CMissions.Values.FirstOrDefault(r => r.cmission_id > row.cmission_id && !user.ChainMissions.Any(m => m.mission_id == r.cmission_id));
			if (next != null) {
				SC_AddChainMission added = Wire.New<SC_AddChainMission>();
				added.added_mission = NewChainMission(next.cmission_id);
				user.ChainMissions.Add(added.added_mission);
				s.Send(MSG_COMMAND.SC_ADD_CHAIN_MISSION, added);
			}
			SC_ChainMissionReward ok = Wire.New<SC_ChainMissionReward>();
			ok.chain_mission_id = mission.mission_id;
			ok.reward_type = (byte)(row.cmission_reword1 + 1);
			ok.reward_value = row.cmission_rewordrate1;
			s.Send(MSG_COMMAND.SC_CHAIN_MISSION_REWARD, ok);
			SC_ClearChainMission cleared = Wire.New<SC_ClearChainMission>();
			cleared.cleared_mission = mission;
			s.Send(MSG_COMMAND.SC_CLEAR_CHAIN_MISSION, cleared);
		}

		/// <summary>The reward of one cleared mission of a match (NOTFOUNDSID for a match the account hasn't), then SC_UPDATE_MATCH.</summary>
		static void OnMissionReward(Session s, CS_MissionReward msg)
		{
			BasicMatch match = s.User.Matches.FirstOrDefault(m => m.MatchId == msg.match_id);
			Mission row = null;
			int fail = match == null ? (int)eMissionRewardFailReason.NOTFOUNDSID
				: !s.Server.Data.Missions.TryGetValue(match.sMission.MissionId, out row) || msg.mission_index < 0 || msg.mission_index >= 3
					|| row.arMissionType[msg.mission_index] == eMissionType.NONE ? (int)eMissionRewardFailReason.NOTHAVEMISSION
				: RewardFail(match.sMission.MissionStatus[msg.mission_index]);
			if (fail != 0) {
				SC_MissionRewardFail reply = Wire.New<SC_MissionRewardFail>();
				reply.match_id = msg.match_id;
				reply.index = msg.mission_index;
				reply.fail_reason = fail;
				s.Send(MSG_COMMAND.SC_MISSION_REWARD_FAIL, reply);
				return;
			}
			SC_MissionReward ok = Wire.New<SC_MissionReward>();
			ok.match_id = match.MatchId;
			ok.mission_id = row.mission_id;
			ok.index = msg.mission_index;
			ok.reward_type = ClaimMatchMission(s, match, row, msg.mission_index);
			ok.reward_value = row.arMissionRewardRate[msg.mission_index];
			s.Send(MSG_COMMAND.SC_MISSION_REWARD, ok);
			SendMatch(s, match);
		}

		/// <summary>The rewards of every cleared mission of a match; NOTFOUNDSID for a match the account hasn't.</summary>
		static void OnMissionRewardAll(Session s, CS_MissionRewardAll msg)
		{
			BasicMatch match = s.User.Matches.FirstOrDefault(m => m.MatchId == msg.match_id);
			Mission row;
			if (match == null || !s.Server.Data.Missions.TryGetValue(match.sMission.MissionId, out row)) {
				SC_MissionRewardFail fail = Wire.New<SC_MissionRewardFail>();
				fail.match_id = msg.match_id;
				fail.fail_reason = (int)eMissionRewardFailReason.NOTFOUNDSID;
				s.Send(MSG_COMMAND.SC_MISSION_REWARD_FAIL, fail);
				return;
			}
			SC_MissionRewardAll reply = Wire.New<SC_MissionRewardAll>();
			reply.match_id = match.MatchId;
			for (int i = 0; i < 3; i++)
				if (match.sMission.MissionStatus[i] == (byte)eMissionStatus.COMPLTE) {
					reply.reward_type[i] = ClaimMatchMission(s, match, row, i);
					reply.reward_value[i] = row.arMissionRewardRate[i];
				}
			s.Send(MSG_COMMAND.SC_MISSION_REWARD_ALL, reply);
			SendMatch(s, match);
		}

		/// <summary>Marks the mission taken and gives its reward; returns the reward type as the replies carry it (eMissionRewardType + 1).</summary>
		static byte ClaimMatchMission(Session s, BasicMatch match, Mission row, int index)
		{
			match.sMission.MissionStatus[index] = (byte)eMissionStatus.COMPLTE_RECEIVE;
			Rewards.Grant(s, row.arMissionRewardType[index], row.arMissionRewardRate[index]);
			return (byte)(row.arMissionRewardType[index] + 1);
		}

		static void SendMatch(Session s, BasicMatch match)
		{
			SC_UpdateMatch update = Wire.New<SC_UpdateMatch>();
			update.updateMatch = match;
			s.Send(MSG_COMMAND.SC_UPDATE_MATCH, update);
		}
	}
}
