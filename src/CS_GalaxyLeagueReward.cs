/*
 * Header-only request for the final-match league reward. Build it through the constructor before
 * calling WriteArray, since the constructor sets the command and size that msgBase carries.
 */
using System.Runtime.InteropServices;
using System.IO;

/// <summary>
/// 최종매칭 리그 보상
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class CS_GalaxyLeagueReward
{
	public MsgBase msgBase = new MsgBase();
	
	public CS_GalaxyLeagueReward ()
	{
		msgBase.msg = MSG_COMMAND.CS_GALAXY_LEAGUE_REWARD;
		msgBase.size = Marshal.SizeOf(typeof(CS_GalaxyLeagueReward));
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields( bw, msgBase
		                          );
	}
}
