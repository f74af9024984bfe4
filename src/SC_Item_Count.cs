/*
 * Parses an item count message. After the header it reads one signed 4-byte count and nothing
 * else.
 */
using System.Runtime.InteropServices;
using System.IO;

//아이템 카운트
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_Item_Count
{
	public	MsgBase msgBase = new MsgBase();
	//아이템 갯수
	public	int count;

	public static object Parse(BinaryReader br)
	{
		SC_Item_Count ret = new SC_Item_Count();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		ret.count = br.ReadInt32();
        return ret;
	}
}
