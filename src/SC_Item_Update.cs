/*
 * Parses an item update message. Its layout matches SC_Item_Add: a header followed by a 16-byte
 * BasicItem.
 */
using System.Runtime.InteropServices;
using System.IO;

/// <summary>
/// 아이템 수정
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_Item_Update
{
	public	MsgBase msgBase = new MsgBase();
	//아이템정보
	public	BasicItem item = new BasicItem();

	public static object Parse(BinaryReader br)
	{
		SC_Item_Update ret = new SC_Item_Update();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		ret.item = (BasicItem)BasicItem.Parse(br);
        return ret;
	}
}
