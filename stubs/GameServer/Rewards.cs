// Stand-in for the game server; not the real server.
using System;
using System.Collections.Generic;

namespace GameServerStandIn
{
	public partial class MasterData
	{
		Dictionary<int, Box> m_Boxs;
		Dictionary<int, Boxitem> m_Boxitems;
		Dictionary<int, Drop> m_Drops;
		Dictionary<int, DailyeventA> m_DailyeventAs;

		public Dictionary<int, Box> Boxs { get { return m_Boxs ??= Load<Box, Boxs, int>("Boxs"); } }
		public Dictionary<int, Boxitem> Boxitems { get { return m_Boxitems ??= Load<Boxitem, Boxitems, int>("Boxitems"); } }
		public Dictionary<int, Drop> Drops { get { return m_Drops ??= Load<Drop, Drops, int>("Drops"); } }
		public Dictionary<int, DailyeventA> DailyeventAs { get { return m_DailyeventAs ??= Load<DailyeventA, DailyeventAs, int>("DailyeventAs"); } }
	}

	public partial class User
	{
		/// <summary>Spirit stones (items).</summary>
		public List<BasicItem> Items = new List<BasicItem>();
		/// <summary>The daily login reward's day (1-based) and the date it was last given.</summary>
		public int DailyTurn;
		public DateTime DailyRewardDate;
	}

	/// <summary>Rewards of the table rows (eMissionRewardType and a value), given with the update that the client handles.</summary>
	public static class Rewards
	{
		public static long NextItemSid = 1;

		/// <summary>
		/// GOLD, CRY: SC_UPDATE_MONEY; GP: SC_UPDATE_GP; FP: SC_UPDATE_BUDDY_POINT; EXP: the player's exp and level (MatchPlay.GrantUserExp); CARD: that card; CARDBOX: a card
		/// drawn from the box (Boxs → Drops, by the game's Box.GenDropID and Drop.GenCardID), for each of Box_Min to
		/// Box_Max; ITEMBOX: a spirit stone drawn from the item box (Boxitems) likewise. Cards go as SC_CARD,
		/// stones as SC_ITEM_ADD.
		/// </summary>
		public static void Grant(Session s, eMissionRewardType type, int value)
		{
			User user = s.User;
			switch (type) {
			case eMissionRewardType.GOLD:
			case eMissionRewardType.CRY:
				if (type == eMissionRewardType.GOLD)
					user.Gold += value;
				else
					user.Stone += value;
				SendMoney(s);
				break;
			case eMissionRewardType.GP:
				user.GP += value;
				SC_UpdateGP gp = Wire.New<SC_UpdateGP>();
				gp.GP = user.GP;
				s.Send(MSG_COMMAND.SC_UPDATE_GP, gp);
				break;
			case eMissionRewardType.FP:
				user.BuddyPoint += value;
				SC_UpdateBuddyPoint fp = Wire.New<SC_UpdateBuddyPoint>();
				fp.buddy_point = user.BuddyPoint;
				s.Send(MSG_COMMAND.SC_UPDATE_BUDDY_POINT, fp);
				break;
			case eMissionRewardType.EXP:
				MatchPlay.GrantUserExp(s, user, s.Server.Data, value);
				break;
			case eMissionRewardType.CARD:
				GiveCard(s, value);
				break;
			case eMissionRewardType.CARDBOX:
				Box box = s.Server.Data.Boxs[value];
				for (int n = UnityEngine.Random.Range(box.Box_Min, box.Box_Max + 1); n > 0; n--)
					GiveCard(s, s.Server.Data.Drops[box.GenDropID(UnityEngine.Random.value)].GenCardID());
				break;
			case eMissionRewardType.ITEMBOX:
				Boxitem itemBox = s.Server.Data.Boxitems[value];
				for (int n = UnityEngine.Random.Range(itemBox.Box_Min, itemBox.Box_Max + 1); n > 0; n--) {
					BasicItem item = new BasicItem { sid = NextItemSid++, id = itemBox.GenDropID(UnityEngine.Random.value) };
					user.Items.Add(item);
					SC_Item_Add add = Wire.New<SC_Item_Add>();
					add.item = item;
					s.Send(MSG_COMMAND.SC_ITEM_ADD, add);
				}
				break;
			}
		}

		/// <summary>The account's gold and crystals as they are now.</summary>
		public static void SendMoney(Session s)
		{
			SC_UpdateMoney money = Wire.New<SC_UpdateMoney>();
			money.gold = s.User.Gold;
			money.stone = s.User.Stone;
			s.Send(MSG_COMMAND.SC_UPDATE_MONEY, money);
		}

		/// <summary>The account's stamina and spirit as they are now.</summary>
		public static void SendSTSP(Session s)
		{
			User user = s.User;
			SC_UpdateSTSP stsp = Wire.New<SC_UpdateSTSP>();
			stsp.max_stamina = user.Stamina.Max;
			stsp.stamina = user.Stamina.Current;
			stsp.stamimna_remain_next_refill_time = user.Stamina.RemainMs;
			stsp.max_spirit = user.Spirit.Max;
			stsp.spirit = user.Spirit.Current;
			stsp.spirit_remain_next_refill_time = user.Spirit.RemainMs;
			s.Send(MSG_COMMAND.SC_UPDATE_STSP, stsp);
		}

		public static BasicCard GiveCard(Session s, int characterId)
		{
			BasicCard card = s.Server.Accounts.NewCard(characterId);
			s.User.Cards.Add(card);
			Social.CardGot(s.Server.Data, s.User, characterId);
			SC_Card msg = Wire.New<SC_Card>();
			msg.card = card;
			s.Send(MSG_COMMAND.SC_CARD, msg);
			return card;
		}

		/// <summary>
		/// The daily login reward (table DailyeventAs, using_resource 0): the first login of a day moves to the next
		/// day of the table and gives its reward; SC_PREPARE_DAILY_EVENT tells the client the day. Past the table's
		/// last day the client shows the event as completed and nothing more is given.
		/// </summary>
		public static void DailyEvent(Session s)
		{
			User user = s.User;
			if (user.DailyRewardDate != DateTime.Now.Date) {
				user.DailyRewardDate = DateTime.Now.Date;
				user.DailyTurn++;
				DailyeventA row;
				if (s.Server.Data.DailyeventAs.TryGetValue(user.DailyTurn, out row))
					Grant(s, row.Content, row.Value);
			}
			SC_PrepareDailyEvent msg = Wire.New<SC_PrepareDailyEvent>();
			msg.turn = user.DailyTurn;
			msg.using_resource = 0;
			s.Send(MSG_COMMAND.SC_PREPARE_DAILY_EVENT, msg);
		}
	}
}
