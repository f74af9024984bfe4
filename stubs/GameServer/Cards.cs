// Stand-in for the game server; not the real server.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServerStandIn
{
	/// <summary>
	/// Card management: CS_UpdateTeam, CS_RegisterSupport, CS_CardLock, CS_SellCard, CS_Enchant, CS_Evolution,
	/// CS_UpdatePassive. Changed cards go out as SC_CARD (0 add, 1 update, 2 remove) and the money as
	/// SC_UPDATE_MONEY / SC_UPDATE_GP before the reply, which the client's handlers read the inventory for.
	/// </summary>
	public static class Cards
	{
		/// <summary>SC_EnchantFail.what_the_fuck / SC_EvolutionFail.fail_reason that the client shows as "impossible".</summary>
		public const int Impossible = 7;
		/// <summary>SC_EnchantFail.what_the_fuck that the client shows as a failed trade.</summary>
		public const int TradeFailed = 4;
		/// <summary>The cards that raise a limit break (10901 for bases under Ch_Value 5, 20901 for any).</summary>
		public const int LimitBreakCard = 10901, VeteranLimitBreakCard = 20901;
		/// <summary>The gold of a specialisation reset for each of the card's Ch_Value, as its confirm text (ui_ch_specialization_reset&lt;Ch_Value&gt;) quotes it.</summary>
		public const int ResetGoldPerValue = 1000;
		/// <summary>The trade card for bases under Ch_Value 5 (23901 is the one for the others).</summary>
		public const int TradeCard = 13901;

		/// <summary>SpiritStone.MaxLv.</summary>
		public const int MaxStoneLv = 6;

		static readonly Random s_Random = new Random();

		public static void Register(Server server)
		{
			server.On<CS_UpdateTeam>(MSG_COMMAND.CS_UPDATE_TEAM, OnUpdateTeam);
			server.On<CS_RegisterSupport>(MSG_COMMAND.CS_REGISTER_SUPPORT, OnRegisterSupport);
			server.On<CS_CardLock>(MSG_COMMAND.CS_CARD_LOCK, OnCardLock);
			server.On<CS_SellCard>(MSG_COMMAND.CS_SELL_CARD, OnSellCard);
			server.On<CS_Enchant>(MSG_COMMAND.CS_ENCHANT, OnEnchant);
			server.On<CS_Evolution>(MSG_COMMAND.CS_EVOLUTION, OnEvolution);
			server.On<CS_UpdatePassive>(MSG_COMMAND.CS_UPDATE_PASSIVE, OnUpdatePassive);
			server.On<CS_Item_List>(MSG_COMMAND.CS_ITEM_LIST, OnItemList);
			server.On<CS_Item_Equip>(MSG_COMMAND.CS_ITEM_EQUIP, OnItemEquip);
			server.On<CS_Item_Enchant>(MSG_COMMAND.CS_ITEM_ENCHANT, OnItemEnchant);
			server.On<CS_Item_Evol>(MSG_COMMAND.CS_ITEM_EVOL, OnItemEvol);
			server.On<CS_Item_Sell>(MSG_COMMAND.CS_ITEM_SELL, OnItemSell);
		}

		/// <summary>Keeps the team if every card in it is the account's; the main team flag moves the main team index.</summary>
		static void OnUpdateTeam(Session s, CS_UpdateTeam msg)
		{
			User user = s.User;
			Team team = msg.updated_team;
			if (team.iTeamId >= 0 && team.iTeamId < 5 && team.iCardHandle.All(handle => handle == 0 || Owns(user, handle))) {
				user.Teams[team.iTeamId] = team;
				if (msg.isMainTeam == 1)
					user.MainTeamIndex = team.iTeamId;
			}
			SC_UpdateTeam reply = Wire.New<SC_UpdateTeam>();
			reply.isMainTeam = msg.isMainTeam;
			reply.updated_team = user.Teams.TryGetValue(team.iTeamId, out Team kept) ? kept : team;
			s.Send(MSG_COMMAND.SC_UPDATE_TEAM, reply);
		}

		/// <summary>error_code 1 for a card that is not the account's; 0 registers it (0 clears).</summary>
		static void OnRegisterSupport(Session s, CS_RegisterSupport msg)
		{
			SC_RegisterSupport reply = Wire.New<SC_RegisterSupport>();
			if (msg.card_sid == 0 || Owns(s.User, msg.card_sid))
				s.User.SupportCard = msg.card_sid;
			else
				reply.error_code = 1;
			s.Send(MSG_COMMAND.SC_REGISTER_SUPPORT, reply);
		}

		/// <summary>The favourite mark; result 0 (the client then toggles it), 1 for a card that is not the account's.</summary>
		static void OnCardLock(Session s, CS_CardLock msg)
		{
			int index = s.User.Cards.FindIndex(card => card.iHandle == msg.card_sid);
			SC_CardLock reply = Wire.New<SC_CardLock>();
			if (index < 0)
				reply.result = 1;
			else {
				BasicCard card = s.User.Cards[index];
				card.iFavorite = (byte)(msg.iFavorite ? 1 : 0);
				s.User.Cards[index] = card;
			}
			s.Send(MSG_COMMAND.SC_CARD_LOCK, reply);
		}

		/// <summary>
		/// Sells the account's cards that are in no team, not locked and not the main character, for the gold and GP
		/// of NumValCalculator.CalcGoldPrice / CalcGpPrice; the others stay.
		/// </summary>
		static void OnSellCard(Session s, CS_SellCard msg)
		{
			User user = s.User;
			int price = 0, count = 0;
			long gp = 0;
			foreach (long handle in msg.sell_card_handle.Where(handle => handle != 0).Distinct()) {
				BasicCard card = user.GetCard(handle);
				if (!Owns(user, handle) || !Removable(s, card))
					continue;
				Character ch = s.Server.Data.Characters[card.iId];
				price += NumValCalculator.CalcGoldPrice(card.iLv, ch, false);
				gp += NumValCalculator.CalcGpPrice(ch);
				count++;
				Remove(s, card);
			}
			user.Gold += price;
			user.GP += gp;
			Rewards.SendMoney(s);
			SC_UpdateGP gpMsg = Wire.New<SC_UpdateGP>();
			gpMsg.GP = user.GP;
			s.Send(MSG_COMMAND.SC_UPDATE_GP, gpMsg);
			SC_SellCard reply = Wire.New<SC_SellCard>();
			reply.price = price;
			reply.selled_card_count = count;
			s.Send(MSG_COMMAND.SC_SELL_CARD, reply);
		}

		/// <summary>
		/// Feeds the materials to the base: the gold of NumValCalculator.CalcEnchantPrice each, the exp of the
		/// client's CalcEnchantExp (1.2 times for the base's element), the level that the exp reaches up to
		/// Ch_MaxLv, a limit break for each material that EnchantTap.IsLimitBreakableCondition names (up to
		/// NumValCalculator.MaxLimitBreakCnt), and one plus point to a random stat with the chance of the
		/// materials' Ch_Bonus_Rate sum. Refused (SC_ENCHANT_FAIL 7) for a base or material that isn't the
		/// account's, a material that is in a team, locked or the main character, no materials, or too little gold.
		/// With a trade card (Character.IsTradeMedium) the materials and gold go as well, but the base is traded for
		/// another character of its Ch_Value and evolved state (see Trade): 7 for a base that
		/// EnchantTap.IsTradableCondition refuses or that may not be fed, 4 for Ch_Value 6 and up or no other character.
		/// </summary>
		static void OnEnchant(Session s, CS_Enchant msg)
		{
			User user = s.User;
			var handles = msg.resource_card.Where(handle => handle != 0 && handle != msg.enchant_card).Distinct().ToList();
			var mats = handles.Select(handle => user.GetCard(handle)).ToList();
			BasicCard card = user.GetCard(msg.enchant_card);
			if (!Owns(user, msg.enchant_card) || mats.Count == 0 || !handles.All(handle => Owns(user, handle)) || !mats.All(mat => Removable(s, mat))) {
				Fail(s);
				return;
			}
			Character ch = s.Server.Data.Characters[card.iId];
			int trade = mats.Select(mat => mat.iId).FirstOrDefault(id => s.Server.Data.Characters[id].IsTradeMedium);
			var others = s.Server.Data.Characters.Values.Where(other => other.Ch_Value == ch.Ch_Value && other.IsEvolutioned == ch.IsEvolutioned && other.Ch_Number != ch.Ch_Number).ToList();
			if (trade != 0 && (ch.Ch_Base_Gp == 0 || ch.Ch_Position.IsManager() || !Removable(s, card) || !ch.IsEvolutioned
				|| card.iSkillLv - 1 < NumValCalculator.MaxLimitBreakCnt || (trade == TradeCard) != (ch.Ch_Value < 5))) {
				Fail(s);
				return;
			}
			if (trade != 0 && (ch.Ch_Value >= 6 || others.Count == 0)) {
				Fail(s, TradeFailed);
				return;
			}
			int gold = 0, exp = 0, bonusRate = 0;
			foreach (BasicCard mat in mats) {
				Character matCh = s.Server.Data.Characters[mat.iId];
				bool sameElement = matCh.Ch_Element == ch.Ch_Element;
				gold += NumValCalculator.CalcEnchantPrice(card.iLv, matCh);
				exp += (int)(((matCh.Ch_Base_Exp + mat.iLv * 10) * mat.iLv + mat.iExp / 3.0f) * (sameElement ? 1.2f : 1.0f));
				bonusRate += (int)(matCh.Ch_Bonus_Rate * (sameElement ? 1.2f : 1f));
				if ((matCh.Ch_Number == ch.Ch_Number || mat.iId == VeteranLimitBreakCard || mat.iId == LimitBreakCard && ch.Ch_Value < 5)
					&& card.iSkillLv - 1 < NumValCalculator.MaxLimitBreakCnt)
					card.iSkillLv++;
			}
			if (user.Gold < gold) {
				Fail(s);
				return;
			}
			foreach (BasicCard mat in mats)
				Remove(s, mat);
			user.Gold -= gold;
			Rewards.SendMoney(s);
			if (trade != 0) {
				Trade(s, card, others[s_Random.Next(others.Count)], mats.Count);
				return;
			}

			int before = card.iExp;
			card.iExp = Math.Min(card.iExp + exp, NumValCalculator.CalcReqExp(ch.Ch_MaxLv - 1, ch));
			card.iLv = (ushort)NumValCalculator.CalcLv(card.iExp, ch, ch.Ch_MaxLv, card.iLv);
			card.iMaxExp = NumValCalculator.CalcReqExp(card.iLv, ch);
			if (s_Random.Next(100) < bonusRate)
				switch (s_Random.Next(4)) {
				case 0: card.iPOWplusCnt++; break;
				case 1: card.iTECplusCnt++; break;
				case 2: card.iPHYplusCnt++; break;
				default: card.iSPDplusCnt++; break;
				}
			Update(s, card);
			SC_UpdateCardExp expMsg = Wire.New<SC_UpdateCardExp>();
			expMsg.card_handle = card.iHandle;
			expMsg.earned_exp = card.iExp - before;
			expMsg.current_exp = card.iExp;
			expMsg.max_exp = card.iMaxExp;
			expMsg.current_level = card.iLv;
			s.Send(MSG_COMMAND.SC_UPDATE_CARD_EXP, expMsg);

			SC_Enchant reply = Wire.New<SC_Enchant>();
			reply.enchanted_card = card.iHandle;
			reply.iPOWplusCnt = card.iPOWplusCnt;
			reply.iTECplusCnt = card.iTECplusCnt;
			reply.iPHYplusCnt = card.iPHYplusCnt;
			reply.iSPDplusCnt = card.iSPDplusCnt;
			reply.deleted_card_count = mats.Count;
			s.Send(MSG_COMMAND.SC_ENCHANT, reply);
			MissionPlay.Advance(s, "ENCCO", 1);
		}

		/// <summary>
		/// The trade: the base is taken and a Lv1 card of the other character given (SC_CARD) with the base's plus points,
		/// which SC_ENCHANT's new_card and plus counts show.
		/// </summary>
		static void Trade(Session s, BasicCard card, Character other, int deleted)
		{
			Remove(s, card);
			SC_Enchant reply = Wire.New<SC_Enchant>();
			reply.new_card = other.Ch_ID;
			reply.isnewcard = (byte)(s.User.Cards.Any(kept => kept.iId == other.Ch_ID) ? 0 : 1);
			BasicCard traded = s.Server.Accounts.NewCard(other.Ch_ID);
			reply.iPOWplusCnt = traded.iPOWplusCnt = card.iPOWplusCnt;
			reply.iTECplusCnt = traded.iTECplusCnt = card.iTECplusCnt;
			reply.iPHYplusCnt = traded.iPHYplusCnt = card.iPHYplusCnt;
			reply.iSPDplusCnt = traded.iSPDplusCnt = card.iSPDplusCnt;
			reply.deleted_card_count = deleted;
			s.User.Cards.Add(traded);
			SC_Card cardMsg = Wire.New<SC_Card>();
			cardMsg.card = traded;
			s.Send(MSG_COMMAND.SC_CARD, cardMsg);
			s.Send(MSG_COMMAND.SC_ENCHANT, reply);
		}

		/// <summary>
		/// The base's recipe (Character.Ch_Evolution1 in the Evolutions table) turns the base, at its Ch_MaxLv, into
		/// Evol_Result at level 1 (limit breaks and plus points kept) for Evol_Cost gold and the recipe's materials.
		/// Refused (SC_EVOLUTION_FAIL 1) without a recipe, below the level, without the materials free to use
		/// (see Removable) or the gold. isnewcard is 1 when the account had no card of the result.
		/// </summary>
		static void OnEvolution(Session s, CS_Evolution msg)
		{
			User user = s.User;
			BasicCard card = user.GetCard(msg.original_card_handle);
			Character ch = Owns(user, card.iHandle) ? s.Server.Data.Characters[card.iId] : null;
			Evolution recipe = ch != null && s.Server.Data.Evolutions.TryGetValue(ch.Ch_Evolution1, out Evolution found) ? found : null;
			var handles = msg.material_card_handle.Where(handle => handle != 0 && handle != card.iHandle).Distinct().ToList();
			var mats = handles.Select(handle => user.GetCard(handle)).ToList();
			if (recipe == null || card.iLv < ch.Ch_MaxLv || user.Gold < recipe.Evol_Cost || !handles.All(handle => Owns(user, handle))
				|| !mats.All(mat => Removable(s, mat)) || !mats.Select(mat => mat.iId).OrderBy(id => id).SequenceEqual(recipe.Evol_Materials.OrderBy(id => id))) {
				SC_EvolutionFail fail = Wire.New<SC_EvolutionFail>();
				fail.fail_reason = 1;
				s.Send(MSG_COMMAND.SC_EVOLUTION_FAIL, fail);
				return;
			}
			foreach (BasicCard mat in mats)
				Remove(s, mat);
			user.Gold -= recipe.Evol_Cost;
			Rewards.SendMoney(s);
			SC_Evolution reply = Wire.New<SC_Evolution>();
			reply.original_card = card;
			reply.isnewcard = (byte)(user.Cards.Any(kept => kept.iId == recipe.Evol_Result) ? 0 : 1);
			Character result = s.Server.Data.Characters[recipe.Evol_Result];
			card.iId = recipe.Evol_Result;
			card.iLv = 1;
			card.iExp = 0;
			card.iMaxExp = NumValCalculator.CalcReqExp(1, result);
			Update(s, card);
			reply.price = recipe.Evol_Cost;
			reply.replaced_card = card;
			reply.removed_card_count = mats.Count;
			s.Send(MSG_COMMAND.SC_EVOLUTION, reply);
			MissionPlay.Advance(s, "EVLCO", 1);
		}

		/// <summary>
		/// The card's specialisation levels (InvenCard's rules): type 0 sets them, none lower than now nor above
		/// 5, the first at least 1, their sum within 1 + Lv / 5 + limit breaks; type 1 resets them to 1, 0, 0, 0 for
		/// its gold (SC_UPDATE_MONEY). error_code 2 where there is nothing to reset or the levels break the rules, 3
		/// where the gold is short.
		/// </summary>
		static void OnUpdatePassive(Session s, CS_UpdatePassive msg)
		{
			User user = s.User;
			BasicCard card = user.GetCard(msg.card_sid);
			byte[] levels = msg.type == 1 ? new byte[] { 1, 0, 0, 0 } : msg.passive_lv;
			int points = 1 + card.iLv / 5 + card.iSkillLv - 1;
			bool valid = msg.type == 1 ? card.iPassiveLv.Sum(lv => lv) > 1
				: levels[0] >= 1 && levels.Sum(lv => lv) <= points && levels.Select((lv, i) => lv <= 5 && lv >= card.iPassiveLv[i]).All(ok => ok);
			int price = msg.type == 1 && Owns(user, card.iHandle) ? ResetGoldPerValue * s.Server.Data.Characters[card.iId].Ch_Value : 0;
			SC_UpdatePassive reply = Wire.New<SC_UpdatePassive>();
			if (Owns(user, card.iHandle) && valid && user.Gold >= price) {
				user.Gold -= price;
				if (price > 0)
					Rewards.SendMoney(s);
				card.iPassiveLv = (byte[])levels.Clone();
				Update(s, card);
			}
			else
				reply.error_code = (byte)(Owns(user, card.iHandle) && valid ? 3 : 2);
			s.Send(MSG_COMMAND.SC_UPDATE_PASSIVE, reply);
		}

		/// <summary>The count of the account's spirit stones, sent at login: the client's cap warning reads it until it asks for the list.</summary>
		public static void SendItemCount(Session s)
		{
			SC_Item_Count msg = Wire.New<SC_Item_Count>();
			msg.count = s.User.Items.Count;
			s.Send(MSG_COMMAND.SC_ITEM_COUNT, msg);
		}

		/// <summary>The account's spirit stones that no card holds.</summary>
		static void OnItemList(Session s, CS_Item_List msg)
		{
			SC_Item_List reply = Wire.New<SC_Item_List>();
			reply.count = s.User.Items.Count;
			s.Send(MSG_COMMAND.SC_ITEM_LIST, reply, s.User.Items);
		}

		/// <summary>
		/// Puts a stone of the account into a card's slot (slot i holds stones of the card's element i + 1, up to
		/// Character.SpiritStoneSlotCnt); a stone already there goes back to the list. result 1 where it doesn't fit.
		/// </summary>
		static void OnItemEquip(Session s, CS_Item_Equip msg)
		{
			User user = s.User;
			BasicItem item = user.Items.Find(kept => kept.sid == msg.item_sid);
			BasicCard card = user.GetCard(msg.card_sid);
			Character ch = Owns(user, card.iHandle) ? s.Server.Data.Characters[card.iId] : null;
			SC_Item_Equip reply = Wire.New<SC_Item_Equip>();
			if (item == null || ch == null || msg.slot >= ch.SpiritStoneSlotCnt || ch.Ch_Elements[msg.slot + 1] != s.Server.Data.Stones[item.id].It_Element) {
				reply.result = 1;
				s.Send(MSG_COMMAND.SC_ITEM_EQUIP, reply);
				return;
			}
			RemoveItem(s, item);
			if (card.iItemID[msg.slot] != 0) {
				BasicItem old = new BasicItem { sid = Rewards.NextItemSid++, id = card.iItemID[msg.slot], exp = card.iItemExp[msg.slot] };
				user.Items.Add(old);
				SC_Item_Add add = Wire.New<SC_Item_Add>();
				add.item = old;
				s.Send(MSG_COMMAND.SC_ITEM_ADD, add);
			}
			card.iItemID[msg.slot] = item.id;
			card.iItemExp[msg.slot] = item.exp;
			Update(s, card);
			s.Send(MSG_COMMAND.SC_ITEM_EQUIP, reply);
		}

		/// <summary>
		/// Feeds a stone of the list to the stone in a card's slot: its It_Base_Exp, up to the last level (SpiritStone:
		/// a level per It_Need_Exp, 6 at most), for NumValCalculator.CalcSpiritStoneEnchantPrice. result 4 without
		/// the gold, 1 where there is no such stone or the slot's stone is at its last level.
		/// </summary>
		static void OnItemEnchant(Session s, CS_Item_Enchant msg)
		{
			User user = s.User;
			BasicItem mat = user.Items.Find(kept => kept.sid == msg.item_sid);
			BasicCard card = user.GetCard(msg.card_sid);
			SC_Item_Enchant reply = Wire.New<SC_Item_Enchant>();
			Item stone = Owns(user, card.iHandle) && msg.slot < card.iItemID.Length && s.Server.Data.Stones.TryGetValue(card.iItemID[msg.slot], out Item found) ? found : null;
			int maxExp = stone == null ? 0 : (MaxStoneLv - 1) * stone.It_Need_Exp;
			int price = stone == null ? 0 : NumValCalculator.CalcSpiritStoneEnchantPrice(Math.Min(MaxStoneLv, card.iItemExp[msg.slot] / stone.It_Need_Exp + 1), stone);
			reply.result = mat == null || stone == null || card.iItemExp[msg.slot] >= maxExp ? 1 : user.Gold < price ? 4 : 0;
			if (reply.result == 0) {
				RemoveItem(s, mat);
				user.Gold -= price;
				Rewards.SendMoney(s);
				card.iItemExp[msg.slot] = Math.Min(maxExp, card.iItemExp[msg.slot] + s.Server.Data.Stones[mat.id].It_Base_Exp);
				Update(s, card);
			}
			s.Send(MSG_COMMAND.SC_ITEM_ENCHANT, reply);
		}

		/// <summary>
		/// Evolves the stone in a card's slot at its last level into the stone of its element and the next It_Value, for
		/// NumValCalculator.CalcSpiritStoneEvolutionPrice: the slot is emptied and the new stone goes to the list at exp 0
		/// (SC_ITEM_ADD), the reply's item_sid. result 4 without the gold, 1 where there is no such stone or the slot's
		/// stone is below its last level.
		/// </summary>
		static void OnItemEvol(Session s, CS_Item_Evol msg)
		{
			User user = s.User;
			BasicCard card = user.GetCard(msg.card_sid);
			SC_Item_Evol reply = Wire.New<SC_Item_Evol>();
			Item stone = Owns(user, card.iHandle) && msg.slot < card.iItemID.Length && s.Server.Data.Stones.TryGetValue(card.iItemID[msg.slot], out Item found) ? found : null;
			Item next = stone == null ? null : s.Server.Data.Stones.Values.FirstOrDefault(item => item.It_Element == stone.It_Element && item.It_Value == stone.It_Value + 1);
			reply.result = next == null || card.iItemExp[msg.slot] < (MaxStoneLv - 1) * stone.It_Need_Exp ? 1 : user.Gold < NumValCalculator.CalcSpiritStoneEvolutionPrice(stone) ? 4 : 0;
			if (reply.result == 0) {
				user.Gold -= NumValCalculator.CalcSpiritStoneEvolutionPrice(stone);
				Rewards.SendMoney(s);
				card.iItemID[msg.slot] = card.iItemExp[msg.slot] = 0;
				Update(s, card);
				BasicItem item = new BasicItem { sid = Rewards.NextItemSid++, id = next.It_ID };
				user.Items.Add(item);
				SC_Item_Add add = Wire.New<SC_Item_Add>();
				add.item = item;
				s.Send(MSG_COMMAND.SC_ITEM_ADD, add);
				reply.item_sid = item.sid;
			}
			s.Send(MSG_COMMAND.SC_ITEM_EVOL, reply);
		}

		/// <summary>Sells the account's stones of the list for their It_Selling_Price.</summary>
		static void OnItemSell(Session s, CS_Item_Sell msg)
		{
			User user = s.User;
			SC_Item_Sell reply = Wire.New<SC_Item_Sell>();
			int i = 0;
			foreach (long sid in msg.sell_item_sid.Where(sid => sid != 0).Distinct()) {
				BasicItem item = user.Items.Find(kept => kept.sid == sid);
				if (item == null)
					continue;
				reply.get_gold += s.Server.Data.Stones[item.id].It_Selling_Price;
				reply.sell_item_sid[i++] = sid;
				RemoveItem(s, item);
			}
			user.Gold += reply.get_gold;
			Rewards.SendMoney(s);
			s.Send(MSG_COMMAND.SC_ITEM_SELL, reply);
		}

		static void RemoveItem(Session s, BasicItem item)
		{
			s.User.Items.Remove(item);
			SC_Item_Remove remove = Wire.New<SC_Item_Remove>();
			remove.sid = item.sid;
			s.Send(MSG_COMMAND.SC_ITEM_REMOVE, remove);
		}

		static bool Owns(User user, long handle)
		{
			return user.Cards.Any(card => card.iHandle == handle);
		}

		static void Fail(Session s, int reason = Impossible)
		{
			SC_EnchantFail fail = Wire.New<SC_EnchantFail>();
			fail.what_the_fuck = reason;
			s.Send(MSG_COMMAND.SC_ENCHANT_FAIL, fail);
		}

		/// <summary>A card that may be sold or fed: in no team, not the support card, not locked, not the main character.</summary>
		static bool Removable(Session s, BasicCard card)
		{
			User user = s.User;
			return card.iFavorite == 0 && user.SupportCard != card.iHandle && !s.Server.Data.Characters[card.iId].IsMainCharacter
				&& !user.Teams.Values.Any(team => team.iCardHandle.Contains(card.iHandle));
		}

		static void Remove(Session s, BasicCard card)
		{
			s.User.Cards.RemoveAll(kept => kept.iHandle == card.iHandle);
			SC_Card cardMsg = Wire.New<SC_Card>();
			cardMsg.type = 2;
			cardMsg.card = card;
			s.Send(MSG_COMMAND.SC_CARD, cardMsg);
		}

		static void Update(Session s, BasicCard card)
		{
			s.User.Cards[s.User.Cards.FindIndex(kept => kept.iHandle == card.iHandle)] = card;
			SC_Card cardMsg = Wire.New<SC_Card>();
			cardMsg.type = 1;
			cardMsg.card = card;
			s.Send(MSG_COMMAND.SC_CARD, cardMsg);
		}

	}

	public partial class MasterData
	{
		Dictionary<int, Evolution> m_Evolutions;
		Dictionary<int, Item> m_Stones;
		public Dictionary<int, Evolution> Evolutions => m_Evolutions ??= Load<Evolution, Evolutions, int>("Evolutions");
		/// <summary>The Items table: spirit stones.</summary>
		public Dictionary<int, Item> Stones => m_Stones ??= Load<Item, Items, int>("Items");
	}
}
