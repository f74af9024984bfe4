/*
 * Asks for a galaxy match target by slot sid. Its fields match CS_GalaxyMatchStart, and only the
 * command set by the constructor differs between the two.
 */
using System.Runtime.InteropServices;
using System.IO;

[StructLayout(LayoutKind.Sequential, Pack =1)]
public class CS_GalaxyMatchTarget
{
	public MsgBase msgBase = new MsgBase();
	//GalaxySlot에서 받은 sid
	public int		target_sid ;
	
	public CS_GalaxyMatchTarget ()
	{
		msgBase.msg = MSG_COMMAND.CS_GALAXY_MATCH_TARGET;
		msgBase.size = Marshal.SizeOf(typeof(CS_GalaxyMatchTarget));
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields( bw, msgBase
		                          ,target_sid
		                          );
	}
}
