using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public partial class TutorialTests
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

	// The command that a tutorial match's step points at (the kick-off pass, the pass, the skill, the attack or
	// steal), else the attack, and the shot once the explanations are over.
	static string[] PointedCommands()
	{
		switch ((eTutorialStep)Tutorial.m_CurrentStep)
		{
			case eTutorialStep.STEP_EVENTMATCH3_1: case eTutorialStep.STEP_MATCH10_1: case eTutorialStep.STEP_MATCH11_4: case eTutorialStep.STEP_MATCH11_7: return new[] { "CommandPass" };
			// The pass, once a steal has won the ball back.
			case eTutorialStep.STEP_MATCH_4_13: return new[] { BattlePlayManager.Instance.BallOwnCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer ? "CommandPass" : "CommandAttack" };
			case eTutorialStep.STEP_EVENTMATCH4_1: case eTutorialStep.STEP_EVENTMATCH6_7: case eTutorialStep.STEP_MATCH11_1: case eTutorialStep.STEP_MATCH11_8: case eTutorialStep.STEP_MATCH_3_13: case eTutorialStep.STEP_MATCH_4_14: case eTutorialStep.STEP_MATCH_4_17: return new[] { "CommandSkill" };
			// No pointer: the block, while the rival pushes into our half as the step waits for.
			case eTutorialStep.STEP_MATCH_4_7: return new[] { "CommandPass", "CommandWait" };
			case eTutorialStep.STEP_MATCH11_12: case eTutorialStep.STEP_MATCH_3_12: case eTutorialStep.STEP_MATCH_3_15: return new[] { "CommandAttack" };
			case eTutorialStep.STEP_EVENTMATCH7: case eTutorialStep.STEP_MATCH11_15: case eTutorialStep.STEP_MATCH12: case eTutorialStep.STEP_MATCH_3_19: case eTutorialStep.STEP_MATCH_4_18_1: return new[] { "CommandShoot", "CommandAttack", "CommandPass", "CommandWait" };
			default: return new[] { "CommandAttack", "CommandShoot", "CommandPass", "CommandWait" };
		}
	}

	// The event match as the player follows it to its end: each talk tapped on, the skill's use popup confirmed,
	// the pointed command taken when the command menu has come in.
	static void PlayEventMatch()
	{
		// The match's draws start from a known point, whatever ran before.
		UnityEngine.Random.seed = 1;
		for (int frame = 0; BattleSceneManager.Instance.m_CurrentBattleState != eSTATE_BATTLESCENE.STATE_STAGEEND; frame++)
		{
			Assert.True(frame < 30 * 600, "the event match stayed at " + (eTutorialStep)Tutorial.m_CurrentStep);
			GameObject touch = Tutorial.GetObject("TT_TouchScreen");
			Transform use = PopupPanelManager.Instance.TransformSkillInfoUse;
			if (frame % 15 == 0 && touch != null)
				UICamera.Tap(touch);
			else if (frame % 15 == 0 && use.gameObject.activeInHierarchy && use.GetComponent<SkillInfoPopupBehaviour>() != null)
				use.SendMessage("OnClickUseBtn");
			else if (CommandPanelManager.Instance.IsEnableCommand())
				foreach (string name in PointedCommands())
				{
					Transform command = CommandPanelManager.Instance.ParentCommand.Find(name);
					if (command.gameObject.activeSelf && !command.GetComponent<TweenPosition>().enabled && command.Find("BattleCommandBtn/Enable").gameObject.activeSelf)
					{
						UICamera.Tap(command.Find("BattleCommandBtn").gameObject);
						break;
					}
				}
			PlayerLoop.Frame();
		}
	}

	// J37: a new player picks the starter team, taps through the first talk, skips the rest of it, plays the
	// event match as its steps point, skips the talk after it, sets a card in the formation as pointed, then goes
	// on as each part points: the league's three matches, enchant, the manager, the missions and the scout, up
	// to the last talk; the tutorial ends, and the next login leaves it off.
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

		Tap("TT_TouchScreen");
		GameFixture.Until(() => Application.loadedLevelName == "Battle" && Tutorial.IsState(eTutorialStep.STEP_EVENTMATCH1_1));
		PlayEventMatch();
		Assert.Equal(eSTAGERESULT.WIN, BattlePlayManager.Instance.StageResult);
		// Home, as the result's home button loads the main scene: the talk after the event match, which may be skipped.
		SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.MAIN);
		GameFixture.Until(() => Application.loadedLevelName == "main" && MenuMain.instance != null && Tutorial.IsState(eTutorialStep.STEP_TALK_2_1));
		Tap("TT_SkipStep");
		for (int i = 0; i < 4; i++)
			Tap("TT_TouchScreen");
		Assert.True(Tutorial.IsState(eTutorialStep.STEP_FORMAION4));

		// Formation: the card menu, its formation tab, a card of the list tapped, then a slot for it, and back.
		MenuMain.instance.SendMessage("OnClickCardManage");
		Tap("TT_TouchScreen");
		MenuMain.instance.CardManageSubMenu.SendMessage("FormationBtnClick");
		GameFixture.Until(() => CardManageMain.Instance != null && CardManageMain.Instance.gameObject.activeInHierarchy);
		GameFixture.Wait(1f);
		Tap("TT_TouchScreen");
		CardManageMain main = CardManageMain.Instance;
		TeamFormation team = Singleton<TeamFormationManager>.Instance.GetFormation(1);
		CardListUIContent card = main.m_CardListUI.m_CardContentList.First(c => c.CardInfo != null && !team.HasCard(c.CardInfo));
		UICamera.Tap(card.gameObject);
		for (int i = 0; i < 5; i++)
			Tap("TT_TouchScreen");
		Assert.True(Tutorial.IsState(eTutorialStep.STEP_FORMAION14));
		FormationUIContent slot = main.m_FormationTap.GetComponentsInChildren<FormationUIContent>().First(c => c.IsFocused);
		UICamera.Tap(slot.gameObject);
		Assert.True(team.HasCard(card.CardInfo));
		main.OnClickPrevSceneBtn();
		GameFixture.Until(() => GameFixture.Player.Tutorial == (int)eTutorialStep.STEP_MATCH1);

		PlaySecondMatch();
		PlayEnchantPart();
		PlayThirdMatch();
		PlayManagerPart();
		PlayFourthMatch();
		PlayMissions();
		PlayScout();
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
