// Stand-in for the game server; not the real server.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServerStandIn
{
	public partial class MasterData
	{
		Dictionary<int, Transfer> m_Transfers;
		public Dictionary<int, Transfer> Transfers => m_Transfers ??= Load<Transfer, Transfers, int>("Transfers");
	}

	public partial class User
	{
		/// <summary>The transfer market's five rows (Transfers ids, 0 for a row bought), the open ones, the free reloads left and the week they were drawn for.</summary>
		public int[] TransferIds;
		public int TransferSlots = TransferMarket.StartSlots, TransferReloadFree = TransferMarket.FreeReloads;
		public DateTime TransferWeek;
	}

	/// <summary>
	/// The transfer market: CS_TransferMarket, CS_TransferBuy, CS_TransferSlotPlus, CS_TransferReload. Each week (from
	/// Monday, UTC) the five rows are drawn afresh from the Transfers table; a player bought for the row's GP price
	/// leaves the row empty. Each change is pushed as SC_TRANSFER_UPDATE.
	/// </summary>
	public static class TransferMarket
	{
		public const int StartSlots = 3, FreeReloads = 1;
		/// <summary>Crystals (cash) for the next slot and for a reload when no free one is left.</summary>
		public const int SlotPlusCost = 10, ReloadCost = 5;

		public static void Register(Server server)
		{
			server.On<CS_TransferMarket>(MSG_COMMAND.CS_TRANSFER_MARKET, OnMarket);
			server.On<CS_TransferBuy>(MSG_COMMAND.CS_TRANSFER_BUY, OnBuy);
			server.On<CS_TransferSlotPlus>(MSG_COMMAND.CS_TRANSFER_SLOT_PLUS, OnSlotPlus);
			server.On<CS_TransferReload>(MSG_COMMAND.CS_TRANSFER_RELOAD, OnReload);
		}

		static void OnMarket(Session s, CS_TransferMarket msg)
		{
			s.Send(MSG_COMMAND.SC_TRANSFER_MARKET, Wire.New<SC_TransferMarket>());
			SendUpdate(s);
		}

		/// <summary>Result 1 short of GP, 2 no player in that row; else the GP (SC_UPDATE_GP), the card (SC_CARD) and the scout missions.</summary>
		static void OnBuy(Session s, CS_TransferBuy msg)
		{
			User user = s.User;
			Draw(s.Server.Data, user);
			SC_TransferBuy reply = Wire.New<SC_TransferBuy>();
			Transfer row = null;
			if (msg.index < 0 || msg.index >= user.TransferSlots || !s.Server.Data.Transfers.TryGetValue(user.TransferIds[msg.index], out row))
				reply.result = 2;
			else if (user.GP < row.Trans_Price)
				reply.result = 1;
			if (reply.result != 0) {
				s.Send(MSG_COMMAND.SC_TRANSFER_BUY, reply);
				return;
			}
			reply.isnewcard = (byte)(user.Cards.Any(c => c.iId == row.Trans_CardID) ? 0 : 1);
			user.TransferIds[msg.index] = 0;
			Rewards.Grant(s, eMissionRewardType.GP, -row.Trans_Price);
			Rewards.GiveCard(s, row.Trans_CardID);
			MissionPlay.Advance(s, "SCOUT", 1);
			reply.card_id = row.Trans_CardID;
			s.Send(MSG_COMMAND.SC_TRANSFER_BUY, reply);
			SendUpdate(s);
		}

		/// <summary>Result 1 short of crystals, 2 every slot open already.</summary>
		static void OnSlotPlus(Session s, CS_TransferSlotPlus msg)
		{
			User user = s.User;
			SC_TransferSlotPlus reply = Wire.New<SC_TransferSlotPlus>();
			reply.result = user.TransferSlots >= 5 ? 2 : user.Stone < SlotPlusCost ? 1 : 0;
			if (reply.result == 0) {
				user.TransferSlots++;
				Rewards.Grant(s, eMissionRewardType.CRY, -SlotPlusCost);
			}
			s.Send(MSG_COMMAND.SC_TRANSFER_SLOT_PLUS, reply);
			if (reply.result == 0)
				SendUpdate(s);
		}

		/// <summary>New rows: usetype 0 a free reload (result 1 when none is left), else for crystals (result 2 when short).</summary>
		static void OnReload(Session s, CS_TransferReload msg)
		{
			User user = s.User;
			SC_TransferReload reply = Wire.New<SC_TransferReload>();
			reply.result = msg.usetype == 0 ? (user.TransferReloadFree > 0 ? 0 : 1) : user.Stone < ReloadCost ? 2 : 0;
			if (reply.result == 0) {
				if (msg.usetype == 0)
					user.TransferReloadFree--;
				else
					Rewards.Grant(s, eMissionRewardType.CRY, -ReloadCost);
				user.TransferIds = null;
				Draw(s.Server.Data, user);
			}
			s.Send(MSG_COMMAND.SC_TRANSFER_RELOAD, reply);
			if (reply.result == 0)
				SendUpdate(s);
		}

		static DateTime WeekStart(DateTime now)
		{
			return now.Date.AddDays(-(((int)now.DayOfWeek + 6) % 7));
		}

		/// <summary>Draws the rows (and gives back the free reloads) when there are none yet or a new week began.</summary>
		static void Draw(MasterData data, User user)
		{
			DateTime week = WeekStart(DateTime.UtcNow);
			if (user.TransferIds != null && user.TransferWeek == week)
				return;
			if (user.TransferWeek != week)
				user.TransferReloadFree = FreeReloads;
			user.TransferWeek = week;
			int[] ids = data.Transfers.Keys.ToArray();
			user.TransferIds = new int[5];
			for (int i = 0; i < 5 && ids.Length > 0; i++)
				user.TransferIds[i] = ids[UnityEngine.Random.Range(0, ids.Length)];
		}

		static void SendUpdate(Session s)
		{
			User user = s.User;
			Draw(s.Server.Data, user);
			SC_TransferUpdate update = Wire.New<SC_TransferUpdate>();
			update.slot = user.TransferSlots;
			update.reload_free = user.TransferReloadFree;
			update.transfer_id = (int[])user.TransferIds.Clone();
			update.remain_second = (uint)(user.TransferWeek.AddDays(7) - DateTime.UtcNow).TotalSeconds;
			s.Send(MSG_COMMAND.SC_TRANSFER_UPDATE, update);
		}
	}
}
