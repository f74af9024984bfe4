using System.Collections.Generic;
using System.Reflection;
using Xunit;

[Collection("game")]
public class FramingTests
{
	// SC_ALL_BASIC_DATA with a card record attached, handed over by the socket in two reads (the first cut
	// inside the header): the receive path keeps the unfinished bytes and dispatches the message once, whole.
	[Fact]
	public void AttachedRecordsSplitAcrossTwoReadsAreDispatchedOnce()
	{
		var data = new SC_AllBasicData();
		var card = new BasicCard { iHandle = 77, iId = 10101, iLv = 3 };
		int cardSize = CNetConverter.GetSize<BasicCard>();
		data.msgBase = new MsgBase { msg = MSG_COMMAND.SC_ALL_BASIC_DATA, size = CNetConverter.GetSize<SC_AllBasicData>() + cardSize };
		data.accountInfo.iGold = 1234;
		data.card_count = 1;
		var frame = new List<byte>(CNetConverter.ObjectToByteArray(data));
		frame.AddRange(CNetConverter.ObjectToByteArray(card));
		var server = new Cipher();
		server.Init();
		byte[] wire = server.Encrypt(frame.ToArray());

		NetworkManager network = SingletonBehaviour<NetworkManager>.Instance;
		MethodInfo procMsgs = typeof(NetworkManager).GetMethod("ProcMsgs", BindingFlags.Instance | BindingFlags.NonPublic);
		// The client's side of a new connection (the live connection's cipher is left as it is).
		int userHandle = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle;
		var client = new Cipher();
		client.Init();
		Singleton<Inventory>.Instance.Clear();
		int carried = 0;
		foreach (int[] read in new[] { new[] { 0, 4 }, new[] { 4, wire.Length - 4 } })
		{
			// As RecvRoutine does: the new bytes go after the carried ones and are decrypted where they lie.
			System.Buffer.BlockCopy(wire, read[0], network.RecvBuf, carried, read[1]);
			byte[] plain = client.Decrypt(network.RecvBuf, read[1], carried);
			System.Buffer.BlockCopy(plain, 0, network.RecvBuf, carried, read[1]);
			object[] args = { carried + read[1], network.RecvBuf, 0 };
			procMsgs.Invoke(network, args);
			carried = (int)args[2];
			Assert.Equal(read[0] == 0 ? 0 : 1, Singleton<Inventory>.Instance.Cards.Count);
		}
		Assert.Equal(0, carried);
		Assert.Equal(1234, SingletonBehaviour<PlayerAssetManager>.Instance.Gold);
		Assert.Equal(10101, Singleton<Inventory>.Instance.Cards[77].ID);
		// The account that the test overwrote, read afresh by the title's own login.
		SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle = userHandle;
		if (userHandle != 0 && UnityEngine.Application.loadedLevelName == "main")
			GameFixture.Relogin();
	}
}
