/*
 * Gift box open request with no body. The constructor sets its command and size, and WriteArray
 * writes only the header.
 */
using System.Runtime.InteropServices;
using System.IO;

// 선물상자 열기 요청 (헤더만)
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class CS_UseGiftBox
{
	public MsgBase msgBase = new MsgBase();
	
	public CS_UseGiftBox ()
	{
		msgBase.msg = MSG_COMMAND.CS_USE_GIFTBOX;
		msgBase.size = Marshal.SizeOf(typeof(CS_UseGiftBox));
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields( bw, msgBase
		                          );
	}
}
