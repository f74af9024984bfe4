// Stand-in for the Unity player: the prefabs under Resources/Prefab that hold the game's scripts, built with
// the scripts, children and values they hold (art is blank). A prefab not built here stays a blank placeholder.
using UnityEngine;

public static partial class Program
{
	static void RegisterPrefabs()
	{
		// The tutorial (TutorialManager, TT_*): the starter pick of STEP_CHARACTER_SEL, the tap that moves a step on,
		// the skip button, the captions and pictures, the arrow, and the two illustration atlases (left, right team).
		PlayerLoop.RegisterPrefab("Prefab/Tutorial/STEP_CHARACTER_SEL", BuildCharacterSelect);
		PlayerLoop.RegisterPrefab("Prefab/Tutorial/TP_TouchScreen", go => Button(go.AddComponent<TP_TouchScreen>(), "ScreenTouch"));
		PlayerLoop.RegisterPrefab("Prefab/Tutorial/TP_SkipStep", go => Button(go.AddComponent<TP_SkipStep>(), "SkipBtnClick"));
		PlayerLoop.RegisterPrefab("Prefab/Tutorial/TP_DescLeft", go => go.AddComponent<TP_DescLeft>());
		PlayerLoop.RegisterPrefab("Prefab/Tutorial/TP_DescRight", go => go.AddComponent<TP_DescRight>());
		PlayerLoop.RegisterPrefab("Prefab/Tutorial/TP_DescImg", go => go.AddComponent<TP_DescImg>());
		PlayerLoop.RegisterPrefab("Prefab/Tutorial/TP_ImgLeft", go => go.AddComponent<TP_ImgLeft>());
		PlayerLoop.RegisterPrefab("Prefab/Tutorial/TP_ImgLeftGray", go => go.AddComponent<TP_ImgLeftGray>());
		PlayerLoop.RegisterPrefab("Prefab/Tutorial/TP_ImgRight", go => go.AddComponent<TP_ImgRight>());
		PlayerLoop.RegisterPrefab("Prefab/Tutorial/TP_ImgRightGray", go => go.AddComponent<TP_ImgRightGray>());
		PlayerLoop.RegisterPrefab("Prefab/Tutorial/TP_Arrow", go => go.AddComponent<TP_Arrow>().transform.Find("SprAnim").GetComponent<UIPauseSpriteAnimation>());
		PlayerLoop.RegisterPrefab("Prefab/Tutorial/TutorialAtlasList", go =>
			go.AddComponent<TutorialAtlasList>().ar_IllustAtlas = new[] { go.transform.Find("AtlasLeft").GetComponent<UIAtlas>(), go.transform.Find("AtlasRight").GetComponent<UIAtlas>() });
		// A card's rarity badge (RarityStarsHelper): five small stars and the big one.
		PlayerLoop.RegisterPrefab("Prefab/RarityStars", go =>
		{
			RarityStarsBehaviour stars = go.AddComponent<RarityStarsBehaviour>();
			stars.m_SmallStars = new System.Collections.Generic.List<UISprite>();
			for (int i = 0; i < 5; i++)
				stars.m_SmallStars.Add(go.transform.Find("SmallStar" + i).GetComponent<UISprite>());
		});
		// The story events (StoryEventManager, SE_*) use the tutorial's captions and pictures and their own tap.
		PlayerLoop.RegisterPrefab("Prefab/StoryEvent/SP_TouchScreen", go => Button(go.AddComponent<SP_TouchScreen>(), "ScreenTouch"));
	}

	// A collider-less NGUI button on the script's own object that calls the script's method when tapped.
	static void Button(MonoBehaviour script, string method)
	{
		script.gameObject.AddComponent<UIButtonMessage>().functionName = method;
	}

	// The two teams side by side (m_ParentLeft, m_ParentRight: the main character's button), each with its info
	// panel (m_ParentLeftInfo, m_ParentRightInfo: three members and the start button) off screen, slid in by tweens.
	static void BuildCharacterSelect(GameObject go)
	{
		TP_CharacterSelect select = go.AddComponent<TP_CharacterSelect>();
		select.m_ParentLeft.localPosition = Vector3.left * 40;
		select.m_ParentRight.localPosition = Vector3.right * 40;
		select.m_ParentRightInfo.localPosition = Vector3.right * 660;
		foreach (Transform panel in new[] { select.m_ParentLeft, select.m_ParentRight, select.m_ParentLeftInfo, select.m_ParentRightInfo })
		{
			TweenPosition tween = panel.gameObject.AddComponent<TweenPosition>();
			tween.duration = 0.3f;
			tween.from = tween.to = panel.localPosition;
		}
		TweenPosition leftInfo = select.m_ParentLeftInfo.GetComponent<TweenPosition>();
		leftInfo.from = Vector3.left * 660;
		leftInfo.to = Vector3.left * 80;
		select.m_ParentLeftInfo.localPosition = leftInfo.from;
		// The members' thumbnails get their rarity badge at run time (RarityStarsHelper makes it).
		foreach (Transform info in new[] { select.m_ParentLeftInfo, select.m_ParentRightInfo })
			for (int i = 0; i < 3; i++)
				info.Find("Sub" + i).gameObject.AddComponent<RarityStarsHelper>().m_Stars = null;
	}
}
