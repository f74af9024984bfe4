/*
 * Parses an item-gained message: the header, then a BasicItem that BasicItem.Parse reads as sid,
 * id and exp, 8+4+4 = 16 bytes.
 */
using System.Runtime.InteropServices;
using System.IO;

/// <summary>
/// 아이템 획득
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_Item_Add
{
	public	MsgBase msgBase = new MsgBase();
	//아이템정보
	public	BasicItem item = new BasicItem();

	public static object Parse(BinaryReader br)
	{
		SC_Item_Add ret = new SC_Item_Add();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		ret.item = (BasicItem)BasicItem.Parse(br);
        return ret;
	}
}
