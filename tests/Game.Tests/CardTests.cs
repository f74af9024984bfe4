using System;
using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;

// Card management (the CardManage sub-scene) against the game server stand-in, on the account's own cards.
[Collection("game")]
public class CardTests
{
	// From the main scene: the card menu, then a tab's button, as the scene's buttons call them.
	static CardManageMain Open(string tabBtnClick)
	{
		GameFixture.EnterMain();
		MenuMain.instance.SendMessage("OnClickCardManage");
		MenuMain.instance.CardManageSubMenu.SendMessage(tabBtnClick);
		GameFixture.Until(() => CardManageMain.Instance != null && CardManageMain.Instance.gameObject.activeInHierarchy);
		GameFixture.Wait(1f);
		return CardManageMain.Instance;
	}

	static void Close(CardManageMain main)
	{
		main.OnClickPrevSceneBtn();
		GameFixture.Wait(1f);
	}

	// Taps the card's cell in the shared card list, on its page (turned to with the list's page buttons).
	static void TapInList(CardManageMain main, long handle)
	{
		CardListUI list = main.m_CardListUI;
		while (list.CurPage > 1)
			list.SendMessage("OnClickPrevBtn");
		while (list.CurPage < list.MaxPage && !list.m_CardContentList.Any(c => c.CardInfo != null && c.CardInfo.Handle == handle))
			list.SendMessage("OnClickNextBtn");
		CardListUIContent content = list.m_CardContentList.First(c => c.CardInfo != null && c.CardInfo.Handle == handle);
		UICamera.Tap(content.gameObject);
		GameFixture.Wait(0.5f);
	}

	// A new card of the account, as the server gives one (SC_CARD add), at a level and limit break (iSkillLv - 1).
	static long Give(int characterId, ushort level = 1, ushort skillLv = 1)
	{
		long handle;
		lock (GameFixture.Server.Sync)
		{
			GameServerStandIn.User user = GameFixture.Player;
			BasicCard card = GameFixture.Server.Accounts.NewCard(characterId);
			card.iLv = level;
			card.iSkillLv = skillLv;
			user.Cards.Add(card);
			handle = card.iHandle;
			SC_Card msg = Wire.New<SC_Card>();
			msg.card = card;
			user.Session.Send(MSG_COMMAND.SC_CARD, msg);
		}
		GameFixture.Until(() => Singleton<Inventory>.Instance.GetCard(handle) != null);
		return handle;
	}

	// The account's gold, as the server sends it (SC_UPDATE_MONEY).
	static void SetGold(long gold)
	{
		lock (GameFixture.Server.Sync)
		{
			SC_UpdateMoney money = Wire.New<SC_UpdateMoney>();
			money.gold = GameFixture.Player.Gold = gold;
			money.stone = GameFixture.Player.Stone;
			GameFixture.Player.Session.Send(MSG_COMMAND.SC_UPDATE_MONEY, money);
		}
		GameFixture.Until(() => SingletonBehaviour<PlayerAssetManager>.Instance.Gold == gold);
	}

	// J09: a starter member is auto-deployed in team 1 from the list's popup; leaving the tab saves the teams
	// (CS_UpdateTeam) and the server sends them back at the next login.
	[Fact]
	public void FormationIsSavedAndComesBackAtLogin()
	{
		CardManageMain main = Open("FormationBtnClick");
		Assert.True(main.m_FormationTap.gameObject.activeSelf);
		TeamFormation team = Singleton<TeamFormationManager>.Instance.GetFormation(1);
		InvenCard member = Singleton<Inventory>.Instance.Cards.Values.First(card => !team.HasCard(card) && !card.CharInfo.IsMainCharacter);

		TapInList(main, member.Handle);
		CardManagePopupUI popup = main.m_FormationTap.GetComponent<FormationTap>().m_CardManagePopupUI;
		Assert.True(popup.gameObject.activeSelf);
		popup.SendMessage("OnClickMainBtn");
		Assert.True(team.HasCard(member));
		Assert.Contains(main.m_CardListUI.m_CardContentList, c => c.CardInfo == member && c.IsDeployed);

		Close(main);
		GameFixture.Until(() => { lock (GameFixture.Server.Sync) return GameFixture.Player.Teams[0].iCardHandle.Contains(member.Handle); });
		GameFixture.Relogin();
		Assert.True(Singleton<TeamFormationManager>.Instance.GetFormation(1).HasCard(Singleton<Inventory>.Instance.GetCard(member.Handle)));
	}

