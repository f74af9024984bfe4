// Stand-in for the game server; not the real server.
using System;
using System.Reflection;

namespace GameServerStandIn
{
	/// <summary>Login and session: CS_Login, CS_DummyLogin, CS_SponsorList, CS_SetNickName, CS_RequestSTSP, CS_DefaultCard.</summary>
	public static class Login
	{
		/// <summary>Shortest and longest nickname in characters, as the prompt says (ui_nickname_nickname_input: 2~8자).</summary>
		public const int MinNickNameLength = 2, MaxNickNameLength = 8;

		public static void Register(Server server)
		{
			server.On<CS_Login>(MSG_COMMAND.CS_LOGIN, OnLogin, false);
			server.On<CS_DummyLogin>(MSG_COMMAND.CS_DUMMY_LOGIN, OnDummyLogin, false);
			server.On<CS_SponsorList>(MSG_COMMAND.CS_SPONSOR_LIST, OnSponsorList);
			server.On<CS_SetNickName>(MSG_COMMAND.CS_SET_NICKNAME, OnSetNickName);
			server.On<CS_RequestSTSP>(MSG_COMMAND.CS_REQUEST_STSP, OnRequestSTSP);
			server.On<CS_DefaultCard>(MSG_COMMAND.CS_DEFAULT_CARD, OnDefaultCard);
		}

		/// <summary>
		/// Guest or hub id; a new id gets a new account. A connection already logged in with the id gets SC_DUP_LOGIN
		/// and loses the account. Then the seven replies the client waits for, SC_CHAIN_MISSION_LIST last, since
		/// its handler moves the login on (CS_SPONSOR_LIST, nickname box or notices). The day's login reward comes on the way.
		/// </summary>
		static void OnLogin(Session s, CS_Login msg)
		{
			string id = Wire.Text(msg.szID);
			SC_Login reply = Wire.New<SC_Login>();
			reply.szID = msg.szID;
			if (id.Length == 0) {
				reply.error_code = 1;
				s.Send(MSG_COMMAND.SC_LOGIN, reply);
				return;
			}
			User user = s.Server.Accounts.Find(id) ?? s.Server.Accounts.Create(id);
			if (user.Session != null && user.Session != s) {
				user.Session.Send(MSG_COMMAND.SC_DUP_LOGIN, Wire.New<SC_Dup_Login>());
				user.Session.User = null;
			}
			Attach(s, user);
			int days = (DateTime.Now.Date - user.LastLogin.Date).Days;
			user.ContinuousLogin = (byte)(days == 0 ? user.ContinuousLogin : days == 1 ? Math.Min(user.ContinuousLogin + 1, 255) : 1);
			user.LastLogin = DateTime.Now;

			reply.result = 1;
			s.Send(MSG_COMMAND.SC_LOGIN, reply);

			SC_AllBasicData basic = Wire.New<SC_AllBasicData>();
			basic.accountInfo = user.ToAccount();
			basic.card_count = user.Cards.Count;
			s.Send(MSG_COMMAND.SC_ALL_BASIC_DATA, basic, user.Cards);

			foreach (var flag in user.Flags) {
				SC_Flag flagMsg = Wire.New<SC_Flag>();
				flagMsg.szFlagId = Wire.Bytes(flag.Key, 20);
				byte[] value = System.Text.Encoding.UTF8.GetBytes(flag.Value);
				flagMsg.ValueSize = value.Length;
				s.Send(MSG_COMMAND.SC_FLAG, flagMsg, new[] { value });
			}

			SC_AllTeamData teams = Wire.New<SC_AllTeamData>();
			teams.support_card_sid = user.SupportCard;
			teams.main_team_index = user.MainTeamIndex;
			teams.TeamCount = user.Teams.Count;
			s.Send(MSG_COMMAND.SC_ALL_TEAM_DATA, teams, user.Teams.Values);

			SC_AllNormalMatch matches = Wire.New<SC_AllNormalMatch>();
			matches.match_count = user.Matches.Count;
			s.Send(MSG_COMMAND.SC_ALL_NORMAL_MATCH, matches, user.Matches);

			SC_UpdateManager managers = Wire.New<SC_UpdateManager>();
			managers.updated_manager = user.ManagerList();
			s.Send(MSG_COMMAND.SC_UPDATE_MANAGER, managers);
			Cards.SendItemCount(s);

			Rewards.DailyEvent(s);

			Shop.SendLoginData(s, user);

			MissionPlay.Assign(s.Server.Data, user);
			SC_ChainMissionList chain = Wire.New<SC_ChainMissionList>();
			chain.chain_mission_count = user.ChainMissions.Count;
			s.Send(MSG_COMMAND.SC_CHAIN_MISSION_LIST, chain, user.ChainMissions);
			Social.SendCounts(user);
		}

		/// <summary>Silent reconnect (szID is the account id): resumes the login of a known account, result 1.</summary>
		static void OnDummyLogin(Session s, CS_DummyLogin msg)
		{
			User user = s.Server.Accounts.Find(Wire.Text(msg.szID));
			SC_DummyLogin reply = Wire.New<SC_DummyLogin>();
			reply.szID = msg.szID;
			if (user != null) {
				if (user.Session != null && user.Session != s)
					user.Session.User = null;
				Attach(s, user);
				reply.result = 1;
			}
			s.Send(MSG_COMMAND.SC_DUMMY_LOGIN, reply);
		}

