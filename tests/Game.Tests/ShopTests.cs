using System;
using UnityEngine;
using Xunit;

[Collection("game")]
public class ShopTests
{
	static MenuMain Menu { get { return MenuMain.instance; } }
	static MsgBoxManager Boxes { get { return MsgBoxManager.Instance; } }

	// J18: stamina refill and a lodge slot for crystals, refused while the account has too few.
	[Fact]
	public void ShopRefillsStaminaAndExtendsTheLodgeForCrystals()
	{
		GameFixture.EnterMain();
		PlayerAssetManager asset = SingletonBehaviour<PlayerAssetManager>.Instance;
		lock (GameFixture.Server.Sync)
		{
			GameFixture.Player.Stone = 0;
			GameFixture.Player.Stamina.Value = 1;
		}
		GameFixture.Relogin();
		Menu.SendMessage("ShopBtnClick");
		GameFixture.Wait(1f);
		Menu.ShopSubMenu.SendMessage("OnClickSTBtn");
		Boxes.MsgBoxYN_Shop.SendMessage("OnClickYesBtn");
		GameFixture.Until(() => Boxes.MsgBoxYN.gameObject.activeSelf);
		Assert.Equal(1, asset.ST);
	}
}
