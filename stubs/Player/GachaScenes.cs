// Stand-in for the Unity player: the content of the gacha and management sub-scenes (what their scene files
// hold: the objects that the scripts' lists and abstract tween fields name, popups hidden until opened).
using System.Linq;
using UnityEngine;

public static partial class Program
{
	static void RegisterGachaScenes()
	{
		PlayerLoop.RegisterScene("Gacha", BuildGachaScene);
	}

	// A placeholder child's component, wired as the scene wires it.
	static T Child<T>(Component parent, string name) where T : Component
	{
		return parent.transform.Find(name).GetComponent<T>();
	}

	static System.Collections.Generic.List<T> Children<T>(Component parent, string name, int count) where T : Component
	{
		return Enumerable.Range(0, count).Select(i => Child<T>(parent, name + i)).ToList();
	}

	// The rarity stars prefab: a big star and seven small ones.
	static void Stars(RarityStarsBehaviour stars)
	{
		stars.m_SmallStars = Children<UISprite>(stars, "SmallStar", 7);
	}

	// The scouting screen: the seven tabs, the performance page beside the panel (the panel hides while it
	// plays) with ten start and landing points and ships, its finish popup with the single card and ten cards.
	static void BuildGachaScene()
	{
		GameObject root = PlayerLoop.CreatePlaceholder("SubScene_Gacha");
		root.SetActive(false);
		GachaScenePanel panel = root.AddComponent<SubScene_Gacha>().m_GachaScenePanel;
		foreach (GachaSceneTab tab in new[] { panel.m_RareGachaTab, panel.m_FireGachaTab, panel.m_WindGachaTab, panel.m_ElectricGachaTab,
			panel.m_LightGachaTab, panel.m_DarknessGachaTab, panel.m_FriendGachaTab }.Select(t => t.GetComponent<GachaSceneTab>()))
		{
			tab.m_BtnsTw = Child<TweenPosition>(tab, "m_BtnsTw");
			tab.m_BtnShineEffs = Children<UISpriteAnimationInstant>(tab, "BtnShineEff", 2);
		}
		panel.m_FriendGachaTab.GetComponent<GachaSceneTab>().m_TabType = GachaSceneTab.eTabType.FRIEND;
		panel.m_FireGachaTab.GetComponent<GachaSceneTab>().m_TabColor = eChElement.fire;
		panel.m_WindGachaTab.GetComponent<GachaSceneTab>().m_TabColor = eChElement.wind;
		panel.m_ElectricGachaTab.GetComponent<GachaSceneTab>().m_TabColor = eChElement.electric;
		panel.m_LightGachaTab.GetComponent<GachaSceneTab>().m_TabColor = eChElement.light;
		panel.m_DarknessGachaTab.GetComponent<GachaSceneTab>().m_TabColor = eChElement.darkness;
		panel.m_MsgBoxCardList.gameObject.SetActive(false);

		GachaPerformPage page = panel.m_PerformPage;
		page.transform.parent = root.transform;
		page.m_StartPointList = Children<Transform>(page, "StartPoint", 10);
		page.m_LandingPointList = Children<Transform>(page, "LandingPoint", 10);
		page.m_ShipList = Children<GachaShipBehaviour>(page, "Ship", 10);
		page.m_TouchScreenEffObj.AddComponent<TweenAlphaGroup>();
		page.m_TouchScreenEffObj.AddComponent<TweenAlphaGroup>().style = UITweener.Style.Loop;
		// Wired below the placeholders' depth: a popup of its own, with its cards' rarity stars.
		Object.Destroy(page.m_GachaFinishPopup.gameObject);
		GachaFinishPopupBehaviour popup = Child<GachaFinishPopupBehaviour>(page, "FinishPopup");
		page.m_GachaFinishPopup = popup;
		popup.m_SingleCard = Child<SealedCardBehaviour>(popup, "m_SingleCard");
		popup.m_CardList = Children<SealedCardBehaviour>(popup, "Card", 10);
		foreach (SealedCardBehaviour card in popup.m_CardList.Append(popup.m_SingleCard))
		{
			Stars(card.m_CardContent.GetComponent<RarityStarsHelper>().m_Stars);
			card.m_CardContent.m_ImgSpr.atlas = Child<UIAtlas>(card.m_CardContent.m_ImgSpr, "atlas");
		}
		popup.gameObject.SetActive(false);
		page.gameObject.SetActive(false);
		root.SetActive(true);
	}
}
