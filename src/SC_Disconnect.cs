/*
 * Parses the server's disconnect notice: the header first, then a 4-byte result code read as a
 * signed int.
 */
using System.Runtime.InteropServices;
using System.IO;

// 서버가 이상한 경우 통보
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_Disconnect
{
	public	MsgBase msgBase = new MsgBase();
	// 0 : 마이그레이션. 1 : 서버오류. 
	public int result;

	public static object Parse(BinaryReader br)
	{
		SC_Disconnect ret = new SC_Disconnect();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		ret.result = br.ReadInt32();
        return ret;
	}
}
