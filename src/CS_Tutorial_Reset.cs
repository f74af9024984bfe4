/*
 * Header-only request to reset the tutorial. Only msgBase is passed to WriteArray, so the size
 * equals the header's packed size.
 */
using System.Runtime.InteropServices;
using System.IO;

// 튜토리얼 초기화 요청
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class CS_Tutorial_Reset
{
	public MsgBase msgBase = new MsgBase();
	
	public CS_Tutorial_Reset ()
	{
		msgBase.msg = MSG_COMMAND.CS_TUTORIAL_RESET;
		msgBase.size = Marshal.SizeOf(typeof(CS_Tutorial_Reset));
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields( bw, msgBase
		                          );
	}
}
