/*
 * Away reward message. Parse reads the header, then the away win count and the total gold as two
 * little-endian 32-bit integers.
 */
using System.Runtime.InteropServices;
using System.IO;

// 자리비움 보상
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_GalaxyAwayReward
{
	public	MsgBase msgBase = new MsgBase();
	//자리비움 중 승리 횟수
	public	int away_win_cnt;
	//총 골드 보상
	public	int total_gold_reward;

	public static object Parse(BinaryReader br)
	{
		SC_GalaxyAwayReward ret = new SC_GalaxyAwayReward();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		ret.away_win_cnt = br.ReadInt32();
		ret.total_gold_reward = br.ReadInt32();
        return ret;
	}
}
