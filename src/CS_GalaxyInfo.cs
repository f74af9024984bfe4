/*
 * Header-only request for galaxy info. Its size is the packed size of the class, and WriteArray
 * passes only msgBase.
 */
using System.Runtime.InteropServices;
using System.IO;

[StructLayout(LayoutKind.Sequential, Pack =1)]
public class CS_GalaxyInfo
{
	public MsgBase msgBase = new MsgBase();
	
	public CS_GalaxyInfo ()
	{
		msgBase.msg = MSG_COMMAND.CS_GALAXY_INFO;
		msgBase.size = Marshal.SizeOf(typeof(CS_GalaxyInfo));
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields( bw, msgBase
		                          );
	}
}
