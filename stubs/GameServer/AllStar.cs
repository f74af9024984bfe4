// Stand-in for the game server; not the real server.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServerStandIn
{
	/// <summary>An all-star raid room: its RMatch at a raid level, the cards that joined it by position (0-9).</summary>
	public class AllStarRoom
	{
		public long Sid;
		public User Owner;
		public int MatchId, RaidLevel;
		public bool Hero;
		public DateTime Expire;
		/// <summary>0 open, 2 won, 3 lost (MenuAllStarRoomListItem's states).</summary>
		public byte Status;
		public readonly SortedDictionary<byte, (User User, BasicCard Card)> Slots = new SortedDictionary<byte, (User, BasicCard)>();
		public readonly Dictionary<User, byte> Reserved = new Dictionary<User, byte>();
		public readonly HashSet<User> Rewarded = new HashSet<User>();

		public bool Joined(User user) { return Slots.Values.Any(s => s.User == user); }
	}

	public partial class User
	{
		/// <summary>The powerful enemies found so far (the next one is the RMatch after them).</summary>
		public int RaidTurn;
	}

	/// <summary>
	/// The all-star raid (J28): CS_AllStarCreate, CS_AllStarList, CS_MyAllStar, CS_EnterRoom, CS_AllStarJoin,
	/// CS_AllStarJoinCancel, CS_AllStarMatchStart, CS_AllStarReward, CS_AllStarGetReward. A won league match of an
	/// account without a raid of its own finds a powerful enemy (SC_FLAG _AS_OPEN, the RMatch next in turn;
	/// _RaidLevel, the account's home level; _HERO_OPEN on a challenge match). Its creator places an ace and opens a
	/// room for RoomHours; other accounts each reserve the next free position on entering and join it with one
	/// card; the creator plays the raid with the cards joined. A won raid gives each member the match's reward card,
	/// the creator the hero card and the first three who joined the supporter card, all at the raid level.
	/// </summary>
	public static class AllStar
	{
		public const int RoomHours = 24;
		static readonly List<AllStarRoom> s_Rooms = new List<AllStarRoom>();
		static long s_NextSid = 1;

		public static void Register(Server server)
		{
			server.On<CS_AllStarCreate>(MSG_COMMAND.CS_ALLSTAR_CREATE, OnCreate);
			server.On<CS_AllStarList>(MSG_COMMAND.CS_ALLSTAR_LIST, OnList);
			server.On<CS_MyAllStar>(MSG_COMMAND.CS_MY_ALLSTAR, OnMyAllStar);
			server.On<CS_EnterRoom>(MSG_COMMAND.CS_ENTER_ROOM, OnEnterRoom);
			server.On<CS_AllStarJoin>(MSG_COMMAND.CS_ALLSTAR_JOIN, OnJoin);
			server.On<CS_AllStarJoinCancel>(MSG_COMMAND.CS_ALLSTAR_JOIN_CANCEL, (s, msg) => Find(msg.room_sid)?.Reserved.Remove(s.User));
			server.On<CS_AllStarMatchStart>(MSG_COMMAND.CS_ALLSTAR_MATCH_START, OnMatchStart);
			server.On<CS_AllStarReward>(MSG_COMMAND.CS_ALLSTAR_REWARD, OnReward);
			server.On<CS_AllStarGetReward>(MSG_COMMAND.CS_ALLSTAR_GET_REWARD, OnGetReward);
		}

		static AllStarRoom Find(long sid)
		{
			s_Rooms.RemoveAll(r => r.Status == 0 && r.Expire < DateTime.UtcNow);
			return s_Rooms.FirstOrDefault(r => r.Sid == sid);
		}

		/// <summary>The open room that the account created, or null.</summary>
		public static AllStarRoom MyRoom(User user)
		{
			return s_Rooms.FirstOrDefault(r => r.Owner == user && r.Status == 0 && r.Expire >= DateTime.UtcNow);
		}

		static void SendFlag(Session s, string id, string value)
		{
			SC_Flag msg = Wire.New<SC_Flag>();
			msg.szFlagId = Wire.Bytes(id, 20);
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(value ?? "");
			msg.isRemove = value == null;
			msg.ValueSize = bytes.Length;
			if (value == null)
				s.User.Flags.Remove(id);
			else
				s.User.Flags[id] = value;
			s.Send(MSG_COMMAND.SC_FLAG, msg, new[] { bytes });
		}

		/// <summary>
		/// After a won league match (see the class): the powerful enemy's flags, unless one is waiting or a room is
		/// open. The raids are the RMatchs whose reward is a card (the colosseum champion's is GP).
		/// </summary>
		public static void AfterWin(Session s, Match match)
		{
			User user = s.User;
			List<RMatch> raids = s.Server.Data.RMatchs.Values.Where(r => s.Server.Data.Characters.ContainsKey(r.match_reward)).OrderBy(r => r.match_id).ToList();
			if (raids.Count == 0 || user.Flags.ContainsKey("_AS_OPEN") || MyRoom(user) != null)
				return;
			SendFlag(s, "_AS_OPEN", raids[user.RaidTurn++ % raids.Count].match_id.ToString());
			SendFlag(s, "_RaidLevel", user.HomeLv.ToString());
			if (match is HMatch)
				SendFlag(s, "_HERO_OPEN", "1");
		}

		/// <summary>Opens a room of a waiting powerful enemy with the creator's card (the flags go); the room answers.</summary>
		public static AllStarRoom Create(User user, BasicCard card, byte pos)
		{
			var room = new AllStarRoom {
				Sid = s_NextSid++, Owner = user, MatchId = int.Parse(user.Flags["_AS_OPEN"]),
				RaidLevel = int.Parse(user.Flags.GetValueOrDefault("_RaidLevel", "1")), Hero = user.Flags.ContainsKey("_HERO_OPEN"),
				Expire = DateTime.UtcNow.AddHours(RoomHours),
			};
			room.Slots[pos] = (user, card);
			s_Rooms.Add(room);
			return room;
		}

		static BasicAllStarRoomInfo RoomInfo(AllStarRoom room, User user)
		{
			BasicAllStarRoomInfo info = Wire.New<BasicAllStarRoomInfo>();
			info.room_sid = room.Sid;
			info.join_count = room.Slots.Count;
			info.match_id = room.MatchId;
			info.room_status = room.Status;
			info.expire_remain_time = (uint)Math.Max(0, (room.Expire - DateTime.UtcNow).TotalSeconds);
			var mine = room.Slots.Values.FirstOrDefault(v => v.User == user);
			info.my_card_id = mine.User != null ? mine.Card.iId : 0;
			info.my_join_status = (byte)(mine.User != null ? 1 : 0);
			return info;
		}

		/// <summary>Without a powerful enemy waiting or with an unknown card nothing is made; else the room and no more flags.</summary>
		static void OnCreate(Session s, CS_AllStarCreate msg)
		{
			User user = s.User;
			BasicCard card = user.GetCard(msg.using_card);
			if (!user.Flags.ContainsKey("_AS_OPEN") || card.iHandle == 0 || MyRoom(user) != null)
				return;
			AllStarRoom room = Create(user, card, msg.join_pos);
			foreach (string flag in new[] { "_AS_OPEN", "_RaidLevel", "_HERO_OPEN" })
				if (user.Flags.ContainsKey(flag))
					SendFlag(s, flag, null);
			SC_AllStarCreate reply = Wire.New<SC_AllStarCreate>();
			reply.my_room_info = RoomInfo(room, user);
			s.Send(MSG_COMMAND.SC_ALLSTAR_CREATE, reply);
		}

		/// <summary>The other accounts' open rooms and the rooms that the account was in (its own included).</summary>
		static void OnList(Session s, CS_AllStarList msg)
		{
			Find(0);
			List<BasicAllStarRoomInfo> rooms = s_Rooms.Where(r => r.Status == 0 && r.Owner != s.User || r.Joined(s.User))
				.Select(r => RoomInfo(r, s.User)).ToList();
			SC_AllStarList reply = Wire.New<SC_AllStarList>();
			reply.count = rooms.Count;
			s.Send(MSG_COMMAND.SC_ALLSTAR_LIST, reply, rooms);
		}

		static void OnMyAllStar(Session s, CS_MyAllStar msg)
		{
			Find(0);
			AllStarRoom room = MyRoom(s.User);
			SC_MyAllStar reply = Wire.New<SC_MyAllStar>();
			reply.total_other_room_cnt = s_Rooms.Count(r => r.Status == 0 && r.Owner != s.User);
			if (room != null) {
				reply.room_sid = room.Sid;
				reply.my_room_join_cnt = (byte)room.Slots.Count;
				reply.remain_time = (uint)(room.Expire - DateTime.UtcNow).TotalSeconds;
				reply.match_id = room.MatchId;
				reply.raid_level = (byte)room.RaidLevel;
			}
			s.Send(MSG_COMMAND.SC_MY_ALLSTAR, reply);
		}

		static BasicAllStarSlotInfo SlotInfo(AllStarRoom room, byte pos)
		{
			var (user, card) = room.Slots[pos];
			BasicAllStarSlotInfo info = Wire.New<BasicAllStarSlotInfo>();
			info.joined_pos = pos;
			info.joined_status = 1;
			info.passive_lv = (byte[])card.iPassiveLv.Clone();
			info.card_id = card.iId;
			info.user_handle = user.Handle;
			info.card_lv = card.iLv;
			info.is_owner_card = (byte)(user == room.Owner ? 1 : 0);
			info.nickname = Wire.Bytes(user.NickName, 40);
			return info;
		}

		/// <summary>
		/// The room's cards. Flag 0 (a member to be) reserves the first free position for the account
		/// (my_reservation_index, -1 when full or already in); flag 1 is the creator's look before the match.
		/// </summary>
		static void OnEnterRoom(Session s, CS_EnterRoom msg)
		{
			AllStarRoom room = Find(msg.room_sid);
			SC_EnterRoom reply = Wire.New<SC_EnterRoom>();
			reply.room_sid = msg.room_sid;
			reply.flag = msg.flag;
			reply.my_reservation_index = -1;
			if (room == null) {
				s.Send(MSG_COMMAND.SC_ENTER_ROOM, reply);
				return;
			}
			if (msg.flag == 0 && room.Status == 0 && !room.Joined(s.User)) {
				byte free = Enumerable.Range(0, 10).Select(i => (byte)i)
					.FirstOrDefault(i => !room.Slots.ContainsKey(i) && !room.Reserved.Where(r => r.Key != s.User).Any(r => r.Value == i), (byte)255);
				if (free != 255)
					reply.my_reservation_index = room.Reserved[s.User] = free;
			}
			reply.hero_open = (byte)(room.Hero ? 1 : 0);
			reply.raid_level = (byte)room.RaidLevel;
			reply.match_id = room.MatchId;
			reply.count = room.Slots.Count;
			s.Send(MSG_COMMAND.SC_ENTER_ROOM, reply, room.Slots.Keys.Select(pos => SlotInfo(room, pos)).ToList());
		}

		/// <summary>Joins with the card at the reserved position; SC_ALLSTAR_JOIN_FAIL 1 without a reservation or card.</summary>
		static void OnJoin(Session s, CS_AllStarJoin msg)
		{
			AllStarRoom room = Find(msg.room_sid);
			BasicCard card = s.User.GetCard(msg.card_sid);
			byte pos;
			if (room == null || room.Status != 0 || card.iHandle == 0 || !room.Reserved.TryGetValue(s.User, out pos) || pos != msg.reserved_join_pos) {
				SC_AllStarJoinFail fail = Wire.New<SC_AllStarJoinFail>();
				fail.error_code = 1;
				s.Send(MSG_COMMAND.SC_ALLSTAR_JOIN_FAIL, fail);
				return;
			}
			room.Reserved.Remove(s.User);
			room.Slots[pos] = (s.User, card);
			SC_AllStarJoin reply = Wire.New<SC_AllStarJoin>();
			reply.room_sid = room.Sid;
			reply.joined_info = SlotInfo(room, pos);
			s.Send(MSG_COMMAND.SC_ALLSTAR_JOIN, reply);
		}

		/// <summary>
		/// The creator's start of its open room: error 1 without the stamina, 2 for another room or match. Takes the
		/// stamina; the match's reward card at the raid level is what a win gives.
		/// </summary>
		static void OnMatchStart(Session s, CS_AllStarMatchStart msg)
		{
			User user = s.User;
			AllStarRoom room = MyRoom(user);
			RMatch match = room == null ? null : s.Server.Data.RMatchs.GetValueOrDefault(room.MatchId);
			byte error = (byte)(room == null || room.Sid != msg.room_sid || room.MatchId != msg.match_id || match == null ? 2
				: match.match_req_st > user.Stamina.Current ? 1 : 0);
			if (error != 0) {
				SC_AllStarMatchStartFail fail = Wire.New<SC_AllStarMatchStartFail>();
				fail.room_sid = msg.room_sid;
				fail.error_code = error;
				s.Send(MSG_COMMAND.SC_ALLSTAR_MATCH_START_FAIL, fail);
				return;
			}
			user.Stamina.Value -= match.match_req_st;
			Rewards.SendSTSP(s);
			SC_AllStarMatchStart reply = Wire.New<SC_AllStarMatchStart>();
			reply.room_sid = room.Sid;
			reply.match_id = room.MatchId;
			reply.reward_card_id[0] = match.match_reward;
			reply.reward_card_lv[0] = room.RaidLevel;
			reply.isnewcard[0] = (byte)(user.Cards.Any(c => c.iId == match.match_reward) ? 0 : 1);
			s.Send(MSG_COMMAND.SC_ALLSTAR_MATCH_START, reply);
		}

		/// <summary>
		/// The result of the creator's raid (CS_MatchComplete of the room's match, as the battle sends it): the room
		/// is won or lost, SC_ALLSTAR_MATCH_COMPLETE, then SC_MATCH_COMPLETE with the score (the raid's rewards are
		/// the room's). False when the account has no such raid.
		/// </summary>
		public static bool Complete(Session s, CS_MatchComplete msg)
		{
			AllStarRoom room = MyRoom(s.User);
			if (room == null || room.MatchId != msg.match_id)
				return false;
			room.Status = (byte)(msg.point > msg.lose_point ? 2 : 3);
			// A won raid of level 50 and up goes into its members' histories (ProfileHistoryItem's levels).
			if (room.Status == 2 && room.RaidLevel >= 50)
				foreach (User member in room.Slots.Values.Select(v => v.User).Distinct())
					Social.AddHistory(member, room.RaidLevel >= 150 ? eHISTORY.RAID_LV150 : room.RaidLevel >= 100 ? eHISTORY.RAID_LV100 : eHISTORY.RAID_LV50, room.MatchId);
			SC_AllStarMatchComplete done = Wire.New<SC_AllStarMatchComplete>();
			done.room_sid = room.Sid;
			done.match_id = room.MatchId;
			s.Send(MSG_COMMAND.SC_ALLSTAR_MATCH_COMPLETE, done);
			SC_MatchComplete reply = Wire.New<SC_MatchComplete>();
			reply.match_id = msg.match_id;
			reply.point = msg.point;
			reply.lose_point = msg.lose_point;
			reply.score = msg.score;
			s.Send(MSG_COMMAND.SC_MATCH_COMPLETE, reply);
			return true;
		}

		/// <summary>The won raids that the account was in.</summary>
		public static int Won(User user)
		{
			return s_Rooms.Count(r => r.Status == 2 && r.Joined(user));
		}

		static List<User> Contributors(AllStarRoom room)
		{
			return room.Slots.Values.Select(v => v.User).Where(u => u != room.Owner).Take(3).ToList();
		}

		/// <summary>The rewards of a won room (see the class), nothing for a lost or open one.</summary>
		static void OnReward(Session s, CS_AllStarReward msg)
		{
			AllStarRoom room = Find(msg.room_sid);
			RMatch match = room == null ? null : s.Server.Data.RMatchs.GetValueOrDefault(room.MatchId);
			SC_AllStarReward reply = Wire.New<SC_AllStarReward>();
			reply.room_sid = msg.room_sid;
			if (room != null && room.Status == 2 && match != null) {
				reply.main_reward_card_id = match.match_reward;
				reply.main_reward_card_lv = (ushort)room.RaidLevel;
				reply.creator_reward_card_id = match.match_hero;
				reply.creator_reward_card_lv = (ushort)room.RaidLevel;
				List<User> contributors = Contributors(room);
				for (int i = 0; i < contributors.Count; i++) {
					var slot = room.Slots.First(v => v.Value.User == contributors[i]);
					reply.cont[i].rank = (byte)(i + 1);
					reply.cont[i].user_handle = contributors[i].Handle;
					reply.cont[i].lv = contributors[i].HomeLv;
					reply.cont[i].prev_joined_pos = slot.Key;
					reply.cont[i].joined_card_id = slot.Value.Card.iId;
					reply.cont[i].nickname = Wire.Bytes(contributors[i].NickName, 40);
					reply.cont[i].contribution_reward_card_id = match.match_supporter;
					reply.cont[i].contribution_reward_card_lv = (ushort)room.RaidLevel;
				}
			}
			s.Send(MSG_COMMAND.SC_ALLSTAR_REWARD, reply);
		}

		/// <summary>Gives the member's rewards of a won room once (SC_CARD each); error 1 otherwise.</summary>
		static void OnGetReward(Session s, CS_AllStarGetReward msg)
		{
			User user = s.User;
			AllStarRoom room = Find(msg.room_sid);
			RMatch match = room == null ? null : s.Server.Data.RMatchs.GetValueOrDefault(room.MatchId);
			SC_AllStarGetReward reply = Wire.New<SC_AllStarGetReward>();
			if (room == null || room.Status != 2 || match == null || !room.Joined(user) || !room.Rewarded.Add(user)) {
				reply.error_code = 1;
				s.Send(MSG_COMMAND.SC_ALLSTAR_GET_REWARD, reply);
				return;
			}
			Func<int, (int, ushort, byte)> give = id => {
				byte isNew = (byte)(user.Cards.Any(c => c.iId == id) ? 0 : 1);
				BasicCard card = s.Server.Accounts.NewCard(id);
				card.iLv = (ushort)room.RaidLevel;
				card.iMaxExp = NumValCalculator.CalcReqExp(card.iLv, s.Server.Data.Characters[id]);
				user.Cards.Add(card);
				Social.CardGot(s.Server.Data, user, id);
				SC_Card cardMsg = Wire.New<SC_Card>();
				cardMsg.card = card;
				s.Send(MSG_COMMAND.SC_CARD, cardMsg);
				return (id, card.iLv, isNew);
			};
			(reply.get_card_main_reward, reply.get_card_lv_main_reward, reply.get_isnewcard) = give(match.match_reward);
			if (user == room.Owner)
				(reply.creator_card_reward, reply.creator_card_reward_lv, reply.create_isnewcard) = give(match.match_hero);
			if (Contributors(room).Contains(user))
				(reply.contribution_card_reward, reply.contribution_card_reward_lv, reply.contribution_isnewcard) = give(match.match_supporter);
			s.Send(MSG_COMMAND.SC_ALLSTAR_GET_REWARD, reply);
		}
	}
}
