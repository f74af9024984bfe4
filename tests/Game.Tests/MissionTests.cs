using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;

[Collection("game")]
public class MissionTests
{
	// J39: the market lists the week's players; one is bought for its GP price and its card is in the inventory,
	// the row empties; another is refused when the GP runs short; a slot opens for crystals; a reload.
	[Fact]
	public void TransferMarketBuysAPlayerForGP()
	{
		GameFixture.EnterMain();
		GameServerStandIn.User user = GameFixture.Player;
		PlayerAssetManager asset = SingletonBehaviour<PlayerAssetManager>.Instance;
		lock (GameFixture.Server.Sync)
		{
			user.GP = 1500;
			user.Stone = TransferMarket.SlotPlusCost;
		}
		GameFixture.Relogin();
		MenuMain.instance.SendMessage("TransferMarketBtnClick");
		GameFixture.Until(() => MenuMain.instance.TransferMarketPanel != null && MenuMain.instance.TransferMarketPanel.m_Grid.transform.childCount == 5);
		Transform grid = MenuMain.instance.TransferMarketPanel.m_Grid.transform;
		Transfer row = SingletonBehaviour<DBManager>.Instance.GetTransfer(user.TransferIds[0]);
		Assert.Equal(row.Trans_Price.ToString(), grid.GetChild(0).GetComponent<MenuFriendListItem>().m_BuyCostLabel.text);
		Assert.Equal(TransferMarket.SlotPlusCost.ToString(), grid.GetChild(TransferMarket.StartSlots).GetComponent<MenuFriendListItem>().m_OpenCostLabel.text);

		int cards = Singleton<Inventory>.Instance.CurCardCnt;
		grid.GetChild(0).SendMessage("OnClickBuyBtn");
		MsgBoxManager.Instance.MsgBoxYN.SendMessage("OnClickYesBtn");
		GameFixture.Until(() => Singleton<Inventory>.Instance.CurCardCnt == cards + 1);
		Assert.NotNull(Singleton<Inventory>.Instance.GetCardByID(row.Trans_CardID));
		Assert.Equal(1500 - row.Trans_Price, asset.GP);
		Assert.Equal(0, user.TransferIds[0]);

		lock (GameFixture.Server.Sync)
			user.GP = 0;
		GameFixture.Relogin();
		MenuMain.instance.SendMessage("TransferMarketBtnClick");
		GameFixture.Until(() => MenuMain.instance.TransferMarketPanel != null && MenuMain.instance.TransferMarketPanel.m_Grid.transform.childCount == 5);
		cards = Singleton<Inventory>.Instance.CurCardCnt;
		MsgBoxYNBehaviour notice = MsgBoxManager.Instance.MsgBoxNotice;
		MenuMain.instance.TransferMarketPanel.m_Grid.transform.GetChild(1).SendMessage("OnClickBuyBtn");
		MsgBoxManager.Instance.MsgBoxYN.SendMessage("OnClickYesBtn");
		GameFixture.Until(() => notice.gameObject.activeSelf && notice.m_TitleLabel.text == SingletonBehaviour<DBManager>.Instance.GetText("ui_transfer_gp_shortage_title"));
		Assert.Equal(cards, Singleton<Inventory>.Instance.CurCardCnt);
		notice.SendMessage("OnClickCloseBtn");

		MenuMain.instance.TransferMarketPanel.m_Grid.transform.GetChild(TransferMarket.StartSlots).SendMessage("OnClickOpenSlotBtn");
		MsgBoxManager.Instance.MsgBoxYN.SendMessage("OnClickYesBtn");
		GameFixture.Until(() => user.TransferSlots == TransferMarket.StartSlots + 1 && asset.Cash == 0);

		// The week's free reload draws the rows afresh, the bought one too.
		MenuMain.instance.TransferMarketPanel.SendMessage("OnClickReloadBtn");
		GameFixture.Until(() => user.TransferReloadFree == 0 && user.TransferIds[0] != 0);
	}