	// J09: on a new account, a card put first into the empty team 5's support slot (the arrows, the card, the slot) is
	// not made its ace, as the support slot never is; the team saves, the account signs in again, and another account's
	// partner list (which shows each account's ace) answers.
	[Fact]
	public void SupportCardFirstInAnEmptyTeamIsNotItsAce()
	{
		GameFixture.NewAccount();
		GameFixture.EnterMain();
		long handle = Give(10121);
		CardManageMain main = Open("FormationBtnClick");
		FormationTap formation = main.m_FormationTap.GetComponent<FormationTap>();
		for (int i = 0; i < 4; i++)
			formation.SendMessage("OnRightArrowClick");
		TapInList(main, handle);
		FormationUIContent slot = formation.m_Grid.transform.Find("5/PVP0").GetComponent<FormationUIContent>();
		UICamera.Tap(slot.gameObject);
		Assert.Equal(handle, slot.CardInfo.Handle);
		Assert.False(slot.IsAce);

		Close(main);
		GameFixture.Until(() => { lock (GameFixture.Server.Sync) return GameFixture.Player.SupportCard == handle && GameFixture.Player.Teams.ContainsKey(4); });
		GameFixture.Relogin();
		Assert.Null(Singleton<TeamFormationManager>.Instance.GetFormation(5).Ace);
		// The server keeps this account under another id, so that the device's next login makes another one.
		lock (GameFixture.Server.Sync)
			GameFixture.Server.Accounts.Rename(GameFixture.Player, "kept" + Guid.NewGuid().ToString("N"));
		SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle = 0;
		GameFixture.ToTitle();
		GameFixture.EnterMain();
		bool answered = false;
		Singleton<FriendListManager>.Instance.ReqFriendList(true, () => answered = true);
		GameFixture.Until(() => answered);
	}

	// J13: two cards sold from the sell tab: removed on both sides, the gold and GP of CalcGoldPrice/CalcGpPrice
	// added; a locked card is kept by the server.
	[Fact]
	public void SellRemovesTheCardsForGoldAndGp()
	{
		GameFixture.EnterMain();
		long a = Give(10501), b = Give(10502);
		CardManageMain main = Open("SellBtnClick");
		PlayerAssetManager asset = SingletonBehaviour<PlayerAssetManager>.Instance;
		long gold = asset.Gold;
		Character ch = SingletonBehaviour<DBManager>.Instance.GetCharacter(10501), ch2 = SingletonBehaviour<DBManager>.Instance.GetCharacter(10502);
		TapInList(main, a);
		TapInList(main, b);
		SellTap sell = main.m_SellTap.GetComponent<SellTap>();
		int expected = NumValCalculator.CalcGoldPrice(1, ch) + NumValCalculator.CalcGoldPrice(1, ch2);
		Assert.Equal(expected, sell.ExpectedGold);

		sell.SendMessage("OnClickSellBtn");
		if (MsgBoxManager.Instance.MsgBoxYN.gameObject.activeSelf)
			MsgBoxManager.Instance.MsgBoxYN.SendMessage("OnClickYesBtn");
		GameFixture.Until(() => asset.Gold == gold + expected);
		Assert.Null(Singleton<Inventory>.Instance.GetCard(a));
		Assert.Null(Singleton<Inventory>.Instance.GetCard(b));
		lock (GameFixture.Server.Sync)
			Assert.Equal(ch.Ch_Base_Gp + ch2.Ch_Base_Gp, GameFixture.Player.GP);
		Close(main);
	}

