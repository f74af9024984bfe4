using System.Runtime.InteropServices;
using System.IO;

[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_GalaxyMatchComplete
{
	public	MsgBase msgBase = new MsgBase();
	//획득한 골드
	public	int 		earn_gp;
	//획득한 경험치
	public int 			earn_exp;
	//아이템이 지급되는 경우가 있을 수 있으니 체크해주시고, 만약을 위해 look up해서 이팩트등 보여줘 주시기를 권장합니다.
	public	int 		match_reward_item_id;
	/// <summary>
	/// The error code is the final byte, after three ints.
	/// </summary>
	public	byte 		error_code;

	public static object Parse(BinaryReader br)
	{
		SC_GalaxyMatchComplete ret = new SC_GalaxyMatchComplete();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		ret.earn_gp = br.ReadInt32();
		ret.earn_exp = br.ReadInt32();
		// Check this item id; the reward may carry an item.
		ret.match_reward_item_id = br.ReadInt32();
		ret.error_code = br.ReadByte();
        return ret;
	}
}
