// Stand-in for the game server; not the real server.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServerStandIn
{
	/// <summary>The gacha and the managers: CS_Gacha_Page, CS_Gacha, CS_UpdateManager, CS_UseSkill.</summary>
	public static class Gacha
	{
		/// <summary>Saved points a paid card adds; GachaSceneTab.GachaFullSavedPoint of them buy one mileage draw.</summary>
		public const int SavedPointPerCard = 10;

		static readonly Random Rng = new Random();

		public static void Register(Server server)
		{
			server.On<CS_Gacha_Page>(MSG_COMMAND.CS_GACHA_PAGE, OnGachaPage);
			server.On<CS_Gacha>(MSG_COMMAND.CS_GACHA, OnGacha);
			server.On<CS_UpdateManager>(MSG_COMMAND.CS_UPDATE_MANAGER, OnUpdateManager);
			server.On<CS_UseSkill>(MSG_COMMAND.CS_USE_SKILL, OnUseSkill);
		}

		/// <summary>
		/// The event of the week (a season of GachaScenePanel.SeasonTermSec from Monday 00:00 UTC): its GachaEvents.xml
		/// row in turn, the friend draw's manager, the time to its end and to the next free draws.
		/// </summary>
		static void OnGachaPage(Session s, CS_Gacha_Page msg)
		{
			long seconds = (long)(DateTime.UtcNow - SeasonStart).TotalSeconds;
			List<Character> managers = s.Server.Data.Managers;
			SC_Gacha_Page reply = Wire.New<SC_Gacha_Page>();
			reply.index = WeekEvent(s.Server.Data).Gacha_id;
			reply.event_manager = managers[(int)(seconds / GachaScenePanel.SeasonTermSec % managers.Count)].Ch_ID;
			reply.remain_second = (int)(GachaScenePanel.SeasonTermSec - seconds % GachaScenePanel.SeasonTermSec);
			reply.premium_free_remain_second = Remain(s.User.FreeGachaTime);
			reply.buddypoint_free_remain_second = Remain(s.User.FreeFriendGachaTime);
			s.Send(MSG_COMMAND.SC_GACHA_PAGE, reply);
		}

		/// <summary>A Monday: the weekly seasons count from it.</summary>
		static readonly DateTime SeasonStart = new DateTime(2001, 1, 1);

		static GachaEvent WeekEvent(MasterData data)
		{
			List<GachaEvent> events = data.GachaEvents.Values.ToList();
			return events[(int)((long)(DateTime.UtcNow - SeasonStart).TotalSeconds / GachaScenePanel.SeasonTermSec % events.Count)];
		}

		static int Remain(DateTime time)
		{
			return Math.Max(0, (int)Math.Ceiling((time - DateTime.UtcNow).TotalSeconds));
		}

		/// <summary>
		/// One or ten cards from the tab's table (color 0: the week's event, else the element's GachaColors.xml row;
		/// the friend tab: the managers), paid as the type names: cash (SC_GACHA_FAIL 2 when short), friend points (3),
		/// a ticket, the saved points or the free draw of the page's timers (1 when not there). The tutorial's draw
		/// (type 1) is free once each time the tutorial saves the scout's step (STEP_GACHA1), which a resumed tutorial
		/// replays, and not after the tutorial has passed it.
		/// </summary>
		static void OnGacha(Session s, CS_Gacha msg)
		{
			User user = s.User;
			bool friend = msg.type == (int)CS_GachaType.FRIEND || msg.type == (int)CS_GachaType.FREEFRIEND;
			int fail = msg.count != 1 && msg.count != 10 ? 1 : 0;
			if (fail == 0 && msg.count == 10 && msg.type != (int)CS_GachaType.REAL && msg.type != (int)CS_GachaType.FRIEND)
				fail = 1;
			if (fail == 0)
				switch ((CS_GachaType)msg.type) {
				case CS_GachaType.REAL: fail = user.Stone < GachaSceneTab.GachaCashCost * msg.count ? 2 : 0; break;
				case CS_GachaType.FRIEND: fail = user.BuddyPoint < GachaSceneTab.GachaFPCost * msg.count ? 3 : 0; break;
				case CS_GachaType.SPECIAL: fail = user.GachaTicket < 1 ? 1 : 0; break;
				case CS_GachaType.SAVERARE: fail = user.GachaSavedPoint < GachaSceneTab.GachaFullSavedPoint ? 1 : 0; break;
				case CS_GachaType.FREERARE: fail = user.FreeGachaTime > DateTime.UtcNow ? 1 : 0; break;
				case CS_GachaType.FREEFRIEND: fail = user.FreeFriendGachaTime > DateTime.UtcNow ? 1 : 0; break;
				default: fail = msg.type == 1 && user.Tutorial == (int)eTutorialStep.STEP_GACHA1 && !user.TutorialDrawn ? 0 : 1; break;
				}
			List<int> pool = friend ? s.Server.Data.Managers.Select(c => c.Ch_ID).ToList() : Pool(s.Server.Data, msg.color);
			if (fail == 0 && pool.Count == 0)
				fail = 1;
			if (fail != 0) {
				SC_GachaFail failMsg = Wire.New<SC_GachaFail>();
				failMsg.result = fail;
				s.Send(MSG_COMMAND.SC_GACHA_FAIL, failMsg);
				return;
			}

			switch ((CS_GachaType)msg.type) {
			case CS_GachaType.REAL:
				user.Stone -= GachaSceneTab.GachaCashCost * msg.count;
				Rewards.SendMoney(s);
				user.GachaSavedPoint += SavedPointPerCard * msg.count;
				SendSavedPoint(s);
				break;
			case CS_GachaType.FRIEND:
				user.BuddyPoint -= GachaSceneTab.GachaFPCost * msg.count;
				SC_UpdateBuddyPoint fp = Wire.New<SC_UpdateBuddyPoint>();
				fp.buddy_point = user.BuddyPoint;
				s.Send(MSG_COMMAND.SC_UPDATE_BUDDY_POINT, fp);
				break;
			case CS_GachaType.SPECIAL:
				user.GachaTicket--;
				SC_UpdateGachaTicket ticket = Wire.New<SC_UpdateGachaTicket>();
				ticket.ticket = user.GachaTicket;
				s.Send(MSG_COMMAND.SC_UPDATE_GACHA_TICKET, ticket);
				break;
			case CS_GachaType.SAVERARE:
				user.GachaSavedPoint -= GachaSceneTab.GachaFullSavedPoint;
				SendSavedPoint(s);
				break;
			case CS_GachaType.FREERARE:
			case CS_GachaType.FREEFRIEND:
				if (friend)
					user.FreeFriendGachaTime = DateTime.UtcNow.AddSeconds(GachaScenePanel.FreeFriendGachaTermSec);
				else
					user.FreeGachaTime = DateTime.UtcNow.AddSeconds(GachaScenePanel.FreeGachaTermSec);
				SC_Gacha_Cooltime_Update cool = Wire.New<SC_Gacha_Cooltime_Update>();
				cool.premium_free_remain_second = Remain(user.FreeGachaTime);
				cool.buddypoint_free_remain_second = Remain(user.FreeFriendGachaTime);
				s.Send(MSG_COMMAND.SC_GACHA_COOLTIME_UPDATE, cool);
				break;
			default:
				user.TutorialDrawn = true;
				break;
			}
			Draw(s, pool, msg.count, (byte)(friend ? 2 : 0));
		}

		/// <summary>The card ids of a rare tab's table: color 0 the week's event (as the page names it), else the element's.</summary>
		static List<int> Pool(MasterData data, int color)
		{
			GachaEvent info = color == 0 ? WeekEvent(data) : data.GachaColors.Values.FirstOrDefault(c => (int)c.Gacha_Color == color);
			return info == null ? new List<int>() : data.GachaTable(info.Gacha_table);
		}

		/// <summary>
		/// Draws count cards, each row of the pool alike, with the server's random: each a new level-1 card (SC_CARD),
		/// new when the account held none of its character; then SC_GACHA of the given gacha_type.
		/// </summary>
		static void Draw(Session s, List<int> pool, int count, byte gachaType)
		{
			User user = s.User;
			SC_Gacha reply = Wire.New<SC_Gacha>();
			reply.gacha_type = gachaType;
			reply.count = count;
			for (int i = 0; i < count; i++) {
				int id = pool[Rng.Next(pool.Count)];
				reply.info[i].card_id = id;
				reply.info[i].isnewcard = (byte)(user.Cards.Any(c => c.iId == id) ? 0 : 1);
				BasicCard card = s.Server.Accounts.NewCard(id);
				user.Cards.Add(card);
				Social.CardGot(s.Server.Data, user, id);
				SC_Card cardMsg = Wire.New<SC_Card>();
				cardMsg.card = card;
				s.Send(MSG_COMMAND.SC_CARD, cardMsg);
			}
			s.Send(MSG_COMMAND.SC_GACHA, reply);
		}


		static void SendSavedPoint(Session s)
		{
			SC_UpdateGachaSavedPoint point = Wire.New<SC_UpdateGachaSavedPoint>();
			point.point = s.User.GachaSavedPoint;
			s.Send(MSG_COMMAND.SC_UPDATE_GACHA_SAVED_POINT, point);
		}

		/// <summary>
		/// The sponsor, trainer and scouter slots (SP, TR, CT in order): each handle must be 0 or a card of the account
		/// whose position is the slot's; a card new in its slot starts ready. Answers the slots as they are.
		/// </summary>
		static void OnUpdateManager(Session s, CS_UpdateManager msg)
		{
			User user = s.User;
			for (int i = 0; i < user.Managers.Length; i++) {
				long handle = msg.manager_card[i];
				if (handle == user.Managers[i].manager_card_handle || handle != 0 && (!user.Cards.Any(c => c.iHandle == handle)
						|| s.Server.Accounts.PositionOf(user.GetCard(handle).iId) != eChPosition.SP + i))
					continue;
				user.Managers[i].manager_card_handle = handle;
				user.ManagerReady[i] = DateTime.UtcNow;
			}
			SC_UpdateManager reply = Wire.New<SC_UpdateManager>();
			reply.updated_manager = user.ManagerList();
			s.Send(MSG_COMMAND.SC_UPDATE_MANAGER, reply);
		}

		/// <summary>
		/// A manager's active skill (Skill_Main_ID, level 2 once evolved, as InvenCard.MainSkLv): refused with the
		/// reasons ManagementMain shows (5 not in a slot, 6 no skill, 7 cooling down); else the effect (gold, spirit,
		/// stamina; the scouter scouts its value in cards from the week's event, SC_GACHA type 1) and the cool time of
		/// NumValCalculator.CalcSkillCoolTime in seconds.
		/// </summary>
		static void OnUseSkill(Session s, CS_UseSkill msg)
		{
			User user = s.User;
			int slot = Array.FindIndex(user.Managers, m => m.manager_card_handle == msg.card_handle && msg.card_handle != 0);
			BasicCard card = user.GetCard(msg.card_handle);
			Character ch = slot < 0 || card.iHandle == 0 ? null : s.Server.Data.Characters[card.iId];
			Skill skill = ch == null ? null : s.Server.Data.Skills.GetValueOrDefault(ch.Skill_Main_ID);
			int level = ch != null && ch.IsEvolutioned ? 2 : 1;
			int fail = slot < 0 || card.iHandle == 0 ? 5 : skill == null ? 6 : user.ManagerReady[slot] > DateTime.UtcNow ? 7 : -1;
			if (fail >= 0) {
				SC_UseSkillFail failMsg = Wire.New<SC_UseSkillFail>();
				failMsg.card_handle = msg.card_handle;
				failMsg.skill_id = skill == null ? 0 : skill.Sk_ID;
				failMsg.fail_reason = fail;
				s.Send(MSG_COMMAND.SC_USE_SKILL_FAIL, failMsg);
				return;
			}

			int value = (int)NumValCalculator.CalcSkillEffectValue(skill, 0, card.iLv, level);
			if (ch.Ch_Position == eChPosition.CT)
				Draw(s, Pool(s.Server.Data, 0), Math.Clamp(value, 1, 10), 1);
			else if (skill.Sk_Effect1 == (int)eSkEffect.GET_GOLD) {
				user.Gold += value;
				Rewards.SendMoney(s);
			}
			else {
				if (skill.Sk_Effect1 == (int)eSkEffect.GET_SP)
					user.Spirit.Value = Math.Min(user.Spirit.Max, user.Spirit.Current + value);
				else if (skill.Sk_Effect1 == (int)eSkEffect.GET_ST)
					user.Stamina.Value = Math.Min(user.Stamina.Max, user.Stamina.Current + value);
				Rewards.SendSTSP(s);
			}
			user.ManagerReady[slot] = DateTime.UtcNow.AddSeconds(Math.Max(0, NumValCalculator.CalcSkillCoolTime(skill, level)));
			SC_UseSkill reply = Wire.New<SC_UseSkill>();
			reply.card_handle = card.iHandle;
			reply.skill_id = skill.Sk_ID;
			reply.skill_level = level;
			reply.remain_cooltime = (uint)Remain(user.ManagerReady[slot]);
			s.Send(MSG_COMMAND.SC_USE_SKILL, reply);
		}
	}

	public partial class User
	{
		public int GachaTicket, GachaSavedPoint;
		/// <summary>The scout's free draw is taken since the tutorial last saved its step.</summary>
		public bool TutorialDrawn;
		/// <summary>When the free rare and free friend draws come back (UTC); the past = now.</summary>
		public DateTime FreeGachaTime, FreeFriendGachaTime;
		/// <summary>When each manager slot's skill is ready again (UTC).</summary>
		public DateTime[] ManagerReady = new DateTime[3];

		/// <summary>The manager slots with their cool times left, in seconds.</summary>
		public Manager[] ManagerList()
		{
			var list = (Manager[])Managers.Clone();
			for (int i = 0; i < list.Length; i++)
				list[i].remain_cooltime = (uint)Math.Max(0, Math.Ceiling((ManagerReady[i] - DateTime.UtcNow).TotalSeconds));
			return list;
		}
	}

	public partial class MasterData
	{
		Dictionary<int, GachaEvent> m_GachaEvents;
		Dictionary<int, GachaColor> m_GachaColors;
		Dictionary<int, Skill> m_Skills;
		public Dictionary<int, GachaEvent> GachaEvents => m_GachaEvents ??= Load<GachaEvent, GachaEvents, int>("GachaEvents");
		public Dictionary<int, GachaColor> GachaColors => m_GachaColors ??= Load<GachaColor, GachaColors, int>("GachaColors");
		public Dictionary<int, Skill> Skills => m_Skills ??= Load<Skill, Skills, int>("Skills");

		/// <summary>The manager characters (sponsor, trainer, scouter), drawn by the friend gacha.</summary>
		public List<Character> Managers => Characters.Values.Where(c => c.Ch_Position.IsManager()).OrderBy(c => c.Ch_ID).ToList();

		/// <summary>The card ids of a gacha table (DB/&lt;table&gt;.xml; its row class is the table's name less the s).</summary>
		public List<int> GachaTable(eGachaTable table)
		{
			string name = table.ToString();
			Type row = typeof(GachaTable).Assembly.GetType(name.Substring(0, name.Length - 1));
			Type list = typeof(GachaTable).Assembly.GetType(name);
			var load = GetType().GetMethod("Load").MakeGenericMethod(row, list, typeof(int));
			return ((System.Collections.IDictionary)load.Invoke(this, new object[] { name })).Values.Cast<GachaTable>().Select(r => r.Gacha_CardID).ToList();
		}
	}
}
