using UnityEngine;
using Xunit;

[Collection("game")]
public class TutorialTests
{
	static TutorialManager Tutorial { get { return SingletonBehaviour<TutorialManager>.Instance; } }

	// The tap on a step's touch screen (or another tutorial object), as the prefab's button sends it.
	static void Tap(string name)
	{
		UICamera.Tap(Tutorial.GetObject(name));
		GameFixture.Wait(0.5f);
	}

	// The continue prompt that MenuMain shows to a player whose tutorial stopped at a save point.
	static void LogInAtSavedStep(int step, string button)
	{
		lock (GameFixture.Server.Sync)
			GameFixture.Player.Tutorial = (ushort)step;
		GameFixture.Relogin();
		MsgBox2BtnBehaviour prompt = MsgBoxManager.Instance.MsgBox2Btn;
		Assert.True(prompt.gameObject.activeSelf);
		prompt.SendMessage(button);
	}

	// J37: a new player picks the starter team, taps through the first talk, skips the rest of it up to the
	// event match; resumed at the last save point, the tutorial runs to its end, and the next login leaves it off.
	[Fact]
	public void NewPlayerTapsThroughTheTutorialToItsEnd()
	{
		GameFixture.NewAccount();
		GameFixture.LogIn();
		Assert.True(TutorialManager.CreateInstance);
		Assert.True(Tutorial.IsState(eTutorialStep.STEP_CHARACTER_SEL));
		TP_CharacterSelect select = UnityEngine.Object.FindObjectOfType<TP_CharacterSelect>();
		select.SendMessage("MainLeftBtnClick");
		GameFixture.Wait(1f);
		select.SendMessage("LeftSelectBtnClick");
		GameFixture.Until(() => Tutorial.IsState(eTutorialStep.STEP_TALK1));
		Assert.Equal(4, Singleton<Inventory>.Instance.Cards.Count);
		// The first talk is a save point.
		GameFixture.Until(() => GameFixture.Player.Tutorial == (int)eTutorialStep.STEP_TALK1);
		Assert.Equal(SingletonBehaviour<DBManager>.Instance.GetText("tutorial_002_desc"), Tutorial.GetObject("TT_DescLeft").GetComponent<TP_DescLeft>().LabelDesc.text);

		Tap("TT_TouchScreen");
		Assert.True(Tutorial.IsState(eTutorialStep.STEP_TALK2));
		Tap("TT_SkipStep");
		Assert.True(Tutorial.IsState(eTutorialStep.STEP_TALK50));
		Assert.Null(Tutorial.GetObject("TT_SkipStep"));

		// After the scout (STEP_GACHA8) the tutorial saves at its last talk.
		LogInAtSavedStep((int)eTutorialStep.STEP_END_TUTORIAL1, "OnClick1stBtn");
		GameFixture.Wait(0.5f);
		Assert.True(Tutorial.IsState(eTutorialStep.STEP_END_TUTORIAL1));
		Tap("TT_TouchScreen");
		Tap("TT_TouchScreen");
		Assert.True(TutorialManager.EndTutorial);
		Assert.False(TutorialManager.CreateInstance);
		GameFixture.Until(() => GameFixture.Player.Tutorial == TutorialManager.c_nCompleteStep);

		GameFixture.Relogin();
		Assert.False(TutorialManager.CreateInstance);
		Assert.False(MsgBoxManager.Instance.MsgBox2Btn.gameObject.activeSelf);
	}

	// J36's reset: restarting from the continue prompt sends the player back to the title, and the next login
	// starts the tutorial over at the starter pick, with the cards kept.
	[Fact]
	public void RestartFromThePromptStartsTheTutorialOver()
	{
		GameFixture.EnterMain();
		LogInAtSavedStep((int)eTutorialStep.STEP_TALK_2_1, "OnClick2ndBtn");
		MenuMain first = MenuMain.instance;
		// The title logs the player in again by itself.
		GameFixture.Until(() => Application.loadedLevelName == "main" && MenuMain.instance != first && MenuMain.instance != null);
		Assert.Equal(0, GameFixture.Player.Tutorial);
		GameFixture.Wait(2f);
		Assert.True(Tutorial.IsState(eTutorialStep.STEP_CHARACTER_SEL));
		Assert.NotNull(Object.FindObjectOfType<TP_CharacterSelect>());
		Assert.NotEmpty(Singleton<Inventory>.Instance.Cards);
	}

	// J38: the story of a match (before entering it) plays its steps on taps, then runs the end action.
	[Fact]
	public void StoryEventOfAMatchRunsToItsEndAction()
	{
		GameFixture.EnterMain();
		StoryEventManager story = SingletonBehaviour<StoryEventManager>.Instance;
		bool ended = false;
		Assert.True(story.ExecuteProcStart(TutorialManager.c_nFirstMatchId, eSE_EVENTTYPE.SE_PrevEnter));
		story.SetProcEndAction(() => ended = true);
		Assert.Equal(SingletonBehaviour<DBManager>.Instance.GetText("se_10101_1_d"), story.GetObject("SE_DescLeft").GetComponent<TP_DescLeft>().LabelDesc.text);

		UICamera.Tap(story.GetObject("SE_TouchScreen"));
		Assert.Equal(2, story.m_CurrentStep);
		Assert.Equal(SingletonBehaviour<DBManager>.Instance.GetText("se_10101_2_d"), story.GetObject("SE_DescRight").GetComponent<TP_DescRight>().LabelDesc.text);
		Assert.False(ended);
		UICamera.Tap(story.GetObject("SE_TouchScreen"));
		Assert.True(ended);
		Assert.Equal(0, story.m_CurrentMatchId);
	}
}
