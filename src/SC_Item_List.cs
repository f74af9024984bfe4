/*
 * Parses the item list message, which holds only a count after the header. No item entries are
 * read here.
 */
using System.Runtime.InteropServices;
using System.IO;

/// <summary>
/// 아이템 목록
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_Item_List
{
	public	MsgBase msgBase = new MsgBase();
	//아이템 갯수
	public	int count;

	public static object Parse(BinaryReader br)
	{
		SC_Item_List ret = new SC_Item_List();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		ret.count = br.ReadInt32();
        return ret;
	}
}
