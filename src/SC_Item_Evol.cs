/*
 * Parses the evolution result: the header, a 4-byte result, then the 8-byte item_sid, so the body
 * is 12 bytes read in that order.
 */
using System.Runtime.InteropServices;
using System.IO;

/// <summary>
/// 진화결과
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_Item_Evol
{
	public	MsgBase msgBase = new MsgBase();
	//0 진화성공, 나머지는 에러.
	public	int result;
	//sid
	public	long item_sid;

	public static object Parse(BinaryReader br)
	{
		SC_Item_Evol ret = new SC_Item_Evol();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		ret.result = br.ReadInt32();
		ret.item_sid = br.ReadInt64();
        return ret;
	}
}
