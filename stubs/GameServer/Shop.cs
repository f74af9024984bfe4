// Stand-in for the game server; not the real server.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace GameServerStandIn
{
	/// <summary>
	/// The shop and the account's purchases: crystals spent on stamina, spirit, lodge slots and gold; crystal
	/// products bought through billing (transaction, then the receipt); the timed gift boxes; buffs; a guest
	/// bound to a hub account.
	/// </summary>
	public static class Shop
	{
		/// <summary>Crystals for a full stamina or spirit refill and for one lodge extension.</summary>
		public const int RefillPrice = 5, InvenPrice = 5;
		/// <summary>Lodge slots added by one extension (the client shows MaxInven - 3 to MaxInven).</summary>
		public const int InvenStep = 3;
		/// <summary>The lodge's largest size (Inventory.AbsoluteMaxCardCnt).</summary>
		public const int MaxInven = 480;
		/// <summary>Boxes in a bought gift box (GiftBoxBehaviour's MAX_GIFT_CNT), the wait between two, the rewards kept a day.</summary>
		public const int GiftBoxCount = 10, GiftBoxWaitSeconds = 3600, GiftBoxDaily = 5;
		/// <summary>The card box (Boxs.xml) that a gift box opens; the buff (BuffItems.xml) that the premium package brings.</summary>
		public const int GiftBoxCardBox = 1, PackageBuff = 1;

		/// <summary>The server's products, by crystal_id of crystals.xml: what each one gives.</summary>
		static readonly Dictionary<int, BasicCash> s_Products = new[] {
			Product(1, 1100, stone: 10), Product(2, 5500, stone: 50, bonus: 5), Product(3, 11000, stone: 100, bonus: 15),
			Product(4, 33000, stone: 300, bonus: 60), Product(5, 33000, stone: 300, gold: 100000),
			Product(6, 11000), Product(7, 5500, stone: 50, gold: 30000, cardBox: GiftBoxCardBox),
		}.ToDictionary(p => (int)p.id);

		static int s_LastTransaction;

		public static void Register(Server server)
		{
			server.On<CS_ShopST>(MSG_COMMAND.CS_SHOP_ST, OnShopST);
			server.On<CS_ShopLP>(MSG_COMMAND.CS_SHOP_LP, OnShopLP);
			server.On<CS_ShopExtendInven>(MSG_COMMAND.CS_EXTEND_INVEN, OnExtendInven);
			server.On<CS_BuyGold>(MSG_COMMAND.CS_BUY_GOLD, OnBuyGold);
			server.On<CS_PurchaseTransaction>(MSG_COMMAND.CS_PURCHASE_TRANSACTION, OnPurchaseTransaction);
			server.On<CS_ShopBuyStone>(MSG_COMMAND.CS_BUY_STONE, OnBuyStone);
			server.On<CS_UseGiftBox>(MSG_COMMAND.CS_USE_GIFTBOX, OnUseGiftBox);
			server.On<CS_GuestExistData>(MSG_COMMAND.CS_GUEST_EXIST_DATA, OnGuestExistData);
			server.On<CS_GuestBind>(MSG_COMMAND.CS_GUEST_BIND, OnGuestBind);
		}

		static BasicCash Product(int id, uint price, uint stone = 0, uint bonus = 0, uint gold = 0, uint cardBox = 0)
		{
			BasicCash p = Wire.New<BasicCash>();
			p.id = (ushort)id;
			p.price = price;
			p.stone = stone;
			p.bonus = bonus;
			p.gold = gold;
			p.card_box[0] = cardBox;
			p.card_box_count[0] = (byte)(cardBox != 0 ? 1 : 0);
			return p;
		}

		/// <summary>
		/// What the client reads at login: SC_CashList (the products on sale, the beginner package only until it
		/// is bought), the gift boxes and the buffs. A purchase left open (started, neither finished nor
		/// cancelled) is sent as SC_PurchaseUnknown, so that the client sends its kept receipt or cancels.
		/// </summary>
		public static void SendLoginData(Session s, User user)
		{
			var products = s.Server.Data.Crystals.Values.Where(c => s_Products.ContainsKey(c.crystal_id) && !(c.IsBeginnerPackage && user.Etc[0] != 0))
				.Select(c => s_Products[c.crystal_id]).ToList();
			SC_CashList cash = Wire.New<SC_CashList>();
			cash.package = user.CashPackage;
			cash.count = products.Count;
			s.Send(MSG_COMMAND.SC_CASH_LIST, cash, products);
			SendGiftBox(s, user);
			user.Buffs.RemoveAll(b => b.End <= DateTime.UtcNow);
			SC_BuffList buffs = Wire.New<SC_BuffList>();
			buffs.buff_count = user.Buffs.Count;
			s.Send(MSG_COMMAND.SC_BUFF_LIST, buffs, user.Buffs.Select(b => ToBasicBuff(b.Id, b.End)));
			if (user.Transaction != null) {
				SC_PurchaseUnknown unknown = Wire.New<SC_PurchaseUnknown>();
				unknown.transaction_id = Wire.Bytes(user.Transaction, 30);
				s.Send(MSG_COMMAND.SC_PURCHASE_UNKNOWN, unknown);
			}
		}

		static BasicBuff ToBasicBuff(int id, DateTime end)
		{
			return new BasicBuff { buff_id = id, remain_time = (uint)Math.Max(0, (end - DateTime.UtcNow).TotalSeconds) };
		}

		/// <summary>Pays crystals: false (nothing paid) when the account has fewer.</summary>
		static bool Pay(User user, long stone)
		{
			if (user.Stone < stone)
				return false;
			user.Stone -= stone;
			return true;
		}


		/// <summary>Result 0 refilled, 1 already full, 2 crystals short (the client offers the crystal shop).</summary>
		static int Refill(Session s, Meter meter)
		{
			if (meter.Current >= meter.Max)
				return 1;
			if (!Pay(s.User, RefillPrice))
				return 2;
			meter.Value = meter.Max;
			meter.Since = DateTime.UtcNow;
			Rewards.SendMoney(s);
			Rewards.SendSTSP(s);
			return 0;
		}

		static void OnShopST(Session s, CS_ShopST msg)
		{
			SC_ShopST reply = Wire.New<SC_ShopST>();
			reply.result = Refill(s, s.User.Stamina);
			s.Send(MSG_COMMAND.SC_SHOP_ST, reply);
		}

		static void OnShopLP(Session s, CS_ShopLP msg)
		{
			SC_ShopLP reply = Wire.New<SC_ShopLP>();
			reply.result = Refill(s, s.User.Spirit);
			s.Send(MSG_COMMAND.SC_SHOP_LP, reply);
		}

		/// <summary>Result 0 with the new limit, 1 at the lodge's largest size, 2 crystals short.</summary>
		static void OnExtendInven(Session s, CS_ShopExtendInven msg)
		{
			User user = s.User;
			SC_ShopExtendInven reply = Wire.New<SC_ShopExtendInven>();
			reply.result = user.MaxInven + InvenStep > MaxInven ? 1 : Pay(user, InvenPrice) ? 0 : 2;
			if (reply.result == 0) {
				user.MaxInven += InvenStep;
				Rewards.SendMoney(s);
			}
			reply.limit = user.MaxInven;
			s.Send(MSG_COMMAND.SC_EXTEND_INVEN, reply);
		}

		/// <summary>Gold of Golds.xml for its Gold_price in crystals: result 0 bought, 1 no such row, 2 crystals short.</summary>
		static void OnBuyGold(Session s, CS_BuyGold msg)
		{
			User user = s.User;
			Gold gold;
			SC_BuyGold reply = Wire.New<SC_BuyGold>();
			reply.id = msg.id;
			reply.result = !s.Server.Data.Golds.TryGetValue(msg.id, out gold) ? 1 : Pay(user, gold.Gold_price) ? 0 : 2;
			if (reply.result == 0) {
				user.Gold += gold.Gold_number;
				Rewards.SendMoney(s);
			}
			s.Send(MSG_COMMAND.SC_BUY_GOLD, reply);
		}

		/// <summary>
		/// Type 0 opens a purchase: a new transaction id, kept on the account until the receipt comes
		/// (CS_ShopBuyStone) or the client cancels it (type 1 with the id, answered with type 1).
		/// </summary>
		static void OnPurchaseTransaction(Session s, CS_PurchaseTransaction msg)
		{
			User user = s.User;
			SC_PurchaseTransaction reply = Wire.New<SC_PurchaseTransaction>();
			reply.type = msg.type;
			if (msg.type == 0)
				user.Transaction = "tx" + user.Handle + "-" + ++s_LastTransaction;
			else if (user.Transaction == Wire.Text(msg.transaction_id))
				user.Transaction = null;
			reply.transaction_id = Wire.Bytes(msg.type == 0 ? user.Transaction : Wire.Text(msg.transaction_id), 30);
			s.Send(MSG_COMMAND.SC_PURCHASE_TRANSACTION, reply);
		}

		/// <summary>
		/// The store's receipt of a product: granted only with a transaction open and a receipt that names the
		/// product (result 1 otherwise). Crystals and gold of the product; the premium package also a buff; the
		/// gift box its boxes; the beginner package its card box and the _BEGIN_SET flag. A crystal purchase
		/// then offers the premium package until it is bought (package in the reply and at the next logins).
		/// </summary>
		static void OnBuyStone(Session s, CS_ShopBuyStone msg)
		{
			User user = s.User;
			crystal item;
			BasicCash product;
			SC_ShopBuyStone reply = Wire.New<SC_ShopBuyStone>();
			reply.id = msg.id;
			reply.result = 1;
			if (user.Transaction != null && s.Server.Data.Crystals.TryGetValue(msg.id, out item) && s_Products.TryGetValue(msg.id, out product)
				&& Wire.Text(msg.receipt).Contains("\"productId\":\"" + item.crystal_product + "\"")) {
				user.Transaction = null;
				user.Stone += product.stone + product.bonus;
				user.Gold += product.gold;
				if (item.IsPackageItem) {
					user.PackageBought = true;
					user.CashPackage = 0;
					AddBuff(s, user, PackageBuff);
				}
				if (item.IsGiftBox) {
					user.GiftBoxes += GiftBoxCount;
					SendGiftBox(s, user);
				}
				if (product.card_box_count[0] > 0)
					Rewards.Grant(s, eMissionRewardType.CARDBOX, (int)product.card_box[0]);
				if (item.IsBeginnerPackage) {
					user.Etc[0] = 1;
					user.Flags["_BEGIN_SET"] = "1";
					SC_Flag flag = Wire.New<SC_Flag>();
					flag.szFlagId = Wire.Bytes("_BEGIN_SET", 20);
					flag.ValueSize = 1;
					s.Send(MSG_COMMAND.SC_FLAG, flag, new[] { Encoding.UTF8.GetBytes("1") });
				}
				var package = s.Server.Data.Crystals.Values.FirstOrDefault(c => c.IsPackageItem);
				if (item.IsNormalCashItem && package != null && !user.PackageBought)
					reply.package = user.CashPackage = package.crystal_id;
				Rewards.SendMoney(s);
				reply.result = 0;
			}
			s.Send(MSG_COMMAND.SC_BUY_STONE, reply);
		}

		static void AddBuff(Session s, User user, int buffId)
		{
			var buff = user.Buffs.FirstOrDefault(b => b.Id == buffId);
			DateTime end = (buff.Id != 0 && buff.End > DateTime.UtcNow ? buff.End : DateTime.UtcNow).AddHours(s.Server.Data.BuffItems[buffId].buff_time);
			user.Buffs.RemoveAll(b => b.Id == buffId);
			user.Buffs.Add((buffId, end));
			SC_Buff msg = Wire.New<SC_Buff>();
			msg.type = 0;
			msg.buff = ToBasicBuff(buffId, end);
			s.Send(MSG_COMMAND.SC_BUFF, msg);
		}

		/// <summary>One card of a card box (Boxs.xml → Drops.xml); its Characters.xml id.</summary>
		static int GiveCard(Session s, int boxId)
		{
			Box box = s.Server.Data.Boxs[boxId];
			return Rewards.GiveCard(s, s.Server.Data.Drops[box.GenDropID(UnityEngine.Random.value)].GenCardID()).iId;
		}

		/// <summary>The boxes left, the wait to the next one and today's rewards (UTC days).</summary>
		static void SendGiftBox(Session s, User user)
		{
			if (user.GiftBoxDay != DateTime.UtcNow.Date) {
				user.GiftBoxDay = DateTime.UtcNow.Date;
				user.GiftBoxRewards.Clear();
			}
			SC_UpdateGiftBox msg = Wire.New<SC_UpdateGiftBox>();
			msg.remain_count = user.GiftBoxes;
			msg.remain_second = (uint)Math.Max(0, (user.GiftBoxNext - DateTime.UtcNow).TotalSeconds);
			for (int i = 0; i < user.GiftBoxRewards.Count; i++) {
				msg.type[i] = (byte)eRewardType.CARD;
				msg.value[i] = user.GiftBoxRewards[i];
			}
			s.Send(MSG_COMMAND.SC_UPDATE_GIFTBOX, msg);
		}

		/// <summary>
		/// Opens the next gift box: a card of the gift box's card box, then the wait; after the day's last one the
		/// wait runs to the next day. Result 1 with no box left or while waiting. SC_UpdateGiftBox follows.
		/// </summary>
		static void OnUseGiftBox(Session s, CS_UseGiftBox msg)
		{
			User user = s.User;
			SC_UseGiftBox reply = Wire.New<SC_UseGiftBox>();
			reply.result = 1;
			if (user.GiftBoxes > 0 && user.GiftBoxNext <= DateTime.UtcNow) {
				SendGiftBox(s, user);   // a new day starts an empty list
				user.GiftBoxes--;
				reply.result = 0;
				reply.type = (int)eRewardType.CARD;
				reply.value = GiveCard(s, GiftBoxCardBox);
				user.GiftBoxRewards.Add(reply.value);
				user.GiftBoxNext = user.GiftBoxRewards.Count >= GiftBoxDaily ? DateTime.UtcNow.Date.AddDays(1) : DateTime.UtcNow.AddSeconds(GiftBoxWaitSeconds);
			}
			s.Send(MSG_COMMAND.SC_USE_GIFTBOX, reply);
			SendGiftBox(s, user);
		}

		/// <summary>Whether the hub uid that the guest would be bound to already has an account: error 0 with its nickname, else 2.</summary>
		static void OnGuestExistData(Session s, CS_GuestExistData msg)
		{
			User holder = s.Server.Accounts.Find(Wire.Text(msg.new_uid));
			SC_GuestExistData reply = Wire.New<SC_GuestExistData>();
			reply.new_uid = msg.new_uid;
			reply.new_hub_id = msg.new_hub_id;
			reply.error_code = (byte)(holder != null ? 0 : 2);
			if (holder != null)
				reply.exist_nickname = Wire.Bytes(holder.NickName, 40);
			s.Send(MSG_COMMAND.SC_GUEST_EXIST_DATA, reply);
		}

		/// <summary>
		/// Binds the guest to the hub uid: choice 0 keeps the guest's data under the hub uid (an account the uid
		/// had is dropped), choice 1 keeps the uid's account and drops the guest's. Error 0.
		/// </summary>
		static void OnGuestBind(Session s, CS_GuestBind msg)
		{
			string uid = Wire.Text(msg.new_uid);
			User guest = s.User;
			SC_GuestBind reply = Wire.New<SC_GuestBind>();
			reply.new_uid = msg.new_uid;
			if (uid.Length == 0 || msg.choice_another_account == 1 && s.Server.Accounts.Find(uid) == null)
				reply.error_code = 2;
			else {
				s.Server.Accounts.Remove(guest.Id);
				if (msg.choice_another_account == 0)
					s.Server.Accounts.Rename(guest, uid);
			}
			s.Send(MSG_COMMAND.SC_GUEST_BIND, reply);
		}
	}

	public partial class User
	{
		/// <summary>The open purchase's transaction id (CS_PurchaseTransaction), or null.</summary>
		public string Transaction;
		/// <summary>Whether the premium package was bought; until then each crystal purchase offers it.</summary>
		public bool PackageBought;
		public int GiftBoxes;
		public DateTime GiftBoxNext, GiftBoxDay;
		/// <summary>The cards (Characters.xml ids) that today's gift boxes gave.</summary>
		public List<int> GiftBoxRewards = new List<int>();
		/// <summary>Buffs by BuffItems.xml id, with their end (UTC).</summary>
		public List<(int Id, DateTime End)> Buffs = new List<(int Id, DateTime End)>();

		/// <summary>The highest buff_multiple of the running buffs that raise a buff_type (1 exp, 2 gold, as MsgBoxBuff names them); 1 without.</summary>
		public int BuffMultiple(MasterData data, int type)
		{
			return Buffs.Where(b => b.End > DateTime.UtcNow && data.BuffItems[b.Id].buff_type == type).Select(b => data.BuffItems[b.Id].buff_multiple).DefaultIfEmpty(1).Max();
		}
	}

	public partial class MasterData
	{
		Dictionary<int, crystal> m_Crystals;
		Dictionary<int, Gold> m_Golds;
		Dictionary<int, BuffItem> m_BuffItems;
		public Dictionary<int, crystal> Crystals => m_Crystals ??= Load<crystal, crystals, int>("crystals");
		public Dictionary<int, Gold> Golds => m_Golds ??= Load<Gold, Golds, int>("Golds");
		public Dictionary<int, BuffItem> BuffItems => m_BuffItems ??= Load<BuffItem, BuffItems, int>("BuffItems");
	}
}
