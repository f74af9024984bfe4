using System.Linq;
using UnityEngine;
using Xunit;

public partial class TutorialTests
{
	// J37, the missions: they follow the league's last match in the same session (its ranking and reward, then a
	// won match's missions); a player who comes back at their save point has started no match since the app
	// started, so the tutorial goes on at the scout, which it saves, with the main page as it is.
	[Fact]
	public void MissionPartResumedWithNoMatchStartedGoesOnAtTheScout()
	{
		GameFixture.EnterMain();
		// What a new start of the app holds: no match started.
		Singleton<MatchManager>.Instance.InitializePlayStart();
		LogInAtSavedStep((int)eTutorialStep.STEP_MISSION1, "OnClick1stBtn");
		GameFixture.Until(() => GameFixture.Player.Tutorial == (int)eTutorialStep.STEP_GACHA1);
		GameFixture.Wait(0.5f);
		Assert.True(Tutorial.IsState(eTutorialStep.STEP_GACHA1));
		Assert.Equal(SingletonBehaviour<DBManager>.Instance.GetText("tutorial_264_desc"), Tutorial.GetObject("TT_DescLeft").GetComponent<TP_DescLeft>().LabelDesc.text);
		Assert.Equal(eMAINPAGE.MAIN, MenuMain.instance.CurPage);
		Assert.False(MenuMain.instance.m_MatchRankingPopup.gameObject.activeSelf);
	}

	// J37, the missions, right after the league's last match: the talk, the league's ranking and reward, the won
	// league and a match of it, whose mission list opens; a cleared mission's reward taken, the talk, the list closed and
	// the home button as pointed; the tutorial saves at the scout.
	static void PlayMissions()
	{
		for (int i = 0; i < 4; i++)
			Tap("TT_TouchScreen");
		Expect(eTutorialStep.STEP_MISSION5);
		MenuMain menu = MenuMain.instance;
		menu.m_MatchRankingPopup.SendMessage("OkBtnClick");
		GameFixture.Wait(1f);
		MsgBoxManager.Instance.MsgBoxReward.SendMessage("OnClickConfirmBtn");
		GameFixture.Wait(1f);
		Expect(eTutorialStep.STEP_MISSION7);
		ShownRows<MenuChapterListItem>(menu.CurGameList).First(c => c.m_ChapterInfo.matchs.Contains(TutorialManager.c_nFirstMatchId)).SendMessage("ItemClick");
		GameFixture.Until(() => ShownRows<MenuMatchListItem>(menu.CurGameList).Length > 0);
		ShownRows<MenuMatchListItem>(menu.CurGameList).First(m => m.m_MatchInfo.match_id == TutorialManager.c_nFirstMatchId).SendMessage("ItemClick");
		GameFixture.Wait(1f);
		Expect(eTutorialStep.STEP_MISSION9);
		Tap("TT_TouchScreen");
		long gold = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Gold;
		menu.MissionListPopup.GetComponent<CMissionListPopup>().arMission[0].SendMessage("ReceiveBtnClick");
		GameFixture.Until(() => MsgBoxManager.Instance.MsgBoxReward.gameObject.activeSelf);
		MsgBoxManager.Instance.MsgBoxReward.SendMessage("OnClickConfirmBtn");
		Assert.True(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Gold > gold);
		while (Tutorial.GetObject("TT_TouchScreen") != null)
			Tap("TT_TouchScreen");
		Expect(eTutorialStep.STEP_MISSION15);
		menu.MissionListPopup.SendMessage("CloseBtnClick");
		GameFixture.Wait(1f);
		Object.FindObjectOfType<MainTopUserInfo>().HomeBtnClick();
		GameFixture.Until(() => GameFixture.Player.Tutorial == (int)eTutorialStep.STEP_GACHA1);
	}

	// J37, the scout resumed: a player who made the scout's draw and quit before going back (the save after it)
	// continues at the scout, which replays it; its draw is free again, and the tutorial goes on to its last talk.
	[Fact]
	public void ScoutResumedAfterItsDrawDrawsAgain()
	{
		GameFixture.EnterMain();
		LogInAtSavedStep((int)eTutorialStep.STEP_GACHA1, "OnClick1stBtn");
		GameFixture.Wait(0.5f);
		DrawAtTheScout();
		LogInAtSavedStep((int)eTutorialStep.STEP_GACHA1, "OnClick1stBtn");
		GameFixture.Wait(0.5f);
		PlayScout();
	}

	// J37, the scout: from its save point the player taps the pointed scout button, taps through the talk in the gacha,
	// makes the pointed draw (the tutorial's own: free once each time the tutorial saves the scout's step, and nothing
	// is paid), taps through its performance and closes its result; back as pointed, the tutorial saves at its last talk.
	static void PlayScout()
	{
		DrawAtTheScout();
		GachaScenePanel.Instance.OnClickPrevSceneBtn();
		GameFixture.Until(() => GameFixture.Player.Tutorial == (int)eTutorialStep.STEP_END_TUTORIAL1);
		Assert.True(Tutorial.IsState(eTutorialStep.STEP_END_TUTORIAL1));
	}

	static void DrawAtTheScout()
	{
		Assert.True(Tutorial.IsState(eTutorialStep.STEP_GACHA1));
		Assert.NotNull(Tutorial.GetObject("TT_Arrow"));
		MenuMain.instance.SendMessage("OnClickGacha");
		GameFixture.Until(() => GachaScenePanel.Instance != null && GachaScenePanel.Instance.gameObject.activeInHierarchy);
		GameFixture.Wait(0.5f);
		for (int i = 0; i < 5; i++)
			Tap("TT_TouchScreen");
		Assert.True(Tutorial.IsState(eTutorialStep.STEP_GACHA7));

		GachaScenePanel panel = GachaScenePanel.Instance;
		int cards = Singleton<Inventory>.Instance.Cards.Count;
		long cash = SingletonBehaviour<PlayerAssetManager>.Instance.Cash;
		panel.m_RareGachaTab.SendMessage("OnClickGo1Btn");
		GachaTests.PlayDraw(panel, 1);
		Assert.True(Tutorial.IsState(eTutorialStep.STEP_GACHA10));
		Assert.Equal(cards + 1, Singleton<Inventory>.Instance.Cards.Count);
		Assert.Equal(cash, SingletonBehaviour<PlayerAssetManager>.Instance.Cash);
		// The scout's draw is free once: another, at the same scout, is refused.
		panel.m_RareGachaTab.SendMessage("OnClickGo1Btn");
		GameFixture.Until(() => SingletonBehaviour<NetworkManager>.Instance.GetWaitResponseMsgListCount() == 0);
		Assert.Equal(cards + 1, Singleton<Inventory>.Instance.Cards.Count);
	}
}
