/*
 * Requests selling up to 12 items, listed by sid, in a single message.
 */
using System.Runtime.InteropServices;
using System.IO;

/// <summary>
/// 아이템 판매
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class CS_Item_Sell
{
	public MsgBase msgBase = new MsgBase();
	//12개까지 입력 가능
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
	public long[] sell_item_sid = new long[12];
	
	public CS_Item_Sell ()
	{
		msgBase.msg = MSG_COMMAND.CS_ITEM_SELL;
		msgBase.size = Marshal.SizeOf(typeof(CS_Item_Sell));
		// The array is allocated at 12 entries to match SizeConst, which makes the body 12 × 8 =
		// 96 bytes. Entries the caller leaves unset stay 0.
		sell_item_sid = new long[12];
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields( bw, msgBase
		                          ,sell_item_sid
		                          );
	}
}
