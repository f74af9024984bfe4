/*
 * Requests equipping or swapping an item. Unlike CS_Item_Enchant, item_sid comes before slot, so
 * WriteArray passes item_sid, slot and then card_sid.
 */
using System.Runtime.InteropServices;
using System.IO;

/// <summary>
/// 아이템 착용/교체
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class CS_Item_Equip
{
	public MsgBase msgBase = new MsgBase();
	//-1 이면 해제
	public long item_sid;
	//서버 제어
	public byte slot;
	//카드 존재시 카드에 연결
	public long card_sid;
	
	public CS_Item_Equip ()
	{
		msgBase.msg = MSG_COMMAND.CS_ITEM_EQUIP;
		// Packed, the body after the header is 8+1+8 = 17 bytes.
		msgBase.size = Marshal.SizeOf(typeof(CS_Item_Equip));
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields( bw, msgBase
		                          ,item_sid
		                          ,slot
		                          ,card_sid
		                          );
	}
}
