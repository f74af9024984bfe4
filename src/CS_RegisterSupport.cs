/*
 * Registers one card, by card_sid, as a support card. The constructor fixes the command and size,
 * and WriteArray passes the header and then the 8-byte card_sid.
 */
using System.Runtime.InteropServices;
using System.IO;

/// <summary>
/// 응원 카드로 등록
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class CS_RegisterSupport
{
	//요청데이터
	public	MsgBase msgBase = new MsgBase();
	//카드sid
	public long card_sid;
	
	public CS_RegisterSupport ()
	{
		msgBase.msg = MSG_COMMAND.CS_REGISTER_SUPPORT;
		msgBase.size = Marshal.SizeOf(typeof(CS_RegisterSupport));
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields( bw, msgBase
		                          ,card_sid
		                          );
	}
}
