// Stand-in for the Unity player: the prefabs under Resources/Prefab whose scripts nothing asks for by type, built with
// the scripts, children and values they hold (art is blank), and the voice warning that scenes name. A prefab not
// built here stays a blank placeholder.
using UnityEngine;

public static partial class Program
{
	static void RegisterPrefabs()
	{
		// The tutorial (TutorialManager, TT_*): the starter pick of STEP_CHARACTER_SEL, the tap that moves a step on and
		// the skip button. (The captions, pictures and arrow get their scripts where the code asks for them.)
		PlayerLoop.RegisterPrefab("Prefab/Tutorial/STEP_CHARACTER_SEL", BuildCharacterSelect);
		PlayerLoop.RegisterPrefab("Prefab/Tutorial/TP_TouchScreen", go => Button(go.AddComponent<TP_TouchScreen>(), "ScreenTouch"));
		PlayerLoop.RegisterPrefab("Prefab/Tutorial/TP_SkipStep", go => Button(go.AddComponent<TP_SkipStep>(), "SkipBtnClick"));
		// The story events' tap (StoryEventManager, SE_TouchScreen).
		PlayerLoop.RegisterPrefab("Prefab/StoryEvent/SP_TouchScreen", go => Button(go.AddComponent<SP_TouchScreen>(), "ScreenTouch"));
		// The card thumbnails of the team preview (MainBattleTeamFormationView) and the battle's result popups.
		PlayerLoop.RegisterPrefab("Prefab/Main/CardThumb", go => go.AddComponent<MenuCardThumb>());
		PlayerLoop.RegisterPrefab("Prefab/Main/CardThumbFriend", go => go.AddComponent<MenuCardThumbFriend>());
		PlayerLoop.RegisterPrefab("Prefab/Battle_New/BattleClearPopup", BuildClearPopup);
		PlayerLoop.RegisterPrefab("Prefab/Battle_New/BattleLosePopup", go => go.AddComponent<BattleLosePopup>());
		// The duplicate-login popup: its OK button goes back to the title.
		PlayerLoop.RegisterPrefab("Prefab/DupLoginPopup", go => Button(go.AddComponent<DupLoginPopup>(), "DupLoginOkButtonClick"));
	}

	// The clear popup: its five reward boxes' flashes fade in and out on their own object (EndFadeIn).
	static void BuildClearPopup(GameObject go)
	{
		BattleClearPopup popup = go.AddComponent<BattleClearPopup>();
		for (int i = 0; i < 5; i++)
		{
			CFadeInOut flash = popup.ParentClearPopup.Find("Box" + i + "/BoxFlash").gameObject.AddComponent<CFadeInOut>();
			UnityEngine.Object.DestroyImmediate(flash.FadeIn.gameObject);
			UnityEngine.Object.DestroyImmediate(flash.FadeOut.gameObject);
			flash.FadeIn = flash.gameObject.AddComponent<TweenAlpha>();
			flash.FadeOut = flash.gameObject.AddComponent<TweenAlpha>();
		}
	}

	// The voice warning that a card's voice button instantiates while voices are off (a scene's Prefab... field): its
	// script, and its "don't show again" box on its own object, which tells the script each change.
	static void MentSoundPopup(GameObject prefab)
	{
		UICheckbox box = prefab.AddComponent<UICheckbox>();
		box.startsChecked = false;
		box.functionName = "OnActivateSound";
		prefab.AddComponent<MsgBoxMentSoundOnOff>().DontShowCheckBox = box;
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
	}
}
