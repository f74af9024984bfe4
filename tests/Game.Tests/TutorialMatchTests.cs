using System.Linq;
using UnityEngine;
using Xunit;

public partial class TutorialTests
{
	static void Expect(eTutorialStep step)
	{
		Assert.Equal(step, (eTutorialStep)Tutorial.m_CurrentStep);
	}

	// The active rows of a kind under a list, as the screen shows them.
	static T[] ShownRows<T>(Component root) where T : Component
	{
		return root.GetComponents<T>().Concat(root.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).SelectMany(t => ShownRows<T>(t))).ToArray();
	}

	// From the league's match list: the match, the tutorial's partner (the first of the list), the team preview's
	// start and the story told before the match, up to the battle's first talk.
	static void StartLeagueMatch(int matchId)
	{
		MenuMain menu = MenuMain.instance;
		GameFixture.Until(() => ShownRows<MenuMatchListItem>(menu.CurGameList).Any(m => m.m_MatchInfo.match_id == matchId));
		ShownRows<MenuMatchListItem>(menu.CurGameList).First(m => m.m_MatchInfo.match_id == matchId).SendMessage("ItemClick");
		GameFixture.Until(() => menu.FriendListPanel != null && menu.FriendListPanel.gameObject.activeSelf);
		MenuFriendListItem partner = ShownRows<MenuFriendListItem>(menu.FriendListPanel)[0];
		Assert.Equal(SingletonBehaviour<DBManager>.Instance.GetText(TutorialManager.c_strFriendName), partner.FriendInfo.NickName);
		partner.SendMessage("FriendClick");
		GameFixture.Until(() => menu.teamformationView != null && menu.teamformationView.IsOpen);
		menu.teamformationView.SendMessage("StartBtnClick");
		GameFixture.Wait(0.5f);
		while (GameObject.Find("SE_TouchScreen") != null)
		{
			GameObject.Find("SE_TouchScreen").SendMessage("ScreenTouch");
			GameFixture.Wait(0.5f);
		}
		GameFixture.Until(() => Application.loadedLevelName == "Battle" && Tutorial.GetObject("TT_TouchScreen") != null);
		Assert.Equal(matchId, Singleton<BattleInfo>.Instance.BattleMatch.match_id);
	}

	// J37, the second match (league match 10101): from the save point, the battle page, the league, its first
	// chapter and match, the partner and the start as the steps point; the scripted battle played as pointed
	// and won; on the result, home opens the partner's friend request, whose yes takes the player home to
	// the next save point.
	[Fact]
	public void SecondMatchIsPlayedAsItsStepsPoint()
	{
		GameFixture.EnterMain();
		LogInAtSavedStep((int)eTutorialStep.STEP_MATCH1, "OnClick1stBtn");
		GameFixture.Wait(0.5f);
		Tap("TT_TouchScreen");
		MenuMain menu = MenuMain.instance;
		menu.SendMessage("LeftArrowClick");
		GameFixture.Wait(1f);
		Expect(eTutorialStep.STEP_MATCH3);
		Tap("TT_TouchScreen");
		UICamera.Tap(menu.gameContents.transform.Find("ContentButton_0").gameObject);
		GameFixture.Until(() => ShownRows<MenuChapterListItem>(menu.CurGameList).Length > 0);
		ShownRows<MenuChapterListItem>(menu.CurGameList)[0].SendMessage("ItemClick");
		Expect(eTutorialStep.STEP_MATCH6);
		StartLeagueMatch(TutorialManager.c_nFirstMatchId);

		PlayEventMatch();
		Assert.Equal(eSTAGERESULT.WIN, BattlePlayManager.Instance.StageResult);
		BattleClearPopup clear = PopupPanelManager.Instance.TransformClear.GetComponent<BattleClearPopup>();
		GameFixture.Until(() => clear.gameObject.activeInHierarchy, 60f);
		// Home, tapped until the rewards have been shown.
		for (int i = 0; !PopupPanelManager.Instance.MsgBoxReqFriend.gameObject.activeSelf; i++)
		{
			Assert.True(i < 40);
			clear.SendMessage("HomeBtnClick");
			GameFixture.Wait(0.5f);
		}
		Expect(eTutorialStep.STEP_MATCH13);
		Tap("TT_TouchScreen");
		PopupPanelManager.Instance.MsgBoxReqFriend.SendMessage("OnClickYesBtn");
		GameFixture.Until(() => Application.loadedLevelName == "main" && MenuMain.instance != null && MenuMain.instance != menu);
		GameFixture.Wait(1f);
		Tap("TT_TouchScreen");
		GameFixture.Until(() => GameFixture.Player.Tutorial == (int)eTutorialStep.STEP_ENCHANT1);
	}
}
