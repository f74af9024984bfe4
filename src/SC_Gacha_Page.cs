using System.Runtime.InteropServices;
using System.IO;

// 가챠 페이지 데이터 결과
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_Gacha_Page
{
	public	MsgBase msgBase = new MsgBase();
	// 페이지 데이터 번호
	public int index;
	// 이벤트 Table ID.
	public int event_manager;
	// 잔여 만료 시간.
	public int remain_second;
	// 프리미엄피 무료 지급 잔여 만료시간
	public int premium_free_remain_second;
	// 버디포인트 무료 지급 잔여 만료 시간.
	public int buddypoint_free_remain_second;

	/// <summary>
	/// Five 4-byte ints follow the header, 20 bytes in total, in this exact order.
	/// </summary>
	public static object Parse(BinaryReader br)
	{
		SC_Gacha_Page ret = new SC_Gacha_Page();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		ret.index = br.ReadInt32();
		ret.event_manager = br.ReadInt32();
		ret.remain_second = br.ReadInt32();
		// The remaining times are in seconds. Zero means the free draw can be taken now.
		ret.premium_free_remain_second = br.ReadInt32();
		ret.buddypoint_free_remain_second = br.ReadInt32();
        return ret;
	}
}
