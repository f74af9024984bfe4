using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class GachaTests
{
	// The gacha sub-scene opened from the main menu's button, as its page answer loads it.
	static GachaScenePanel OpenGacha()
	{
		GameFixture.EnterMain();
		MenuMain.instance.SendMessage("OnClickGacha");
		GameFixture.Until(() => GachaScenePanel.Instance != null && GachaScenePanel.Instance.gameObject.activeInHierarchy);
		return GachaScenePanel.Instance;
	}

	// Back to the account's cards as they were before the test (the other tests look for theirs on the card list's
	// first page), no managers, and in again.
	static void Relogin(List<BasicCard> cards)
	{
		lock (GameFixture.Server.Sync)
		{
			GameFixture.Player.Cards = cards;
			GameFixture.Player.Managers = new Manager[3];
		}
		GameFixture.Relogin();
	}

	// A draw's performance tapped through to its finish popup, each new card's info popup closed, then the
	// popup closed back to the panel; the drawn cards.
	internal static List<InvenCard> PlayDraw(GachaScenePanel panel, int count, bool backToPanel = true)
	{
		GachaPerformPage page = panel.m_PerformPage;
		GachaFinishPopupBehaviour finish = page.m_GachaFinishPopup;
		CardInfoPopup info = MsgBoxManager.Instance.CardInfoPopup;
		GameFixture.Until(() => page.gameObject.activeSelf);
		for (int i = 0; !finish.gameObject.activeSelf; i++, GameFixture.Wait(0.5f))
			page.SendMessage("OnClickScreen");
		for (int i = 0; !finish.IsOpenFinished; i++, GameFixture.Wait(0.5f))
			if (info.gameObject.activeSelf)
				info.SendMessage("OnClickCloseBtn");
		List<InvenCard> cards = (count == 1 ? new[] { finish.m_SingleCard } : finish.m_CardList.Take(count))
			.Select(card => card.m_CardContent.CardInfo).ToList();
		page.SendMessage("OnClickScreen");
		GameFixture.Until(() => !page.gameObject.activeSelf && panel.gameObject.activeSelf == backToPanel);
		return cards;
	}

	// J17: the free single draw, a paid single and a ten draw with the account's crystals; the drawn cards are in
	// the card list; a ten draw without the crystals shows the game's refusal.
	[Fact]
	public void DrawsOnceFreeOncePaidAndTenTimes()
	{
		GameFixture.EnterMain();
		List<BasicCard> cards = GameFixture.Player.Cards.ToList();
		lock (GameFixture.Server.Sync)
		{
			GameFixture.Player.Stone = GachaSceneTab.GachaCashCost * 11;
			GameFixture.Player.GachaSavedPoint = 0;
			GameFixture.Player.FreeGachaTime = DateTime.UtcNow;
		}
		GameFixture.Relogin();
		var errors = new List<string>();
		Application.RegisterLogCallback((text, stack, type) => errors.Add(text));
		try
		{
			GachaScenePanel panel = OpenGacha();
			PlayerAssetManager asset = SingletonBehaviour<PlayerAssetManager>.Instance;
			GachaSceneTab rare = panel.m_RareGachaTab.GetComponent<GachaSceneTab>();
			Assert.True(GachaScenePanel.IsFreeGachaTime);
			int before = Singleton<Inventory>.Instance.Cards.Count;

			// The event's card list, by rarity; a tab's character speaks.
			rare.SendMessage("OnClickCardListBtn");
			Assert.True(panel.m_MsgBoxCardList.gameObject.activeSelf);
			Character star5 = SingletonBehaviour<DBManager>.Instance.GetGachaTable(GachaScenePanel.GachaEventInfo.Gacha_table, 5)[0];
			Assert.Contains(SingletonBehaviour<DBManager>.Instance.GetText(star5.Ch_Name_ID_Symbol),
				panel.m_MsgBoxCardList.m_Content5StarObj.transform.Find("ListLabel").GetComponent<UILabel>().text);
			panel.m_MsgBoxCardList.SendMessage("OnClickCloseBtn");
			UICamera.Tap(panel.m_FireGachaRadioBtn.gameObject);
			GameFixture.Wait(0.5f);
			Assert.True(panel.m_FireGachaTab.gameObject.activeSelf);
			panel.m_FireGachaTab.SendMessage("OnClickPlayVoiceBtn");
			UICamera.Tap(panel.m_RareGachaRadioBtn.gameObject);
			GameFixture.Wait(0.5f);
			Assert.True(panel.m_RareGachaTab.gameObject.activeSelf);

			rare.SendMessage("OnClickGo1Btn");
			List<InvenCard> drawn = PlayDraw(panel, 1);
			Assert.False(GachaScenePanel.IsFreeGachaTime);
			Assert.Equal(GachaSceneTab.GachaCashCost * 11, asset.Cash);

			rare.SendMessage("OnClickGo1Btn");
			MsgBoxManager.Instance.MsgBoxYN.SendMessage("OnClickYesBtn");
			drawn.AddRange(PlayDraw(panel, 1));
			Assert.Equal(GachaSceneTab.GachaCashCost * 10, asset.Cash);

			rare.SendMessage("OnClickGo10Btn");
			MsgBoxManager.Instance.MsgBoxYN.SendMessage("OnClickYesBtn");
			drawn.AddRange(PlayDraw(panel, 10));
			Assert.Equal(0, asset.Cash);
			Assert.Equal(GachaSceneTab.GachaFullSavedPoint, asset.AssetInfo.GachaSavedPoint);

			List<int> table = new[] { 3, 4, 5 }.SelectMany(r => SingletonBehaviour<DBManager>.Instance.GetGachaTable(GachaScenePanel.GachaEventInfo.Gacha_table, r)).Select(c => c.Ch_ID).ToList();
			Assert.Equal(12, drawn.Count);
			Assert.All(drawn, card => Assert.Contains(card.ID, table));
			Assert.Equal(before + 12, Singleton<Inventory>.Instance.Cards.Count);
			Assert.Equal(drawn.Select(c => c.ID).OrderBy(id => id), Singleton<Inventory>.Instance.Cards.Values.Skip(before).Select(c => c.ID).OrderBy(id => id));

			rare.SendMessage("OnClickGo10Btn");
			MsgBoxManager.Instance.MsgBoxYN.SendMessage("OnClickYesBtn");
			Assert.Equal("크리스탈 부족", MsgBoxManager.Instance.MsgBoxYN.m_TitleLabel.text);
			Assert.Empty(errors);
		}
		finally
		{
			Application.RegisterLogCallback(null);
			Relogin(cards);
		}
	}

	// A paid draw that the server finds unpaid (the crystals were spent since the client last heard of them) is
	// refused with the game's shortage message, and nothing is drawn.
	[Fact]
	public void ADrawTheServerFindsUnpaidIsRefused()
	{
		GameFixture.EnterMain();
		lock (GameFixture.Server.Sync)
		{
			GameFixture.Player.Stone = GachaSceneTab.GachaCashCost;
			GameFixture.Player.FreeGachaTime = DateTime.UtcNow.AddDays(1);
		}
		GameFixture.Relogin();
		try
		{
			GachaScenePanel panel = OpenGacha();
			int before = Singleton<Inventory>.Instance.Cards.Count;
			lock (GameFixture.Server.Sync)
				GameFixture.Player.Stone = 0;
			panel.m_RareGachaTab.SendMessage("OnClickGo1Btn");
			MsgBoxManager.Instance.MsgBoxYN.SendMessage("OnClickYesBtn");
			GameFixture.Until(() => MsgBoxManager.Instance.MsgBoxYN.gameObject.activeSelf && MsgBoxManager.Instance.MsgBoxYN.m_TitleLabel.text == "크리스탈 부족");
			GameFixture.Wait(1f);
			Assert.False(panel.m_PerformPage.gameObject.activeSelf);
			Assert.Equal(before, Singleton<Inventory>.Instance.Cards.Count);
		}
		finally
		{
			GameFixture.Relogin();
		}
	}

	// A manager card put in its slot through the selection sub-scene, as a player picks it from the list.
	static void Assign(ManagementMain main, ManagerSlotBehaviour slot, int characterId)
	{
		slot.SendMessage("OnClickSlot");
		GameFixture.Until(() => main.ManagementSelection != null && main.ManagementSelection.gameObject.activeInHierarchy);
		ManagementSelection selection = main.ManagementSelection;
		GameFixture.Wait(1f);
		CardListUIContent content = selection.m_CardListUI.m_CardContentList.First(c => c.CardInfo != null && c.CardInfo.ID == characterId);
		UICamera.Tap(content.gameObject);
		Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(content.CardInfo.CharInfo.Skill_Main_ID);
		Assert.Equal("@" + UIUtil.ConvertToCoolTimeStr(NumValCalculator.CalcSkillCoolTime(skill, 1)), selection.m_ActiveSkillCoolTimeLabel.text);
		selection.SendMessage("OnClickSelectBtn");
		GameFixture.Until(() => !selection.gameObject.activeSelf);
		Assert.Equal(characterId, Singleton<ManagementManager>.Instance.GetSlot(slot.m_Position).SlotCard?.ID);
	}

	// J16: on the MANAGE page a sponsor and a scouter are set from their slots; the sponsor's skill gives its gold,
	// the scouter's skill scouts a card through the gacha's performance; a skill cooling down is refused.
	[Fact]
	public void ManagersAreSetAndUseTheirSkills()
	{
		GameFixture.EnterMain();
		List<BasicCard> cards = GameFixture.Player.Cards.ToList();
		lock (GameFixture.Server.Sync)
			foreach (int id in new[] { 31501, 33701 })
				GameFixture.Player.Cards.Add(GameFixture.Server.Accounts.NewCard(id));
		GameFixture.Relogin();
		var errors = new List<string>();
		Application.RegisterLogCallback((text, stack, type) => errors.Add(text));
		try
		{
			MenuMain.instance.SendMessage("RightArrowClick");
			GameFixture.Until(() => ManagementMain.Instance != null && ManagementMain.Instance.gameObject.activeInHierarchy);
			ManagementMain main = ManagementMain.Instance;
			Assign(main, main.m_SponsorSlot, 31501);
			Assign(main, main.m_ScouterSlot, 33701);

			PlayerAssetManager asset = SingletonBehaviour<PlayerAssetManager>.Instance;
			long gold = asset.Gold;
			Skill sponsorSkill = SingletonBehaviour<DBManager>.Instance.GetSkill(SingletonBehaviour<DBManager>.Instance.GetCharacter(31501).Skill_Main_ID);
			main.m_SponsorSlot.SendMessage("OnClickUseBtn");
			MsgBoxManager.Instance.MsgBoxUseManagerSkill.SendMessage("OnClickYesBtn");
			// The gold comes before the skill's own answer, which sets the slot's cool time.
			GameFixture.Until(() => Singleton<ManagementManager>.Instance.GetSlot(eChPosition.SP).ChargeCompleteTime > DateTime.Now.AddSeconds(NumValCalculator.CalcSkillCoolTime(sponsorSkill, 1) - 60));
			Assert.Equal(gold + (long)NumValCalculator.CalcSkillEffectValue(sponsorSkill, 0, 1, 1), asset.Gold);

			int before = Singleton<Inventory>.Instance.Cards.Count;
			main.m_ScouterSlot.SendMessage("OnClickUseBtn");
			MsgBoxManager.Instance.MsgBoxUseManagerSkill.SendMessage("OnClickYesBtn");
			GameFixture.Until(() => GachaScenePanel.Instance != null && GachaScenePanel.Instance.m_PerformPage.gameObject.activeSelf, 20f);
			Assert.True(GachaScenePanel.Instance.IsBySkill);
			List<InvenCard> drawn = PlayDraw(GachaScenePanel.Instance, 1, false);
			Assert.Equal(before + 1, Singleton<Inventory>.Instance.Cards.Count);
			Assert.Contains(Singleton<Inventory>.Instance.Cards.Values, card => card.ID == drawn[0].ID && card.IsNew);

			main.m_ScouterSlot.SendMessage("OnClickUseBtn");
			MsgBoxManager.Instance.MsgBoxUseManagerSkill.SendMessage("OnClickYesBtn");
			GameFixture.Until(() => MsgBoxManager.Instance.MsgBoxNotice.gameObject.activeSelf);
			Assert.Equal(SingletonBehaviour<DBManager>.Instance.GetText("ui_n_error_skill_cooltime"), MsgBoxManager.Instance.MsgBoxNotice.m_DescLabel.text);
			Assert.Empty(errors);
		}
		finally
		{
			Application.RegisterLogCallback(null);
			Relogin(cards);
		}
	}
}
