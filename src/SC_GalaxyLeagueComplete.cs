/*
 * Parses the league completion message. After the header it reads one final_league byte and then
 * five 4-byte ints in declaration order, 21 bytes in all.
 */
using System.Runtime.InteropServices;
using System.IO;

[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_GalaxyLeagueComplete
{
	public	MsgBase msgBase = new MsgBase();
	public	byte final_league;
	public	int pvp_score;
	public	int earn_score;
	public	int earn_match_score;
	public	int earn_gold;
	public int league_reward_item_id;

	public static object Parse(BinaryReader br)
	{
		SC_GalaxyLeagueComplete ret = new SC_GalaxyLeagueComplete();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		// final_league is a single byte, so every int after it begins at an odd offset within the
		// body, which Pack=1 also allows.
		ret.final_league = br.ReadByte();
		ret.pvp_score = br.ReadInt32();
		ret.earn_score = br.ReadInt32();
		ret.earn_match_score = br.ReadInt32();
		ret.earn_gold = br.ReadInt32();
		ret.league_reward_item_id = br.ReadInt32();
        return ret;
	}
}
