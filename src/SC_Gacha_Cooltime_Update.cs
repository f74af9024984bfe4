using System.Runtime.InteropServices;
using System.IO;

//가챠 무료 쿨타임 갱신
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_Gacha_Cooltime_Update
{
	public	MsgBase msgBase = new MsgBase();
	// 프리미엄피 무료 지급 잔여 만료시간 (0이 되면 무료 지급 받을 수 있음)
	public int premium_free_remain_second;
	// 버디 포인트 무료 지급 잔여 만료시간 (0이 되면 무료 지급 받을 수 있음)
	public int buddypoint_free_remain_second;

	public static object Parse(BinaryReader br)
	{
		SC_Gacha_Cooltime_Update ret = new SC_Gacha_Cooltime_Update();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		// The premium time comes before the buddy point time. Swapping them would swap the two
		// cooldowns.
		ret.premium_free_remain_second = br.ReadInt32();
		ret.buddypoint_free_remain_second = br.ReadInt32();
        return ret;
	}
}
