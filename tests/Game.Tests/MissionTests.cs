using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;

[Collection("game")]
public class MissionTests
{
	// J39: the market lists the week's players; one is bought for its GP price and its card is in the inventory,
	// the row empties; another is refused when the GP runs short; a slot opens for crystals.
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

		grid.GetChild(0).SendMessage("OnClickBuyBtn");
		MsgBoxManager.Instance.MsgBoxYN.SendMessage("OnClickYesBtn");
		GameFixture.Until(() => asset.GP == 1500 - row.Trans_Price);
		GameFixture.Until(() => user.TransferIds[0] == 0);
		Assert.NotNull(Singleton<Inventory>.Instance.GetCardByID(row.Trans_CardID));

		lock (GameFixture.Server.Sync)
			user.GP = 0;
		GameFixture.Relogin();
		MenuMain.instance.SendMessage("TransferMarketBtnClick");
		GameFixture.Until(() => MenuMain.instance.TransferMarketPanel != null && MenuMain.instance.TransferMarketPanel.m_Grid.transform.childCount == 5);
		int cards = Singleton<Inventory>.Instance.CurCardCnt;
		MsgBoxYNBehaviour notice = MsgBoxManager.Instance.MsgBoxNotice;
		MenuMain.instance.TransferMarketPanel.m_Grid.transform.GetChild(1).SendMessage("OnClickBuyBtn");
		MsgBoxManager.Instance.MsgBoxYN.SendMessage("OnClickYesBtn");
		GameFixture.Until(() => notice.gameObject.activeSelf && notice.m_TitleLabel.text == SingletonBehaviour<DBManager>.Instance.GetText("ui_transfer_gp_shortage_title"));
		Assert.Equal(cards, Singleton<Inventory>.Instance.CurCardCnt);
		notice.SendMessage("OnClickCloseBtn");

		MenuMain.instance.TransferMarketPanel.m_Grid.transform.GetChild(TransferMarket.StartSlots).SendMessage("OnClickOpenSlotBtn");
		MsgBoxManager.Instance.MsgBoxYN.SendMessage("OnClickYesBtn");
		GameFixture.Until(() => user.TransferSlots == TransferMarket.StartSlots + 1 && asset.Cash == 0);
	}
}