	// J11: two cards fed to another from the enchant tab, one of its own character (a limit break, as
	// IsLimitBreakableCondition counts it): the materials gone, the gold of CalcEnchantPrice taken, the base's exp,
	// level and limit breaks as the game's rules give them, kept on the server.
	[Fact]
	public void EnchantFeedsTheMaterialToTheBase()
	{
		GameFixture.EnterMain();
		long baseHandle = Give(10501), mat = Give(10502), same = Give(10501);
		CardManageMain main = Open("EnchantBtnClick");
		PlayerAssetManager asset = SingletonBehaviour<PlayerAssetManager>.Instance;
		long gold = asset.Gold;
		EnchantTap enchant = main.m_EnchantTap.GetComponent<EnchantTap>();
		TapInList(main, baseHandle);
		enchant.m_CardManagePopupUI.SendMessage("OnClickMainBtn");
		TapInList(main, mat);
		TapInList(main, same);
		InvenCard matCard = Singleton<Inventory>.Instance.GetCard(mat), sameCard = Singleton<Inventory>.Instance.GetCard(same);
		Assert.Equal(NumValCalculator.CalcEnchantPrice(1, matCard.CharInfo) + NumValCalculator.CalcEnchantPrice(1, sameCard.CharInfo), enchant.ExpectedGold);
		int exp = enchant.ExpectedExp, price = enchant.ExpectedGold;

		enchant.SendMessage("OnClickEnchantBtn");
		if (MsgBoxManager.Instance.MsgBoxYN.gameObject.activeSelf)
			MsgBoxManager.Instance.MsgBoxYN.SendMessage("OnClickYesBtn");
		InvenCard fed = Singleton<Inventory>.Instance.GetCard(baseHandle);
		GameFixture.Until(() => fed.Exp == exp);
		Assert.Null(Singleton<Inventory>.Instance.GetCard(mat));
		Assert.Null(Singleton<Inventory>.Instance.GetCard(same));
		Assert.Equal(1, fed.LimitBreakCnt);
		Assert.Equal(NumValCalculator.CalcLv(exp, fed.CharInfo, fed.CharInfo.Ch_MaxLv), fed.Lv);
		Assert.Equal(gold - price, asset.Gold);
		lock (GameFixture.Server.Sync)
		{
			Assert.Equal(fed.Lv, GameFixture.Player.GetCard(baseHandle).iLv);
			Assert.Equal(2, GameFixture.Player.GetCard(baseHandle).iSkillLv);
		}
		Close(main);
	}

	// J11: a trade card (13901) fed from the enchant tab to an evolved base of Ch_Value 4 (31211, evolved from 31201) at
	// its last limit break: the base and the trade card go for the enchant's gold, and in their place the account has a
	// Lv1 card of another evolved character of Ch_Value 4, which the trade result shows.
	[Fact]
	public void TradeCardTradesTheBaseForAnotherCharacter()
	{
		GameFixture.EnterMain();
		long baseHandle = Give(31211, 40, 6), mat = Give(13901);
		SetGold(10000);
		CardManageMain main = Open("EnchantBtnClick");
		EnchantTap enchant = main.m_EnchantTap.GetComponent<EnchantTap>();
		TapInList(main, baseHandle);
		enchant.m_CardManagePopupUI.SendMessage("OnClickMainBtn");
		TapInList(main, mat);
		Assert.Equal(1, enchant.TradeMediumCnt);
		var before = Singleton<Inventory>.Instance.Cards.Keys.ToList();

		enchant.SendMessage("OnClickEnchantBtn");
		MsgBoxRewardBehaviour reward = MsgBoxManager.Instance.MsgBoxReward;
		// The trade's own answer: the box titled for it (an earlier test may leave the box open with another).
		GameFixture.Until(() => reward.gameObject.activeSelf && reward.m_TitleLabel.text == SingletonBehaviour<DBManager>.Instance.GetText("ui_trade_title"));
		Assert.Null(Singleton<Inventory>.Instance.GetCard(baseHandle));
		Assert.Null(Singleton<Inventory>.Instance.GetCard(mat));
		InvenCard traded = Singleton<Inventory>.Instance.Cards.Values.Single(c => !before.Contains(c.Handle));
		Assert.Equal(traded.ID, reward.m_RewardListItems[0].CardInfo.ID);
		Assert.Equal(1, traded.Lv);
		Assert.True(traded.CharInfo.IsEvolutioned && traded.CharInfo.Ch_Value == 4 && traded.CharInfo.Ch_Number != 31201);
		Assert.Equal(10000 - NumValCalculator.CalcEnchantPrice(40, SingletonBehaviour<DBManager>.Instance.GetCharacter(13901)), SingletonBehaviour<PlayerAssetManager>.Instance.Gold);
		reward.SendMessage("OnClickConfirmBtn");
		if (MsgBoxManager.Instance.CardInfoPopup.gameObject.activeSelf)
			MsgBoxManager.Instance.CardInfoPopup.Close();
		Close(main);
	}

