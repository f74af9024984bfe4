/*
 * Requests evolving the item in a slot with a card. WriteArray passes the header, slot and
 * card_sid, and with Pack=1 the body is 1+8 = 9 bytes.
 */
using System.Runtime.InteropServices;
using System.IO;

/// <summary>
/// 진화
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class CS_Item_Evol
{
	public MsgBase msgBase = new MsgBase();
	
	//진화대상 슬롯
	public byte slot;
	//진화에 사용된 카드
	public long card_sid;
	
	public CS_Item_Evol ()
	{
		msgBase.msg = MSG_COMMAND.CS_ITEM_EVOL;
		msgBase.size = Marshal.SizeOf(typeof(CS_Item_Evol));
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields( bw, msgBase
		                          ,slot
		                          ,card_sid
		                          );
	}
}
