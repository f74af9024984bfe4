using System.Linq;
using UnityEngine;
using Xunit;

public partial class TutorialTests
{
	// J37, the enchant part: from its save point, the player opens the card menu and its enchant tab as
	// pointed, picks a base card and a card to feed it, enchants, and goes back; the tutorial saves at the next match.
	static void PlayEnchantPart()
	{
		Assert.True(Tutorial.IsState(eTutorialStep.STEP_ENCHANT1));
		Assert.Equal(SingletonBehaviour<DBManager>.Instance.GetText("tutorial_163_desc"), Tutorial.GetObject("TT_DescLeft").GetComponent<TP_DescLeft>().LabelDesc.text);
		Tap("TT_TouchScreen");
		MenuMain.instance.SendMessage("OnClickCardManage");
		Assert.True(Tutorial.IsState(eTutorialStep.STEP_ENCHANT3));
		Tap("TT_TouchScreen");
		MenuMain.instance.CardManageSubMenu.SendMessage("EnchantBtnClick");
		GameFixture.Until(() => EnchantTap.Instance != null && EnchantTap.Instance.gameObject.activeInHierarchy);
		GameFixture.Wait(1f);
		Assert.True(Tutorial.IsState(eTutorialStep.STEP_ENCHANT5));
		Tap("TT_TouchScreen");
		EnchantTap enchant = EnchantTap.Instance;
		CardListUIContent baseCard = enchant.m_CardListUI.m_CardContentList.First(c => c.CardInfo != null);
		UICamera.Tap(baseCard.gameObject);
		GameFixture.Wait(0.5f);
		Assert.True(Tutorial.IsState(eTutorialStep.STEP_ENCHANT7));
		Assert.True(enchant.m_CardManagePopupUI.IsOpened);
		Tap("TT_TouchScreen");
		enchant.m_CardManagePopupUI.SendMessage("OnClickMainBtn");
		Assert.True(Tutorial.IsState(eTutorialStep.STEP_ENCHANT9));
		Tap("TT_TouchScreen");
		// The card that the arrow points at: the first in the list that is not in the team, nor a manager (nor the base).
		CardListUIContent mat = enchant.m_CardListUI.m_CardContentList.First(c => c.CardInfo != null && !c.IsDeployed && !c.IsUsed && !c.CardInfo.CharInfo.Ch_Position.IsManager());
		long fed = mat.CardInfo.Handle;
		Vector3 pointed = Tutorial.GetObject("TT_Arrow").transform.localPosition;
		Vector3 at = enchant.m_CardListUI.transform.localPosition + mat.transform.parent.localPosition + mat.transform.localPosition;
		Assert.Equal((at.x, at.y), (pointed.x, pointed.y));
		UICamera.Tap(mat.gameObject);
		GameFixture.Wait(0.5f);
		Assert.True(Tutorial.IsState(eTutorialStep.STEP_ENCHANT11));
		Tap("TT_TouchScreen");
		enchant.SendMessage("OnClickEnchantBtn");
		// A rare card fed is confirmed first.
		if (MsgBoxManager.Instance.MsgBoxYN.gameObject.activeSelf)
			MsgBoxManager.Instance.MsgBoxYN.SendMessage("OnClickYesBtn");
		// The tutorial waits, hidden, for the enchant's show, which a tap on the screen cuts short.
		GameFixture.Until(() => enchant.m_ScreenCoverBtnMsg.gameObject.activeSelf && enchant.m_ScreenCoverBtnMsg.functionName == "OnClickScreenCover");
		Assert.False(Tutorial.m_ParentCurObject.activeSelf);
		UICamera.Tap(enchant.m_ScreenCoverBtnMsg.gameObject);
		GameFixture.Until(() => Tutorial.m_ParentCurObject.activeSelf);
		Assert.True(Tutorial.IsState(eTutorialStep.STEP_ENCHANT13));
		Assert.Null(Singleton<Inventory>.Instance.GetCard(fed));
		Tap("TT_TouchScreen");
		CardManageMain.Instance.OnClickPrevSceneBtn();
		Assert.True(Tutorial.IsState(eTutorialStep.STEP_ENCHANT15));
		Tap("TT_TouchScreen");
		GameFixture.Until(() => GameFixture.Player.Tutorial == (int)eTutorialStep.STEP_MATCH_3_1);
	}

	// J37, the manager part: the league's first two matches won (the second's reward is a trainer), from its save
	// point the player taps through the talk, goes to the MANAGE page, sets the trainer from its slot as
	// pointed, taps through the talk and goes back to the main page; the tutorial saves at the next match.
	static void PlayManagerPart()
	{
		Assert.True(Tutorial.IsState(eTutorialStep.STEP_MANAGER1));
		for (int i = 0; i < 6; i++)
			Tap("TT_TouchScreen");
		Assert.True(Tutorial.IsState(eTutorialStep.STEP_MANAGER8));
		MenuMain.instance.SendMessage("RightArrowClick");
		GameFixture.Until(() => ManagementMain.Instance != null && ManagementMain.Instance.gameObject.activeInHierarchy);
		Assert.True(Tutorial.IsState(eTutorialStep.STEP_MANAGER9));
		Tap("TT_TouchScreen");
		Tap("TT_TouchScreen");
		Assert.True(Tutorial.IsState(eTutorialStep.STEP_MANAGER11));
		ManagementMain main = ManagementMain.Instance;
		main.m_TrainerSlot.SendMessage("OnClickSlot");
		GameFixture.Until(() => main.ManagementSelection != null && main.ManagementSelection.gameObject.activeInHierarchy);
		GameFixture.Wait(1f);
		Assert.True(Tutorial.IsState(eTutorialStep.STEP_MANAGER12));
		ManagementSelection selection = main.ManagementSelection;
		CardListUIContent trainer = selection.m_CardListUI.m_CardContentList.First(c => c.CardInfo != null);
		UICamera.Tap(trainer.gameObject);
		Assert.True(Tutorial.IsState(eTutorialStep.STEP_MANAGER13));
		selection.SendMessage("OnClickSelectBtn");
		GameFixture.Until(() => !selection.gameObject.activeSelf);
		Assert.Equal(trainer.CardInfo.ID, Singleton<ManagementManager>.Instance.GetSlot(eChPosition.TR).SlotCard?.ID);
		Assert.True(Tutorial.IsState(eTutorialStep.STEP_MANAGER14));
		for (int i = 0; i < 7; i++)
			Tap("TT_TouchScreen");
		Assert.True(Tutorial.IsState(eTutorialStep.STEP_MANAGER21));
		MenuMain.instance.SendMessage("LeftArrowClick");
		GameFixture.Until(() => GameFixture.Player.Tutorial == (int)eTutorialStep.STEP_MATCH_4_1);
	}
}
