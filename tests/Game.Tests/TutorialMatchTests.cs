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

	// The result's home button, tapped as a player taps it once the rewards have been shown, until the partner's
	// friend request opens (where asked to stop there) or the main scene loads; a new card's popup on the way is
	// closed, and so is a friend request; the story after the match is tapped through.
	static void TapHome(bool toFriendRequest)
	{
		BattleClearPopup clear = PopupPanelManager.Instance.TransformClear.GetComponent<BattleClearPopup>();
		GameFixture.Until(() => Application.loadedLevelName != "Battle" || clear.gameObject.activeInHierarchy, 60f);
		MsgBoxYN_ReqFriendBehaviour friend = PopupPanelManager.Instance.MsgBoxReqFriend;
		for (int i = 0; Application.loadedLevelName == "Battle" && !(toFriendRequest && friend.gameObject.activeSelf); i++)
		{
			Assert.True(i < 40);
			if (friend.gameObject.activeSelf)
				friend.SendMessage("OnClickCloseBtn");
			else if (PopupPanelManager.Instance.CardInfoPopupObject.gameObject.activeInHierarchy)
				PopupPanelManager.Instance.CardInfoPopupObject.SendMessage("OnClickCloseBtn");
			else if (GameObject.Find("SE_TouchScreen") != null)
				UICamera.Tap(GameObject.Find("SE_TouchScreen"));
			else
				clear.SendMessage("HomeBtnClick");
			GameFixture.Wait(0.5f);
		}
		if (!toFriendRequest)
		{
			GameFixture.Until(() => Application.loadedLevelName == "main" && MenuMain.instance != null);
			GameFixture.Wait(1f);
		}
	}

	// J37, the event match given up from the battle's menu: back in the lobby the tutorial's notice offers it again;
	// played and won, the tutorial goes on at the talk after it, which it saves.
	[Fact]
	public void GivenUpEventMatchIsOfferedAgainAndGoesOn()
	{
		GameFixture.EnterMain();
		LogInAtSavedStep((int)eTutorialStep.STEP_EVENTMATCH1, "OnClick1stBtn");
		GameFixture.Until(() => Application.loadedLevelName == "Battle" && Tutorial.IsState(eTutorialStep.STEP_EVENTMATCH1_1));
		PopupPanelManager.Instance.SendMessage("MenuBtnClick");
		PopupPanelManager.Instance.TransformMenu.SendMessage("StopBtnClick");
		GameFixture.Until(() => Application.loadedLevelName == "main" && MenuMain.instance != null);
		MsgBoxYNBehaviour notice = MsgBoxManager.Instance.MsgBoxNotice;
		Assert.True(notice.gameObject.activeSelf);
		Assert.Equal(SingletonBehaviour<DBManager>.Instance.GetText("ui_tutorial_lose"), notice.m_DescLabel.text);
		notice.SendMessage("OnClickYesBtn");
		GameFixture.Until(() => Application.loadedLevelName == "Battle" && Tutorial.IsState(eTutorialStep.STEP_EVENTMATCH1_1));
		PlayEventMatch();
		Assert.Equal(eSTAGERESULT.WIN, BattlePlayManager.Instance.StageResult);
		TapHome(false);
		GameFixture.Until(() => GameFixture.Player.Tutorial == (int)eTutorialStep.STEP_TALK_2_1);
		Assert.True(Tutorial.IsState(eTutorialStep.STEP_TALK_2_1));
	}

	// J37, the second match (league match 10101): from the save point, the battle page, the league, its first
	// chapter and match, the partner and the start as the steps point; the scripted battle played as pointed
	// and won; on the result, home opens the partner's friend request, whose yes takes the player home to
	// the next save point.
	static void PlaySecondMatch()
	{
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
		TapHome(true);
		Expect(eTutorialStep.STEP_MATCH13);
		Tap("TT_TouchScreen");
		PopupPanelManager.Instance.MsgBoxReqFriend.SendMessage("OnClickYesBtn");
		TapHome(false);
		Tap("TT_TouchScreen");
		GameFixture.Until(() => GameFixture.Player.Tutorial == (int)eTutorialStep.STEP_ENCHANT1);
	}

	// J37, the third match (league match 10102): the same way to the match as the second, the scripted defence
	// (steal, skill, breakthrough) as pointed, the rest played and won; home, the talk after it, saved at its
	// start, leads to the next save point.
	static void PlayThirdMatch()
	{
		Tap("TT_TouchScreen");
		MenuMain menu = MenuMain.instance;
		menu.SendMessage("LeftArrowClick");
		GameFixture.Wait(1f);
		UICamera.Tap(menu.gameContents.transform.Find("ContentButton_0").gameObject);
		GameFixture.Until(() => ShownRows<MenuChapterListItem>(menu.CurGameList).Length > 0);
		ShownRows<MenuChapterListItem>(menu.CurGameList)[0].SendMessage("ItemClick");
		Expect(eTutorialStep.STEP_MATCH_3_5);
		StartLeagueMatch(TutorialManager.c_nSecondMatchId);

		PlayEventMatch();
		Assert.Equal(eSTAGERESULT.WIN, BattlePlayManager.Instance.StageResult);
		TapHome(false);
		GameFixture.Until(() => GameFixture.Player.Tutorial == (int)eTutorialStep.STEP_ENDMATCH_3_1);
		Assert.Equal(SingletonBehaviour<DBManager>.Instance.GetText("tutorial_199_desc"), Tutorial.GetObject("TT_DescRight").GetComponent<TP_DescRight>().LabelDesc.text);
		for (int i = 0; i < 8; i++)
			Tap("TT_TouchScreen");
		GameFixture.Until(() => GameFixture.Player.Tutorial == (int)eTutorialStep.STEP_MANAGER1);
	}

	// J37, the fourth match (league match 10103, the league's last): the league shortcut, the match, the partner
	// and the start; the rival kicks off and pushes into our half, the talk on it, then the pass once the ball is
	// won back and the two skills as pointed, the rest played and won; home opens the friend request, whose yes
	// leads home, to the next save point (the league won, the next one open).
	static void PlayFourthMatch()
	{
		MenuMain.instance.SendMessage("LeaguePageDirectGoBtnClick");
		GameFixture.Wait(1f);
		Expect(eTutorialStep.STEP_MATCH_4_2);
		StartLeagueMatch(TutorialManager.c_nThirdMatchId);

		PlayEventMatch();
		Assert.Equal(eSTAGERESULT.WIN, BattlePlayManager.Instance.StageResult);
		TapHome(true);
		Expect(eTutorialStep.STEP_MATCH_4_18_2);
		PopupPanelManager.Instance.MsgBoxReqFriend.SendMessage("OnClickYesBtn");
		TapHome(false);
		GameFixture.Until(() => GameFixture.Player.Tutorial == (int)eTutorialStep.STEP_MISSION1);
		Assert.NotNull(Singleton<MatchManager>.Instance.GetMatchInfo(TutorialManager.c_nNewMatchId));
	}
}
