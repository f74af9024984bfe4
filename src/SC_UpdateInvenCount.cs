/*
 * Parses an inventory count update. After the header it reads one signed 4-byte value into inven.
 */
using System.Runtime.InteropServices;
using System.IO;

// 인벤토리 갯수 최근 카운트 갱신.
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_UpdateInvenCount
{
	public	MsgBase msgBase = new MsgBase();
	public int inven;

	public static object Parse(BinaryReader br)
	{
		SC_UpdateInvenCount ret = new SC_UpdateInvenCount();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		ret.inven = br.ReadInt32();
        return ret;
	}
}
