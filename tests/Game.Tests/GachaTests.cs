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

	// A draw's performance tapped through to its finish popup, each new card's info popup closed, then the
	// popup closed back to the panel; the drawn cards.
	static List<InvenCard> PlayDraw(GachaScenePanel panel, int count)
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
		GameFixture.Until(() => panel.gameObject.activeSelf && !page.gameObject.activeSelf);
		return cards;
	}

	// J17: the free single draw, a paid single and a ten draw with the account's crystals; the drawn cards are in
	// the card list; a ten draw without the crystals shows the game's refusal.
	[Fact]
	public void DrawsOnceFreeOncePaidAndTenTimes()
	{
		GameFixture.EnterMain();
		lock (GameFixture.Server.Sync)
			GameFixture.Player.Stone = GachaSceneTab.GachaCashCost * 11;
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
			GameFixture.Relogin();
		}
	}
}
