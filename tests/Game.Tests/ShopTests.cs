using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class ShopTests
{
	static MenuMain Menu { get { return MenuMain.instance; } }
	static MsgBoxManager Boxes { get { return MsgBoxManager.Instance; } }
	static PlayerAssetManager Asset { get { return SingletonBehaviour<PlayerAssetManager>.Instance; } }

	static void Answer(MonoBehaviour box, string button = "OnClickYesBtn")
	{
		GameFixture.Until(() => box.gameObject.activeSelf);
		box.SendMessage(button);
	}

	// J18: stamina refill and a lodge slot for crystals, refused while the account has too few.
	[Fact]
	public void ShopRefillsStaminaAndExtendsTheLodgeForCrystals()
	{
		GameFixture.EnterMain();
		lock (GameFixture.Server.Sync)
		{
			GameFixture.Player.Stone = 0;
			GameFixture.Player.Stamina.Value = 1;
		}
		GameFixture.Relogin();
		int lodge = Asset.AssetInfo.MaxInven;
		Menu.SendMessage("ShopBtnClick");
		Menu.ShopSubMenu.SendMessage("OnClickSTBtn");
		Answer(Boxes.MsgBoxYN_Shop);
		GameFixture.Until(() => Boxes.MsgBoxYN.gameObject.activeSelf);
		Assert.Equal("크리스탈이 부족합니다.", Boxes.MsgBoxYN.m_DescLabel.text);
		Assert.Equal(1, Asset.ST);
		Boxes.MsgBoxYN.SendMessage("OnClickCloseBtn");

		lock (GameFixture.Server.Sync)
			GameFixture.Player.Stone = 10;
		Menu.SendMessage("ShopBtnClick");
		Menu.ShopSubMenu.SendMessage("OnClickSTBtn");
		Answer(Boxes.MsgBoxYN_Shop);
		GameFixture.Until(() => Boxes.MsgBoxNotice.gameObject.activeSelf);
		Assert.Equal(Asset.AssetInfo.MaxStamina, Asset.ST);
		Assert.Equal(5, Asset.Cash);
		// The HUD follows.
		Assert.Equal(Asset.ST + "/" + Asset.AssetInfo.MaxStamina, Menu.MainTopUserInfo.transform.Find("LabelST").GetComponent<UILabel>().text);
		Boxes.MsgBoxNotice.SendMessage("OnClickCloseBtn");
		Menu.SendMessage("ShopBtnClick");
		Menu.ShopSubMenu.SendMessage("OnClickInvenBtn");
		Answer(Boxes.MsgBoxYN_Shop);
		GameFixture.Until(() => Boxes.MsgBoxIncResult.gameObject.activeSelf);
		Assert.Equal(lodge + 3, Asset.AssetInfo.MaxInven);
		Assert.Equal(0, Asset.Cash);
	}

	// J19: the crystal page lists the server's products; the unpaid billing grants no crystals and the client cancels
	// its transaction; a purchase that the test makes billing pay grants the product's crystals.
	[Fact]
	public void CrystalsAreGrantedOnlyForAPaidPurchase()
	{
		GameFixture.EnterMain();
		long stone = Asset.Cash;
		Menu.SendMessage("ShopBtnClick");
		Menu.ShopSubMenu.SendMessage("OnClickCashBtn");
		// A guest is asked first whether to bind the account; the first button goes on.
		Answer(Boxes.MsgBox2Btn_hub, "OnClick1stBtn");
		CashListItem[] items = Menu.ShopSubMenu.m_BuyCashPageGrid.GetComponentsInChildren<CashListItem>();
		Assert.Equal(new[] { "10", "50", "100", "300" }, items.Select(item => item.m_CntLabel.text));

		items[0].SendMessage("OnClickBuyBtn");
		Answer(Boxes.MsgBoxYN_Shop);
		GameFixture.Until(() => Boxes.MsgBoxNotice.gameObject.activeSelf);
		Assert.Equal("게스트 계정으로는 구매할 수 없습니다.", Boxes.MsgBoxNotice.m_DescLabel.text);
		GameFixture.Until(() => GameFixture.Player.Transaction == null);
		Assert.Equal(stone, Asset.Cash);
		Assert.Equal(stone, GameFixture.Player.Stone);
		Boxes.MsgBoxNotice.SendMessage("OnClickCloseBtn");

		DRATADEXStandIns.BillingPays = true;
		try
		{
			items[1].SendMessage("OnClickBuyBtn");
			Answer(Boxes.MsgBoxYN_Shop);
			GameFixture.Until(() => Asset.Cash == stone + 55);
		}
		finally
		{
			DRATADEXStandIns.BillingPays = false;
		}
		Assert.Equal(stone + 55, GameFixture.Player.Stone);
	}

	// Confirms a guest's purchase in the hub's box and waits for the failure notice of the unpaid billing.
	static void RefusedAsGuest()
	{
		Answer(Boxes.MsgBox2Btn_hub, "OnClick1stBtn");
		GameFixture.Until(() => Boxes.MsgBoxNotice.gameObject.activeSelf);
		Assert.Equal("게스트 계정으로는 구매할 수 없습니다.", Boxes.MsgBoxNotice.m_DescLabel.text);
		Boxes.MsgBoxNotice.SendMessage("OnClickCloseBtn");
	}

	// J20: the beginner package, the premium package offered after a crystal purchase and a gift box each end in
	// the unpaid billing.
	[Fact]
	public void PackagesAndTheGiftBoxAreRefusedByTheUnpaidBilling()
	{
		GameFixture.NewAccount();
		GameFixture.EnterMain();
		long stone = Asset.Cash;
		Assert.True(Menu.BeginnerPackage.activeSelf);
		Menu.SendMessage("OnClickBeginnerPackage");
		Answer(Boxes.MsgBoxBuyBeginnerPackage);
		RefusedAsGuest();

		DRATADEXStandIns.BillingPays = true;
		try
		{
			SingletonBehaviour<DRATADEXInAppPurchaseManager>.Instance.BuyItem("crystal_pack_1");
			GameFixture.Until(() => Boxes.MsgBoxNotice.gameObject.activeSelf);
		}
		finally
		{
			DRATADEXStandIns.BillingPays = false;
		}
		Boxes.MsgBoxNotice.SendMessage("OnClickYesBtn");
		MsgBoxPurchasePackage package = null;
		GameFixture.Until(() => (package = UnityEngine.Object.FindObjectOfType<MsgBoxPurchasePackage>()) != null);
		package.SendMessage("OnClickPurchaseBtn");
		RefusedAsGuest();

		Menu.GiftBox.SendMessage("OnClickGiftBox");
		Answer(Boxes.MsgBoxBuyGiftBox);
		RefusedAsGuest();
		Assert.Equal(stone + 10, GameFixture.Player.Stone);
		Assert.Equal(0, GameFixture.Player.GiftBoxes);
	}

	// J21: the gift boxes and buffs that the account holds come at login; a box opens into a card of the gift box's
	// card box and the next one waits; a buff shows in the lobby and its popup.
	[Fact]
	public void GiftBoxOpensACardAndABuffShows()
	{
		GameFixture.EnterMain();
		lock (GameFixture.Server.Sync)
		{
			GameFixture.Player.GiftBoxes = 2;
			GameFixture.Player.GiftBoxNext = DateTime.UtcNow;
			GameFixture.Player.Buffs.Add((1, DateTime.UtcNow.AddHours(24)));
		}
		GameFixture.Relogin();
		int cards = Singleton<Inventory>.Instance.Cards.Count;
		Assert.Equal("2/10", Menu.GiftBox.m_InfoLabel.text);
		Menu.GiftBox.SendMessage("OnClickGiftBox");
		Transform slot = Boxes.MsgBoxOpenGiftBox.m_RewardObjList[0].transform;
		Assert.True(slot.Find("NONE/OpenBtn").gameObject.activeInHierarchy);
		Boxes.MsgBoxOpenGiftBox.SendMessage("OnClickOpenBtn");
		GameFixture.Until(() => Boxes.MsgBoxReward.gameObject.activeSelf && Menu.GiftBox.m_InfoLabel.text.Contains(":"));
		Assert.Equal(cards + 1, Singleton<Inventory>.Instance.Cards.Count);
		Character card = SingletonBehaviour<DBManager>.Instance.GetCharacter(Singleton<CashPriceManager>.Instance.GiftBoxHistory[0].Val);
		Assert.Equal(SingletonBehaviour<DBManager>.Instance.GetText(card.Ch_Name_ID_Symbol), slot.Find("CARD/RewardLabel").GetComponent<UILabel>().text);
		Assert.False(Boxes.MsgBoxOpenGiftBox.m_RewardObjList[1].transform.Find("NONE/OpenBtn").gameObject.activeSelf);
		Assert.Equal(1, GameFixture.Player.GiftBoxes);

		Menu.BuffItemListObject.GetComponent<CMainBuffItemList>().arBuffItem[0].SendMessage("BuffItemClick");
		Assert.Equal("경험치 2배", Boxes.MsgBoxBuffPopup.LabelDouble.text);
	}

	// J05: the guest bound to a new hub account goes back to the title, which logs in as the hub account and finds
	// the guest's account. Afterwards the device is a guest's again.
	[Fact]
	public void GuestBoundToAHubAccountLogsInAsIt()
	{
		GameFixture.EnterMain();
		DRATADEXHubManager hub = SingletonBehaviour<DRATADEXHubManager>.Instance;
		string hubFile = Path.Combine(Application.persistentDataPath, "hub.json");
		string kept = File.ReadAllText(hubFile), guest = hub.GuestUID, name = Asset.NickName;
		try
		{
			MenuMain first = Menu;
			Menu.SendMessage("OnClickGuestBind");
			// The title logs in by itself again, now as the hub account.
			GameFixture.Until(() => Application.loadedLevelName == "main" && Menu != first);
			GameFixture.Wait(2f);
			Assert.False(hub.IsGuest);
			Assert.Equal(hub.HubUID, GameFixture.Player.Id);
			Assert.Equal(name, Asset.NickName);
			Assert.False(Asset.AssetInfo.IsGuest);
		}
		finally
		{
			// The device as before, seen by a new start of the app's hub manager.
			File.WriteAllText(hubFile, kept);
			PlayerPrefs.SetString("guestuid", guest);
			UnityEngine.Object.Destroy(hub.gameObject);
			GameFixture.NewAccount();
		}
	}

	// J36: the option popup shows its version and its rows' names, and its close button closes it; the options
	// switched off in it are read back at the title (PlayerPrefs; push from the push plugin); a language change goes
	// back to the title, in that language; the tutorial reset goes back to the title with the tutorial to do again.
	[Fact]
	public void OptionsAreKeptAndTheTutorialResets()
	{
		GameFixture.EnterMain();
		OptionManager options = Singleton<OptionManager>.Instance;
		try
		{
			Menu.SendMessage("OptionBtnClick");
			GameFixture.Wait(0.5f);
			OptionInfoPopup popup = Menu.OptionPopup;
			UILabel version = popup.m_TwPosPopup.transform.Find("LabelVersion").GetComponent<UILabel>();
			Assert.True(version.gameObject.activeInHierarchy && version.text.StartsWith("버전 v"));
			Assert.Equal("영어", popup.LangItemList[1].GetComponentInChildren<UILabel>().text);
			foreach (int item in new[] { 0, 3, 4, 5 })   // music, push, vibration, speech bubbles
				popup.ItemList[item].SendMessage("OffClickItem");
			popup.LangItemList[1].GetComponentInChildren<UICheckbox>().SendMessage("OnClick");
			popup.SendMessage("OnClickCloseBtn");
			GameFixture.Until(() => !popup.gameObject.activeSelf);
			MenuMain first = Menu;
			Answer(Boxes.MsgBoxNotice);
			GameFixture.Until(() => Application.loadedLevelName == "main" && Menu != first);
			Assert.Equal(eLanguage.en, options.Language);
			Assert.Equal("Buy gold", SingletonBehaviour<DBManager>.Instance.GetText("ui_cashshop_gold_buy"));
			Assert.False(options.SndBGMOn || options.PushOn || options.Vibration || options.SpeechBubble);
			Assert.True(options.SndEffOn);
			Assert.False(SingletonBehaviour<DRATADEXPushManager>.Instance.GetOnOffState());
		}
		finally
		{
			foreach (eOPTION option in new[] { eOPTION.BGM, eOPTION.PUSH, eOPTION.VIBRATION, eOPTION.SPEECHBUBBLE })
				options.SaveOptionValue(option, true);
			SingletonBehaviour<DRATADEXPushManager>.Instance.OnOff(true);
			options.SaveLanguageValue(eLanguage.ko);
			options.Initialize();
		}

		GameServerStandIn.User user = GameFixture.Player;
		GameFixture.Wait(2f);
		Menu.SendMessage("TutorialAllReset");
		GameFixture.Until(() => Application.loadedLevelName == "Login");
		Assert.Equal(0, user.Tutorial);
	}
}
