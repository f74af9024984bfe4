// Stand-in for the game server; not the real server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace GameServerStandIn
{
	/// <summary>The master data tables the server reads: the client's XML files, through the game's own row classes.</summary>
	public partial class MasterData
	{
		public readonly string Dir;
		public readonly Dictionary<int, Character> Characters;
		public readonly Dictionary<int, Rank> Ranks;

		public MasterData(string dir)
		{
			Dir = dir;
			Characters = Load<Character, Characters, int>("Characters");
			Ranks = Load<Rank, Ranks, int>("Ranks");
		}

		/// <summary>Reads DB/table.xml as DBManager does (XmlSerializer of the list class; the first row of a key wins).</summary>
		public Dictionary<K, T> Load<T, Ts, K>(string table) where T : IData<K> where Ts : IDataList<T, K>
		{
			var rows = new Dictionary<K, T>();
			string path = Path.Combine(Dir, table + ".xml");
			if (!File.Exists(path)) {
				Server.Log("missing master data " + path);
				return rows;
			}
			using (Stream file = File.OpenRead(path))
				foreach (T row in ((Ts)new XmlSerializer(typeof(Ts)).Deserialize(file)).DataList)
					rows.TryAdd(row.Key, row);
			return rows;
		}

		/// <summary>src/Resources/DB, looked for above the current folder and above the program's folder.</summary>
		public static string FindDefaultDir()
		{
			foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent) {
					string db = Path.Combine(dir.FullName, "src", "Resources", "DB");
					if (Directory.Exists(db))
						return db;
				}
			return Path.Combine("src", "Resources", "DB");
		}
	}

	/// <summary>
	/// A value that rises by one every IntervalMs up to Max (stamina, spirit, globes), counted from Since. The
	/// client counts the time to the next point in milliseconds (PlayerAssetManager's refill constants).
	/// </summary>
	public class Meter
	{
		public int Value, Max, IntervalMs;
		public DateTime Since = DateTime.UtcNow;

		public Meter(int value, int max, int intervalMs)
		{
			Value = value;
			Max = max;
			IntervalMs = intervalMs;
		}

		public int Current { get { Update(); return Value; } }

		public int RemainMs
		{
			get {
				Update();
				return Value >= Max ? 0 : IntervalMs - (int)(DateTime.UtcNow - Since).TotalMilliseconds;
			}
		}

		public void Update()
		{
			DateTime now = DateTime.UtcNow;
			int points = Value >= Max ? 0 : (int)((now - Since).TotalMilliseconds / IntervalMs);
			Value = Math.Min(Max, Value + points);
			Since = Value >= Max ? now : Since.AddMilliseconds((double)points * IntervalMs);
		}
	}

	/// <summary>One account, as the server keeps it.</summary>
	public partial class User
	{
		public string Id;
		public int Handle;
		public string NickName = string.Empty;
		/// <summary>Tutorial step; 0 = not started (MenuMain starts it at step 1), TutorialManager.c_nCompleteStep = done.</summary>
		public ushort Tutorial;
		/// <summary>Starter side picked in the tutorial (CS_DefaultCard): 0 none yet, 1 left, 2 right.</summary>
		public byte DefaultCard;
		public long Gold, Stone, BuddyPoint, GP;
		public ushort HomeLv = 1, MaxInven, Cost, MaxFriend;
		public uint HomeExp, HomeMaxExp;
		public Meter Stamina, Spirit, Globe;
		public byte ContinuousLogin;
		public DateTime LastLogin;
		/// <summary>Account.etc; etc[0] == 0 means the beginner package was not bought.</summary>
		public byte[] Etc = new byte[4];
		public List<BasicCard> Cards = new List<BasicCard>();
		/// <summary>Teams by server team id 0-4 (the client's team 1-5).</summary>
		public SortedDictionary<int, Team> Teams = new SortedDictionary<int, Team>();
		public int MainTeamIndex;
		public long SupportCard;
		public List<BasicMatch> Matches = new List<BasicMatch>();
		public Manager[] Managers = new Manager[3];
		public List<BasicChainMission> ChainMissions = new List<BasicChainMission>();
		public BasicSponsorMission DailySponsor = Wire.New<BasicSponsorMission>(), SeasonSponsor = Wire.New<BasicSponsorMission>();
		/// <summary>The package offered in MAIN (SC_CASH_LIST.package); 0 = none.</summary>
		public int CashPackage;
		/// <summary>Server flags, sent as SC_FLAG after SC_ALL_BASIC_DATA.</summary>
		public Dictionary<string, string> Flags = new Dictionary<string, string>();
		/// <summary>The connection logged in as this account, or null.</summary>
		public Session Session;

		public Account ToAccount()
		{
			Account a = Wire.New<Account>();
			a.strAccountId = Wire.Bytes(Id, 20);
			a.strNickName = Wire.Bytes(NickName, 40);
			a.iUserHandle = Handle;
			a.iStamina = Stamina.Current;
			a.iMaxStamina = Stamina.Max;
			a.stamimna_remain_next_refill_time = Stamina.RemainMs;
			a.iSpirit = Spirit.Current;
			a.iMaxSpirit = Spirit.Max;
			a.spirit_remain_next_refill_time = Spirit.RemainMs;
			a.iGlobe = Globe.Current;
			a.globe_remain_next_refill_time = Globe.RemainMs;
			a.iStone = Stone;
			a.iGold = Gold;
			a.iBuddyPoint = BuddyPoint;
			a.iGP = GP;
			a.iHomeLv = HomeLv;
			a.iHomeExp = HomeExp;
			a.iHomeMaxExp = HomeMaxExp;
			a.iMaxInven = MaxInven;
			a.iCost = Cost;
			a.iMaxFriend = MaxFriend;
			a.iContinueityLogin = ContinuousLogin;
			a.iTutorial = Tutorial;
			a.iDefaultCard = DefaultCard;
			a.etc = (byte[])Etc.Clone();
			a.iMaxScore = MaxScore;
			int[] league = Leagues.GetValueOrDefault(LeagueChapter) ?? new int[4];
			a.iLeague_Result_My = league[0];
			a.iLeague_Result_T1 = league[1];
			a.iLeague_Result_T2 = league[2];
			a.iLeague_Result_T3 = league[3];
			a.iGachaTicket = GachaTicket;
			a.iGachaSavedPoint = GachaSavedPoint;
			return a;
		}

		public BasicCard GetCard(long handle)
		{
			return Cards.FirstOrDefault(card => card.iHandle == handle);
		}
	}

	/// <summary>The accounts, in memory only; an unknown id gets a new account.</summary>
	public class AccountStore
	{
		public const long StartGold = 10000;
		public const long StartStone = 0;
		public const ushort StartMaxInven = 100;

		readonly MasterData m_Data;
		readonly Dictionary<string, User> m_Users = new Dictionary<string, User>();
		int m_NextUserHandle = 1001;
		long m_NextCardHandle = 1;

		public AccountStore(MasterData data)
		{
			m_Data = data;
		}

		public IEnumerable<User> All { get { return m_Users.Values; } }

		public User Find(string id)
		{
			User user;
			m_Users.TryGetValue(id, out user);
			return user;
		}

		public void Remove(string id)
		{
			m_Users.Remove(id);
		}

		/// <summary>The account goes on under another id (a guest bound to a hub uid).</summary>
		public void Rename(User user, string id)
		{
			m_Users.Remove(user.Id);
			user.Id = id;
			m_Users[id] = user;
		}

		public User FindByNickName(string nickName)
		{
			return m_Users.Values.FirstOrDefault(user => string.Equals(user.NickName, nickName, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// A new account: no nickname, tutorial not started, no starter side, home level 1 with the limits of rank 1
		/// (Ranks.xml), stamina, spirit and globes full, the starting gold and cash, the first league chapter open, no cards, teams or
		/// missions yet (the tutorial's starter pick, CS_DefaultCard, brings the first cards and team).
		/// </summary>
		public User Create(string id)
		{
			Rank rank = m_Data.Ranks[1];
			var user = new User {
				Id = id,
				Handle = m_NextUserHandle++,
				Gold = StartGold,
				Stone = StartStone,
				MaxInven = StartMaxInven,
				Cost = (ushort)rank.Pl_Max_Cost,
				MaxFriend = (ushort)rank.Pl_Max_Friend,
				HomeMaxExp = (uint)rank.Pl_Req_Exp,
				Stamina = new Meter(rank.Pl_Max_St, rank.Pl_Max_St, PlayerAssetManager.c_nSTRefillTime),
				Spirit = new Meter(rank.Pl_Max_Sp, rank.Pl_Max_Sp, PlayerAssetManager.c_nBPRefillTime),
				Globe = new Meter(PlayerAssetManager.c_nMaxGlobe, PlayerAssetManager.c_nMaxGlobe, PlayerAssetManager.c_nGlobeRefillTime),
			};
			MatchPlay.OpenFirstLeague(m_Data, user);
			m_Users.Add(id, user);
			Server.Log("new account " + id);
			return user;
		}

		/// <summary>
		/// A new level-1 card of a Characters.xml id, as the client computes one: exp 0, max exp
		/// NumValCalculator.CalcReqExp(1), skill level 1 (InvenCard reads limit break = iSkillLv - 1), first
		/// specialisation level 1 (InvenCard.SetSpecializeLv's minimum), no plus counts or spirit stones.
		/// </summary>
		public BasicCard NewCard(int characterId)
		{
			BasicCard card = Wire.New<BasicCard>();
			card.iHandle = m_NextCardHandle++;
			card.iId = characterId;
			card.iLv = 1;
			card.iMaxExp = NumValCalculator.CalcReqExp(1, m_Data.Characters[characterId]);
			card.iSkillLv = 1;
			card.iPassiveLv[0] = 1;
			return card;
		}

		public eChPosition PositionOf(int characterId)
		{
			return m_Data.Characters[characterId].Ch_Position;
		}
	}
}
