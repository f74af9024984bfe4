// Stand-in for the Unity player: the content of the gacha and management sub-scenes that the placeholders can't
// guess (see SceneContent.cs): the gacha's lists' lengths, its tabs' radio group, types and colors, the performance
// page beside the panel (the panel hides while it plays) and the touch prompt's two tweens; the manager slots'
// positions and the skill popup's tweens.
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
		})
			PlayerLoop.ListLengths[entry.Item1] = entry.Item2;
		PlayerLoop.RegisterScene("Gacha", BuildGachaScene);
		PlayerLoop.RegisterScene("management", BuildManagementScene);
	}

	// The managers' page: the sponsor, trainer and scouter slots, each telling the page its position; the skill
	// popup's two parts, each sliding in and then out.
	static void BuildManagementScene()
	{
		GameObject root = PlayerLoop.CreatePlaceholder("SubScene_Management");
		root.SetActive(false);
		SubScene_Management scene = root.AddComponent<SubScene_Management>();
		ManagementMain main = scene.m_ManagementMain;
		main.name = "Management";
		foreach (var (slot, pos) in new[] { (main.m_SponsorSlot, eChPosition.SP), (main.m_TrainerSlot, eChPosition.TR), (main.m_ScouterSlot, eChPosition.CT) })
		{
			slot.m_Position = pos;
			slot.m_ParentBehaviour = main;
			RarityStars(slot.m_FullSizeCard);
		}
		foreach (GameObject part in new[] { scene.m_ManagerUseSkillPopup.m_MainObj, scene.m_ManagerUseSkillPopup.m_BottomObj })
		{
			part.AddComponent<TweenPosition>();
			part.AddComponent<TweenPosition>();
		}
		// A part of the popup, shown with it.
		scene.m_ManagerUseSkillPopup.m_SkillBarInfoPopup.gameObject.SetActive(true);
		root.SetActive(true);
	}

	// A full-size card's star row: a star per rarity step (up to 7), each named by its index with its effect.
	static void RarityStars(FullSizeCard card)
	{
		for (int i = 0; i < 7; i++)
			card.m_RarityStarObj.transform.Find(i + "/Eff").GetComponent<UISpriteAnimationInstant>();
	}

	static void BuildGachaScene()
	{
		GameObject root = PlayerLoop.CreatePlaceholder("SubScene_Gacha");
		root.SetActive(false);
		GachaScenePanel panel = root.AddComponent<SubScene_Gacha>().m_GachaScenePanel;
		// The tab pages start hidden: the panel's radio buttons show them.
		foreach (TabPageBehaviour tab in new[] { panel.m_RareGachaTab, panel.m_FireGachaTab, panel.m_WindGachaTab, panel.m_ElectricGachaTab,
			panel.m_LightGachaTab, panel.m_DarknessGachaTab, panel.m_FriendGachaTab })
			tab.gameObject.SetActive(false);
		// The tab buttons: a radio group that starts with none chosen (the panel chooses the rare tab).
		foreach (UICheckbox radio in new[] { panel.m_RareGachaRadioBtn, panel.m_FireGachaRadioBtn, panel.m_WindGachaRadioBtn, panel.m_ElectricGachaRadioBtn,
			panel.m_LightGachaRadioBtn, panel.m_DarknessGachaRadioBtn, panel.m_FriendGachaRadioBtn })
		{
			radio.radioButtonRoot = panel.transform;
			radio.startsChecked = false;
		}
		MentSoundPopup(panel.PrefabMentSoundPopup);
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
