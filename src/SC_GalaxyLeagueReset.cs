/*
 * League reset result. Parse reads the header, a one-byte error code and a four-byte unsigned
 * remaining time, in that order.
 */
using System.Runtime.InteropServices;
using System.IO;

// 리그 리셋 결과
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_GalaxyLeagueReset
{
	public	MsgBase msgBase = new MsgBase();
	//0(성공), 1(에러), 2(실패)
	public	byte 		error_code;
	//리셋까지 남은 시간
	public	uint 		remain_reset_time;

	public static object Parse(BinaryReader br)
	{
		SC_GalaxyLeagueReset ret = new SC_GalaxyLeagueReset();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		ret.error_code = br.ReadByte();
		ret.remain_reset_time = br.ReadUInt32();
        return ret;
	}
}
