/*
 * Header-only request for the item list. The constructor sets its command and packed size, and
 * WriteArray passes msgBase alone.
 */
using System.Runtime.InteropServices;
using System.IO;

/// <summary>
/// 아이템 목록 요청
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class CS_Item_List
{
	public MsgBase msgBase = new MsgBase();
	
	public CS_Item_List ()
	{
		msgBase.msg = MSG_COMMAND.CS_ITEM_LIST;
		msgBase.size = Marshal.SizeOf(typeof(CS_Item_List));
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields( bw, msgBase
		                          );
	}
}