		static void Attach(Session s, User user)
		{
			if (s.User != null && s.User != user && s.User.Session == s)
				s.User.Session = null;
			s.User = user;
			user.Session = s;
		}

		/// <summary>The daily and season sponsor missions; a season is a calendar month (UTC).</summary>
		static void OnSponsorList(Session s, CS_SponsorList msg)
		{
			DateTime now = DateTime.UtcNow;
			var start = new DateTime(now.Year, now.Month, 1, 0, 0, 0, DateTimeKind.Utc);
			SC_SponsorList reply = Wire.New<SC_SponsorList>();
			reply.daily = s.User.DailySponsor;
			reply.season = s.User.SeasonSponsor;
			reply.season_total_second = (int)(start.AddMonths(1) - start).TotalSeconds;
			reply.season_remain_second = (int)(start.AddMonths(1) - now).TotalSeconds;
			s.Send(MSG_COMMAND.SC_SPONSOR_LIST, reply);
		}

		/// <summary>
		/// Result codes as LoginManager.OpenErrorBox shows them: 1 empty, 2 shorter or longer than the prompt says, 4 taken, 6 referrer not found;
		/// 0 stores the nickname.
		/// </summary>
		static void OnSetNickName(Session s, CS_SetNickName msg)
		{
			string nickName = Wire.Text(msg.nickname);
			string recommend = Wire.Text(msg.recommend);
			User holder = s.Server.Accounts.FindByNickName(nickName);
			int result = nickName.Trim().Length == 0 ? 1
				: nickName.Length < MinNickNameLength || nickName.Length > MaxNickNameLength ? 2
				: holder != null && holder != s.User ? 4
				: recommend.Length > 0 && s.Server.Accounts.FindByNickName(recommend) == null ? 6
				: 0;
			if (result == 0) {
				s.User.NickName = nickName;
				Social.Referred(s.Server, s.User, recommend);
			}
			SC_SetNickName reply = Wire.New<SC_SetNickName>();
			reply.nickname = msg.nickname;
			reply.result = result;
			s.Send(MSG_COMMAND.SC_SET_NICKNAME, reply);
		}

		static void OnRequestSTSP(Session s, CS_RequestSTSP msg)
		{
			User user = s.User;
			SC_RequestSTSP reply = Wire.New<SC_RequestSTSP>();
			reply.stamina = user.Stamina.Current;
			reply.max_stamina = user.Stamina.Max;
			reply.stamimna_remain_next_refill_time = user.Stamina.RemainMs;
			reply.spirit = user.Spirit.Current;
			reply.max_spirit = user.Spirit.Max;
			reply.spirit_remain_next_refill_time = user.Spirit.RemainMs;
			s.Send(MSG_COMMAND.SC_REQUEST_STSP, reply);
		}

		/// <summary>
		/// The tutorial's starter pick (TP_CharacterSelect, index 1 left, 2 right). The first pick gives the side's
		/// starter cards (SC_CARD) and team 1 (SC_UPDATE_TEAM). Then SC_DEFAULT_CARD result 0 (the tutorial's next step).
		/// </summary>
		/// <summary>
		/// The side's main character and its three members as cards, the main one deployed in team 1 as its ace; the
		/// members stay undeployed for the formation steps.
		/// </summary>
		public static void GiveStarter(AccountStore accounts, User user, int index)
		{
			string side = index == 2 ? "Right" : "Left";
			foreach (string name in new[] { "CharId", "Sub0Id", "Sub1Id", "Sub2Id" }) {
				FieldInfo field = typeof(TP_CharacterSelect).GetField("c_n" + side + name, BindingFlags.NonPublic | BindingFlags.Static);
				user.Cards.Add(accounts.NewCard((int)field.GetRawConstantValue()));
			}
			BasicCard main = user.Cards[user.Cards.Count - 4];
			eChPosition pos = accounts.PositionOf(main.iId);
			Team team = Wire.New<Team>();
			team.iAceIndex = (sbyte)(pos == eChPosition.GK ? 9 : ((int)pos - 1) * 3);
			team.iCardHandle[team.iAceIndex] = main.iHandle;
			user.Teams[0] = team;
		}

		static void OnDefaultCard(Session s, CS_DefaultCard msg)
		{
			User user = s.User;
			if (user.DefaultCard == 0) {
				int first = user.Cards.Count;
				GiveStarter(s.Server.Accounts, user, msg.index);
				foreach (BasicCard card in user.Cards.GetRange(first, user.Cards.Count - first)) {
					SC_Card cardMsg = Wire.New<SC_Card>();
					cardMsg.card = card;
					s.Send(MSG_COMMAND.SC_CARD, cardMsg);
				}
				SC_UpdateTeam teamMsg = Wire.New<SC_UpdateTeam>();
				teamMsg.isMainTeam = 1;
				teamMsg.updated_team = user.Teams[0];
				s.Send(MSG_COMMAND.SC_UPDATE_TEAM, teamMsg);
			}
			user.DefaultCard = (byte)msg.index;
			SC_DefaultCard reply = Wire.New<SC_DefaultCard>();
			reply.index = msg.index;
			s.Send(MSG_COMMAND.SC_DEFAULT_CARD, reply);
		}
	}
}
