// Stand-in for the Unity player: the content of the gacha sub-scene that the placeholders can't guess (see
// SceneContent.cs): its lists' lengths, its tabs' types and colors, the performance page beside the panel
// (the panel hides while it plays) and the touch prompt's two tweens.
using System.Linq;
using UnityEngine;

public static partial class Program
{
	static void RegisterGachaScenes()
	{
		foreach (var entry in new (string, int)[]
		{
			("GachaSceneTab.m_BtnShineEffs", 2),
			("GachaPerformPage.m_StartPointList", 10),      // a ten draw's cards
			("GachaPerformPage.m_LandingPointList", 10),
			("GachaPerformPage.m_ShipList", 10),
			("GachaFinishPopupBehaviour.m_CardList", 10),
			("LimitBreakInfoBehaviour.m_LimitBreakPoints", NumValCalculator.MaxLimitBreakCnt),   // the new card's info popup
			("BasicStatDisplayBehaviour.m_GuideGauges", 1),
			("CardInfoPopup.m_SpiritStoneSlotList", 3),     // Character.SpiritStoneSlotCnt: up to three more elements
			("CardInfoPopup.m_SpecializeSlots", 4),         // BasicCard.iPassiveLv
		})
			PlayerLoop.ListLengths[entry.Item1] = entry.Item2;
		PlayerLoop.RegisterScene("Gacha", BuildGachaScene);
	}

	// A full-size card's star row: a star per rarity step (up to 7), each named by its index with its effect.
	static void RarityStars(FullSizeCard card)
	{
		for (int i = 0; i < 7; i++)
			card.m_RarityStarObj.transform.Find(i + "/Eff").GetComponent<UISpriteAnimationInstant>();
	}

	static void BuildGachaScene()
	{
		// The new card's info popup (main scene).
		RarityStars(MsgBoxManager.Instance.CardInfoPopup.m_FullSizeCard);
		GameObject root = PlayerLoop.CreatePlaceholder("SubScene_Gacha");
		root.SetActive(false);
		GachaScenePanel panel = root.AddComponent<SubScene_Gacha>().m_GachaScenePanel;
		panel.m_FriendGachaTab.GetComponent<GachaSceneTab>().m_TabType = GachaSceneTab.eTabType.FRIEND;
		panel.m_FireGachaTab.GetComponent<GachaSceneTab>().m_TabColor = eChElement.fire;
		panel.m_WindGachaTab.GetComponent<GachaSceneTab>().m_TabColor = eChElement.wind;
		panel.m_ElectricGachaTab.GetComponent<GachaSceneTab>().m_TabColor = eChElement.electric;
		panel.m_LightGachaTab.GetComponent<GachaSceneTab>().m_TabColor = eChElement.light;
		panel.m_DarknessGachaTab.GetComponent<GachaSceneTab>().m_TabColor = eChElement.darkness;
		// The page is built beside the panel, and as deep as the drawn cards' thumbnails.
		Object.Destroy(panel.m_PerformPage.gameObject);
		GachaPerformPage page = panel.m_PerformPage = root.transform.Find("m_PerformPage").GetComponent<GachaPerformPage>();
		page.gameObject.SetActive(false);
		page.m_TouchScreenEffObj.AddComponent<TweenAlphaGroup>();
		page.m_TouchScreenEffObj.AddComponent<TweenAlphaGroup>().style = UITweener.Style.Loop;
		// The drawn cards' thumbnails hold the season's thumbnail atlas.
		foreach (SealedCardBehaviour card in page.m_GachaFinishPopup.m_CardList.Append(page.m_GachaFinishPopup.m_SingleCard))
			card.m_CardContent.m_ImgSpr.atlas.name = Singleton<ResourceManager>.Instance.GetThumbnailAtlasName(1);
		root.SetActive(true);
	}
}