	// J10: the card list's element filter and sort; a card's details from its popup in the list (level, stats as
	// InvenCard computes them) and its lock
	// (CS_CardLock) there, marked on both sides; a locked card can't be fed to another (SC_ENCHANT_FAIL, the
	// client's "impossible" box).
	[Fact]
	public void CardDetailLocksTheCardAgainstEnchant()
	{
		GameFixture.EnterMain();
		long baseHandle = Give(10501), mat = Give(10502);
		CardManageMain main = Open("FormationBtnClick");
		CardListUI list = main.m_CardListUI;
		UICamera.Tap(list.m_FireFilterBtn.gameObject);
		Assert.Contains(list.m_CardContentList, c => c.CardInfo != null && c.CardInfo.Handle == mat);
		Assert.All(list.m_CardContentList.Where(c => c.CardInfo != null), c => Assert.Equal(eChElement.fire, c.CardInfo.CharInfo.Ch_Element));
		UICamera.Tap(list.m_AllFilterBtn.gameObject);
		list.SendMessage("OnClickSortCategoryBtn");
		UICamera.Tap(list.m_SortOptionListObj.transform.Find("ListBox/LV").gameObject);
		Assert.Equal(CardListUI.eSortCategory.LV, list.SortCategory);
		Assert.Equal(Singleton<Inventory>.Instance.Cards.Values.Where(c => !c.CharInfo.Ch_Position.IsManager()).Max(c => c.Lv), list.m_CardContentList[0].CardInfo.Lv);

		TapInList(main, mat);
		main.m_FormationTap.GetComponent<FormationTap>().m_CardManagePopupUI.SendMessage("OnClickInformBtn");
		CardInfoPopup info = MsgBoxManager.Instance.CardInfoPopup;
		GameFixture.Until(() => info.gameObject.activeInHierarchy);
		InvenCard card = Singleton<Inventory>.Instance.GetCard(mat);
		Assert.Same(card, info.CardInfo);
		Assert.Equal(string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_level"), 1), info.m_CurLvLabel.text);
		Assert.Equal(NumValCalculator.CalcPOW(1, card.CharInfo), card.POW);
		info.SendMessage("OnClickPlayVoiceBtn");
		// The full-size view fetches the card's picture from the card-art host.
		info.SendMessage("OnClickFullSizeCard");
		GameFixture.Until(() => info.m_FullSizeCard.m_HighImgTexture.enabled);
		info.SendMessage("OnClickFullSizeCard");
		info.SendMessage("OnClickFavoriteBtn");
		GameFixture.Until(() => card.Favorite == 1);
		lock (GameFixture.Server.Sync)
			Assert.Equal(1, GameFixture.Player.GetCard(mat).iFavorite);
		info.Close();
		Close(main);

		CS_Enchant req = new CS_Enchant { enchant_card = baseHandle };
		req.resource_card[0] = mat;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(req);
		GameFixture.Until(() => MsgBoxManager.Instance.MsgBoxNotice.gameObject.activeSelf);
		Assert.NotNull(Singleton<Inventory>.Instance.GetCard(mat));
		MsgBoxManager.Instance.MsgBoxNotice.SendMessage("OnClickYesBtn");
	}

	// J12: a card at its highest level evolves by its recipe (Evolutions: 31102 with 31101 and 31201 into 31112)
	// for the recipe's gold; the materials are gone and the card is the result at level 1, on both sides.
	[Fact]
	public void EvolutionTurnsTheCardIntoTheRecipesResult()
	{
		GameFixture.EnterMain();
		long baseHandle = Give(31102, 40), a = Give(31101), b = Give(31201);
		PlayerAssetManager asset = SingletonBehaviour<PlayerAssetManager>.Instance;
		lock (GameFixture.Server.Sync)
		{
			SC_UpdateMoney money = Wire.New<SC_UpdateMoney>();
			money.gold = GameFixture.Player.Gold = 30000;
			GameFixture.Player.Session.Send(MSG_COMMAND.SC_UPDATE_MONEY, money);
		}
		GameFixture.Until(() => asset.Gold == 30000);
		CardManageMain main = Open("EvolutionBtnClick");
		EvolutionTap evolution = main.m_EvolutionTap.GetComponent<EvolutionTap>();
		TapInList(main, baseHandle);
		evolution.m_CardManagePopupUI.SendMessage("OnClickMainBtn");
		Assert.Equal(20000, evolution.ExpectedGold);

		evolution.SendMessage("OnClickEvolutionBtn");
		InvenCard card = Singleton<Inventory>.Instance.GetCard(baseHandle);
		GameFixture.Until(() => card.ID == 31112);
		Assert.Equal(1, card.Lv);
		Assert.Null(Singleton<Inventory>.Instance.GetCard(a));
		Assert.Null(Singleton<Inventory>.Instance.GetCard(b));
		Assert.Equal(10000, asset.Gold);
		lock (GameFixture.Server.Sync)
			Assert.Equal(31112, GameFixture.Player.GetCard(baseHandle).iId);
		GameFixture.Wait(5f);
		Close(main);
	}

	// J14: two points of a level-10 card (1 + 10 / 5) put into its first special skill (40181's HP-boost passive, which
	// the detail applies outside a battle) from its detail, confirmed (CS_UpdatePassive), kept on both sides; the
	// reset's confirm quotes its price (1000 gold for each of the card's three stars) and the player's gold: short of
	// it, the shortage notice shows and the levels stay; with it, the gold goes and the levels come back.
	[Fact]
	public void SpecializationIsConfirmedAndReset()
	{
		GameFixture.EnterMain();
		long handle = Give(40181, 10);
		CardManageMain main = Open("FormationBtnClick");
		TapInList(main, handle);
		main.m_FormationTap.GetComponent<FormationTap>().m_CardManagePopupUI.SendMessage("OnClickInformBtn");
		CardInfoPopup info = MsgBoxManager.Instance.CardInfoPopup;
		GameFixture.Until(() => info.gameObject.activeInHierarchy);
		info.SendMessage("OnClickOpenSpecializePopupBtn");
		SpecializePopupBehaviour specialize = info.m_SpecializePopup;
		Assert.Equal(2, specialize.RemainPoint);
		UICamera.Tap(specialize.m_PlusBtns[1].gameObject);
		UICamera.Tap(specialize.m_PlusBtns[1].gameObject);
		Assert.Equal(0, specialize.RemainPoint);

		specialize.SendMessage("OnClickConfirmBtn");
		InvenCard card = Singleton<Inventory>.Instance.GetCard(handle);
		GameFixture.Until(() => card.GetSpecializeLv(1) == 2);
		lock (GameFixture.Server.Sync)
			Assert.Equal(2, GameFixture.Player.GetCard(handle).iPassiveLv[1]);

		PlayerAssetManager asset = SingletonBehaviour<PlayerAssetManager>.Instance;
		long gold = asset.Gold;
		SetGold(3 * Cards.ResetGoldPerValue - 1);
		info.SendMessage("OnClickOpenSpecializePopupBtn");
		specialize.SendMessage("OnClickResetBtn");
		Assert.Equal(string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_specialization_reset3"), asset.Gold), specialize.m_MsgBoxYN.m_DescLabel.text);
		specialize.m_MsgBoxYN.SendMessage("OnClickYesBtn");
		GameFixture.Until(() => specialize.m_MsgBoxNotice.gameObject.activeInHierarchy);
		specialize.m_MsgBoxNotice.SendMessage("OnClickCloseBtn");
		Assert.Equal(2, card.GetSpecializeLv(1));

		SetGold(3 * Cards.ResetGoldPerValue);
		info.SendMessage("OnClickOpenSpecializePopupBtn");
		specialize.SendMessage("OnClickResetBtn");
		specialize.m_MsgBoxYN.SendMessage("OnClickYesBtn");
		GameFixture.Until(() => card.GetSpecializeLv(1) == 0);
		Assert.Equal(0, asset.Gold);
		info.Close();
		Close(main);
		SetGold(gold);
	}

	// J15: from the detail of a starter card with a fire slot (10121), a fire stone of the account's list is
	// equipped (CS_Item_Equip), another is fed to it for CalcSpiritStoneEnchantPrice (CS_Item_Enchant), a third
	// is sold for its It_Selling_Price (CS_Item_Sell); the list and the card follow on both sides.
	[Fact]
	public void SpiritStonesAreEquippedEnchantedAndSold()
	{
		GameFixture.EnterMain();
		long[] sids = new long[3];
		lock (GameFixture.Server.Sync)
		{
			GameServerStandIn.User user = GameFixture.Player;
			for (int i = 0; i < 3; i++)
			{
				BasicItem item = new BasicItem { sid = 1000000 + user.Items.Count + i * 1000 + new System.Random().Next(1000), id = 1001 };
				user.Items.Add(item);
				sids[i] = item.sid;
				SC_Item_Add add = Wire.New<SC_Item_Add>();
				add.item = item;
				user.Session.Send(MSG_COMMAND.SC_ITEM_ADD, add);
			}
		}
		InvenCard card = Singleton<Inventory>.Instance.Cards.Values.First(c => c.ID == 10121);
		CardManageMain main = Open("FormationBtnClick");
		CardInfoPopup info = MsgBoxManager.Instance.CardInfoPopup;
		SpiritStonePopup popup = OpenFirstStoneSlot(main, card);
		PlayerAssetManager asset = SingletonBehaviour<PlayerAssetManager>.Instance;

		Choose(popup, sids[0], "OnClickAddPopupChangeBtn", info);
		GameFixture.Until(() => card.GetSpiritStone(0) != null && card.GetSpiritStone(0).ID == 1001);
		Assert.Null(Singleton<SpiritStoneInventory>.Instance.GetSpiritStone(sids[0]));

		long gold = asset.Gold;
		Choose(popup, sids[1], "OnClickAddPopupEnchantBtn", info);
		GameFixture.Until(() => card.GetSpiritStone(0).Exp == 50);
		Assert.Equal(gold - 100, asset.Gold);

		Choose(popup, sids[2], "OnClickAddPopupSellBtn", info);
		GameFixture.Until(() => Singleton<SpiritStoneInventory>.Instance.GetSpiritStone(sids[2]) == null);
		Assert.Equal(gold, asset.Gold);
		lock (GameFixture.Server.Sync)
		{
			Assert.DoesNotContain(GameFixture.Player.Items, item => sids.Contains(item.sid));
			Assert.Equal(50, GameFixture.Player.GetCard(card.Handle).iItemExp[0]);
		}
		info.Close();
		Close(main);
	}

	// The card's detail from the list, then its first stone slot, whose popup lists the stones.
	static SpiritStonePopup OpenFirstStoneSlot(CardManageMain main, InvenCard card)
	{
		TapInList(main, card.Handle);
		main.m_FormationTap.GetComponent<FormationTap>().m_CardManagePopupUI.SendMessage("OnClickInformBtn");
		CardInfoPopup info = MsgBoxManager.Instance.CardInfoPopup;
		GameFixture.Until(() => info.gameObject.activeInHierarchy);
		UICamera.Tap(info.m_SpiritStoneSlotList[0].gameObject);
		SpiritStonePopup popup = info.m_SpiritStonePopup;
		GameFixture.Until(() => popup.m_SpiritStoneListObj.activeSelf && Singleton<SpiritStoneInventory>.Instance.IsInit);
		return popup;
	}

	// J15: the fire stone of It_Value 2 (1005) at its last level in the first slot of a starter card (10121) evolves from
	// the slot's detail for CalcSpiritStoneEvolutionPrice (CS_Item_Evol): the slot is emptied and the fire stone of the
	// next It_Value (1009) is in the list at exp 0, shown in the reward popup.
	[Fact]
	public void SpiritStoneAtItsLastLevelEvolvesIntoTheNextStone()
	{
		GameFixture.EnterMain();
		InvenCard card = Singleton<Inventory>.Instance.Cards.Values.First(c => c.ID == 10121);
		lock (GameFixture.Server.Sync)
		{
			BasicCard kept = GameFixture.Player.GetCard(card.Handle);
			kept.iItemID[0] = 1005;
			kept.iItemExp[0] = 5 * 400;
			SC_Card msg = Wire.New<SC_Card>();
			msg.type = 1;
			msg.card = kept;
			GameFixture.Player.Session.Send(MSG_COMMAND.SC_CARD, msg);
		}
		GameFixture.Until(() => card.GetSpiritStone(0) != null && card.GetSpiritStone(0).IsMaxLv);
		SetGold(10000);
		CardManageMain main = Open("FormationBtnClick");
		CardInfoPopup info = MsgBoxManager.Instance.CardInfoPopup;
		SpiritStonePopup popup = OpenFirstStoneSlot(main, card);
		Assert.True(popup.m_EvolutionBtnObj.activeSelf);

		popup.SendMessage("OnClickEvolutionBtn");
		info.m_MsgBoxYN.SendMessage("OnClickYesBtn");
		MsgBoxRewardBehaviour reward = MsgBoxManager.Instance.MsgBoxReward;
		GameFixture.Until(() => reward.gameObject.activeSelf && reward.m_TitleLabel.text == SingletonBehaviour<DBManager>.Instance.GetText("ui_item_evol_title"));
		Assert.Null(card.GetSpiritStone(0));
		Assert.Contains(Singleton<SpiritStoneInventory>.Instance.SpiritStones.Values, stone => stone.ID == 1009 && stone.Exp == 0);
		Assert.Equal(10000 - 2000, SingletonBehaviour<PlayerAssetManager>.Instance.Gold);
		reward.SendMessage("OnClickConfirmBtn");
		info.Close();
		Close(main);
	}

	// Taps the stone's cell in the spirit stone list, then the button of its detail, and confirms.
	static void Choose(SpiritStonePopup popup, long sid, string button, CardInfoPopup info)
	{
		SpiritStoneBehaviour cell = popup.m_StoneContentList.First(c => c.StoneInfo != null && c.StoneInfo.Handle == sid);
		UICamera.Tap(cell.gameObject);
		popup.SendMessage(button);
		Assert.True(info.m_MsgBoxYN.gameObject.activeSelf);
		info.m_MsgBoxYN.SendMessage("OnClickYesBtn");
		GameFixture.Wait(1f);
	}

	// J15: the cap warning of the battle page, on a new start of the app with more stones than the cap (the count
	// that the server sends at login, SC_ITEM_COUNT).
	[Fact]
	public void SpiritStonesOverTheCapAreWarnedOf()
	{
		GameFixture.EnterMain();
		SpiritStoneInventory stones = Singleton<SpiritStoneInventory>.Instance;
		lock (GameFixture.Server.Sync)
			for (int i = 0; i <= stones.MaxSpiritStoneCnt; i++)
				GameFixture.Player.Items.Add(new BasicItem { sid = 2000000 + i, id = 1002 });
		stones.Clear();
		stones.IsInit = false;
		GameFixture.Relogin();
		MenuMain.instance.setMainPage(eMAINPAGE.BATTLE);
		Assert.True(MsgBoxManager.Instance.MsgBoxSpiritStoneLimitOver.gameObject.activeSelf);

		lock (GameFixture.Server.Sync)
			GameFixture.Player.Items.RemoveAll(item => item.sid >= 2000000);
		stones.IsInit = false;
		GameFixture.Relogin();
	}
}
