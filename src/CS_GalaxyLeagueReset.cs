/*
 * Request to reset the league. The constructor sets the header's command and size, and WriteArray
 * writes the header followed by is_pay.
 */
using System.Runtime.InteropServices;
using System.IO;

// 리그 리셋 요청
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class CS_GalaxyLeagueReset
{
	public MsgBase msgBase = new MsgBase();
	//0(무료 리셋), 1(유료 리셋)
	public byte 	is_pay;
	
	public CS_GalaxyLeagueReset ()
	{
		msgBase.msg = MSG_COMMAND.CS_GALAXY_LEAGUE_RESET;
		// The size covers the whole packed layout, header included, so adding a field here changes
		// the size that is sent.
		msgBase.size = Marshal.SizeOf(typeof(CS_GalaxyLeagueReset));
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields( bw, msgBase
		                          ,is_pay
		                          );
	}
}
