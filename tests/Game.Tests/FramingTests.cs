using System.IO;
using System.Reflection;
using Xunit;

[Collection("game")]
public class FramingTests
{
	// A message with attached records that the socket hands over in two reads (the first cut inside the
	// header): the receive path keeps the unfinished bytes and dispatches the message once, whole.
	[Fact]
	public void AttachedRecordsSplitAcrossTwoReadsAreDispatchedOnce()
	{
		var frame = new MemoryStream();
		var writer = new BinaryWriter(frame);
		new MsgBase { msg = MSG_COMMAND.SC_FLAG, size = 31 + 2 }.WriteArray(writer);
		writer.Write(new byte[20] { (byte)'S', (byte)'P', (byte)'L', (byte)'I', (byte)'T', 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0 });
		writer.Write(false);
		writer.Write(2);
		writer.Write(new[] { (byte)'4', (byte)'2' });
		var server = new Cipher();
		server.Init();
		byte[] wire = server.Encrypt(frame.ToArray());

		NetworkManager network = SingletonBehaviour<NetworkManager>.Instance;
		MethodInfo procMsgs = typeof(NetworkManager).GetMethod("ProcMsgs", BindingFlags.Instance | BindingFlags.NonPublic);
		Singleton<Cipher>.Instance.Init();
		int carried = 0;
		foreach (int[] read in new[] { new[] { 0, 4 }, new[] { 4, wire.Length - 4 } })
		{
			// As RecvRoutine does: the new bytes go after the carried ones and are decrypted where they lie.
			System.Buffer.BlockCopy(wire, read[0], network.RecvBuf, carried, read[1]);
			byte[] plain = Singleton<Cipher>.Instance.Decrypt(network.RecvBuf, read[1], carried);
			System.Buffer.BlockCopy(plain, 0, network.RecvBuf, carried, read[1]);
			object[] args = { carried + read[1], network.RecvBuf, 0 };
			procMsgs.Invoke(network, args);
			carried = (int)args[2];
			Assert.Equal(read[0] != 0, Singleton<FlagManager>.Instance.IsExistFlag("SPLIT"));
		}
		Assert.Equal(0, carried);
		Assert.Equal("42", Singleton<FlagManager>.Instance.GetFlag("SPLIT"));
	}
}
