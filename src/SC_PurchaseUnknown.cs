using System.Runtime.InteropServices;
using System.IO;

//트잭으로 보낸 id가 크리쳐에 존재하지 않아서 스토어에서 인식할수 없음
//신호
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_PurchaseUnknown
{
	public	MsgBase msgBase = new MsgBase();
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
	public byte[] transaction_id = new byte[30];

	public static object Parse(BinaryReader br)
	{
		SC_PurchaseUnknown ret = new SC_PurchaseUnknown();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		// Exactly 30 bytes are read whatever the id length. Fewer bytes left in the stream end the
		// array early and shift every later read.
		ret.transaction_id = br.ReadBytes(30);
        return ret;
	}
}
