/*
 * Builds the request that locks or unlocks one card. The constructor sets the command and packed
 * size, and WriteArray passes the header, card_sid and iFavorite in that order.
 */
using System.Runtime.InteropServices;
using System.IO;

// 카드 잠금/해제 요청
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class CS_CardLock
{
	public MsgBase msgBase = new MsgBase();
	public long card_sid;
	// 카드 잠금여부 0:해제, 1:잠금.
	[MarshalAs(UnmanagedType.I1)]
	public bool iFavorite;
	
	public CS_CardLock ()
	{
		msgBase.msg = MSG_COMMAND.CS_CARD_LOCK;
		// iFavorite is marshaled as I1, so this size counts it as 1 byte, not the default 4-byte
		// BOOL.
		msgBase.size = Marshal.SizeOf(typeof(CS_CardLock));
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields( bw, msgBase
		                          ,card_sid
		                          ,iFavorite
		                          );
	}
}
