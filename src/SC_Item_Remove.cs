/*
 * Parses an item removal message. After the header it reads the 8-byte sid of the item.
 */
using System.Runtime.InteropServices;
using System.IO;

/// <summary>
/// 아이템 삭제
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_Item_Remove
{
	public	MsgBase msgBase = new MsgBase();
	public long sid;

	public static object Parse(BinaryReader br)
	{
		SC_Item_Remove ret = new SC_Item_Remove();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		ret.sid = br.ReadInt64();
        return ret;
	}
}
