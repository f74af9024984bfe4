/*
 * Header-only request for gacha page data. The constructor fills in the command and packed size,
 * and WriteArray passes just msgBase because there are no other fields.
 */
using System.Runtime.InteropServices;
using System.IO;

// 가챠 페이지 데이터 요청
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class CS_Gacha_Page
{
	public MsgBase msgBase = new MsgBase();
	
	public CS_Gacha_Page ()
	{
		msgBase.msg = MSG_COMMAND.CS_GACHA_PAGE;
		msgBase.size = Marshal.SizeOf(typeof(CS_Gacha_Page));
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields( bw, msgBase
		                          );
	}
}
