/*
 * Globe update. Parse reads the header, then the globe count and the seconds until the next
 * refill, both as signed 32-bit integers.
 */
using System.Runtime.InteropServices;
using System.IO;

// 전장볼(globe) 갱신
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_UpdateGlobe
{
	public	MsgBase msgBase = new MsgBase();
	public	int globe;
	//다음 충전까지 남은 시간(초)
	public	int remain_next_refill_time;

	public static object Parse(BinaryReader br)
	{
		SC_UpdateGlobe ret = new SC_UpdateGlobe();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		ret.globe = br.ReadInt32();
		ret.remain_next_refill_time = br.ReadInt32();
        return ret;
	}
}