	// J32: a won match advances the daily sponsor's and the chain's missions; the cleared chain mission shows its
	// popup, its reward is taken in the sponsor screen and the next chain mission shows in the list at once; the
	// sponsor's cleared mission is claimed once, a second claim refused; a sponsor change starts its missions afresh.
	[Fact]
	public void SponsorAndChainMissionsAdvanceAndAreClaimed()
	{
		// A new account (its first sponsors and chain mission), two wins into its daily sponsor's win mission.
		MatchTests.NewPlayer();
		GameServerStandIn.User user = GameFixture.Player;
		PlayerAssetManager asset = SingletonBehaviour<PlayerAssetManager>.Instance;
		SMission sponsor = SingletonBehaviour<DBManager>.Instance.GetSMission(user.DailySponsor.sponsor_id);
		Assert.Equal(eMissionType.WIN, sponsor.arMissionType[0]);
		lock (GameFixture.Server.Sync)
			user.DailySponsor.val[0] = sponsor.arMissionTarget[0] - 1;
		MatchTests.PlayWithLostResult(10101, 2, 1);
		GameFixture.Until(() => Singleton<SponsorManager>.Instance.GetSMission(sponsor.mission_id).status[0] == (byte)eMissionStatus.COMPLTE);
		GameFixture.Until(() => Singleton<SponsorManager>.Instance.GetCMission(1).status == (byte)eMissionStatus.COMPLTE);

		// The clear popups, as the match's result popup shows them.
		Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();
		Assert.NotNull(Object.FindObjectOfType<AchievementPopup>());

		MenuMain.instance.SendMessage("SponsorBtnClick");
		GameFixture.Until(() => MenuMain.instance.SponsorMissionObjectUI != null && MenuMain.instance.SponsorMissionObjectUI.gameObject.activeSelf);
		SponsorMissionPopup popup = MenuMain.instance.SponsorMissionObjectUI.m_MissionPopup.GetComponent<SponsorMissionPopup>();
		Transform chain = popup.CMissionList.transform.Find("Grid");
		Assert.Equal(1, chain.childCount);
		long gold = asset.Gold;
		chain.GetChild(0).SendMessage("ReceiveBtnClick");
		CMission first = SingletonBehaviour<DBManager>.Instance.GetCMission(1);
		GameFixture.Until(() => Singleton<SponsorManager>.Instance.GetCMission(1).status == (byte)eMissionStatus.COMPLTE_RECEIVE);
		Assert.Equal(gold + first.cmission_rewordrate1, asset.Gold);
		Assert.Equal(2, Singleton<SponsorManager>.Instance.CMissionList.Count);
		Assert.Equal(2, popup.CMissionList.transform.Find("Grid").childCount);

		popup.ParentLogoList.Find("Logo1").Find("SponsorLogo").SendMessage("SponsorLogoBtnClick");
		Transform missions = popup.SMissionList.transform.Find("Grid");
		Assert.Equal(3, missions.childCount);
		gold = asset.Gold;
		missions.GetChild(0).SendMessage("ReceiveBtnClick");
		GameFixture.Until(() => Singleton<SponsorManager>.Instance.GetSMission(sponsor.mission_id).status[0] == (byte)eMissionStatus.COMPLTE_RECEIVE);
		Assert.Equal(gold + sponsor.arMissionRewardRate[0], asset.Gold);
		missions = popup.SMissionList.transform.Find("Grid");
		missions.GetChild(0).SendMessage("ReceiveBtnClick");
		MsgBoxYNBehaviour notice = MsgBoxManager.Instance.MsgBoxNotice;
		GameFixture.Until(() => notice.gameObject.activeSelf && notice.m_DescLabel.text == SingletonBehaviour<DBManager>.Instance.GetText("error_0003"));
		Assert.Equal(gold + sponsor.arMissionRewardRate[0], asset.Gold);
		notice.SendMessage("OnClickCloseBtn");

		// With no cleared mission left to take, the sponsor is changed: its missions start afresh and the mission
		// popup comes back.
		SponsorChangePopup change = MenuMain.instance.SponsorMissionObjectUI.m_ChangePopup.GetComponent<SponsorChangePopup>();
		MenuMain.instance.SponsorMissionObjectUI.SendMessage("ChangeBtnClick");
		GameFixture.Until(() => change.IsShow);
		change.SendMessage("ChangeSMissionBtnClick");
		GameFixture.Until(() => popup.IsShow && !change.IsShow);
		Assert.Equal(new byte[18], Singleton<SponsorManager>.Instance.GetSMission(sponsor.mission_id).status);
		MenuMain.instance.ShowSponsorMissionPopup(false);
	}

	// J33: a match's mission list shows the missions that its play cleared; one is claimed once (a second claim
	// refused), the rest by claim-all, and the list follows the match state that SC_UpdateMatch brings.
	[Fact]
	public void MatchMissionIsClaimedOnce()
	{
		// A won match (2:1) whose play cleared its first two missions.
		MatchTests.NewPlayer();
		MatchTests.PlayWithLostResult(10101, 2, 1);
		GameServerStandIn.User user = GameFixture.Player;
		PlayerAssetManager asset = SingletonBehaviour<PlayerAssetManager>.Instance;
		Mission mission = SingletonBehaviour<DBManager>.Instance.GetMission(10101);
		BasicMatch info = Singleton<MatchManager>.Instance.GetMatchInfo(mission.mission_id);

		// As a free match's row opens it (MenuMatchListItem.ShowMissionListUI).
		MenuMain.instance.MissionListPopup.SetActive(true);
		CMissionListPopup popup = MenuMain.instance.MissionListPopup.GetComponent<CMissionListPopup>();
		popup.SetMissionListPopup(mission.mission_id, null);
		long gold = asset.Gold;
		popup.arMission[0].SendMessage("ReceiveBtnClick");
		GameFixture.Until(() => info.sMission.MissionStatus[0] == (byte)eMissionStatus.COMPLTE_RECEIVE);
		Assert.Equal(gold + mission.mission_rewordrate1, asset.Gold);
		Assert.True(MsgBoxManager.Instance.MsgBoxReward.gameObject.activeSelf);

		popup.arMission[0].SendMessage("ReceiveBtnClick");
		MsgBoxYNBehaviour notice = MsgBoxManager.Instance.MsgBoxNotice;
		GameFixture.Until(() => notice.gameObject.activeSelf && notice.m_DescLabel.text == SingletonBehaviour<DBManager>.Instance.GetText("error_0003"));
		Assert.Equal(gold + mission.mission_rewordrate1, asset.Gold);
		notice.SendMessage("OnClickCloseBtn");

		popup.SendMessage("AllReceiveBtnClick");
		GameFixture.Until(() => info.sMission.MissionStatus[1] == (byte)eMissionStatus.COMPLTE_RECEIVE);
		Assert.Equal((byte)eMissionStatus.PROGRESS, info.sMission.MissionStatus[2]);
		Assert.Equal(new byte[] { 2, 2, 0 }, user.Matches.First(m => m.MatchId == mission.mission_id).sMission.MissionStatus);
		popup.SendMessage("CloseBtnClick");
	}
}
