/*
 * Marshals an empty login message, parses its header back from those bytes, then checks the
 * command, the total size and the rewritten header bytes.
 */
using System.IO;
using Xunit;

public class NetworkTests
{
	[Fact]
	public void LoginMessageIsMarshalledWithItsHeader()
	{
		byte[] bytes = CNetConverter.ObjectToByteArray(new CS_Login());
		Assert.Equal(388, bytes.Length);

		MsgBase header = (MsgBase)MsgBase.Parse(new BinaryReader(new MemoryStream(bytes)));
		Assert.Equal(MSG_COMMAND.CS_LOGIN, header.msg);
		Assert.Equal(388, header.size);

		var stream = new MemoryStream();
		header.WriteArray(new BinaryWriter(stream));
		// The header written on its own must equal the first six bytes of the marshalled message.
		Assert.Equal(bytes[..6], stream.ToArray());
	}
}
