/*
 * Asks to start a galaxy match against one slot. target_sid takes the sid from a GalaxySlot, and
 * WriteArray passes it after the header as 4 bytes.
 */
using System.Runtime.InteropServices;
using System.IO;

[StructLayout(LayoutKind.Sequential, Pack =1)]
public class CS_GalaxyMatchStart
{
	public MsgBase msgBase = new MsgBase();
	//GalaxySlot에서 받은 sid
	public int 		target_sid;
	
	public CS_GalaxyMatchStart ()
	{
		msgBase.msg = MSG_COMMAND.CS_GALAXY_MATCH_START;
		msgBase.size = Marshal.SizeOf(typeof(CS_GalaxyMatchStart));
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields( bw, msgBase
		                          ,target_sid
		                          );
	}
}
