/*
 * Requests enchanting the item in a slot with a card. WriteArray passes the header, the slot byte,
 * item_sid and card_sid in declaration order.
 */
using System.Runtime.InteropServices;
using System.IO;

/// <summary>
/// 강화요청
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class CS_Item_Enchant
{
	public MsgBase msgBase = new MsgBase();
	
	//강화대상 슬롯
	public byte slot;
	//강화대상 아이템
	public long item_sid;
	//강화에 사용된 카드
	public long card_sid;
	
	public CS_Item_Enchant ()
	{
		msgBase.msg = MSG_COMMAND.CS_ITEM_ENCHANT;
		// With Pack=1 the body is 1+8+8 = 17 bytes, and the longs after the slot byte are not
		// aligned.
		msgBase.size = Marshal.SizeOf(typeof(CS_Item_Enchant));
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields( bw, msgBase
		                          ,slot
		                          ,item_sid
		                          ,card_sid
		                          );
	}
}
