/*
 * Parses the league reward message: the header, then one error_code byte, and nothing else is
 * read.
 */
using System.Runtime.InteropServices;
using System.IO;


[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_GalaxyLeagueReward
{
	public	MsgBase msgBase = new MsgBase();
	public	byte 		error_code;

	public static object Parse(BinaryReader br)
	{
		SC_GalaxyLeagueReward ret = new SC_GalaxyLeagueReward();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		ret.error_code = br.ReadByte();
        return ret;
	}
}
