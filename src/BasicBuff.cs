using System.Runtime.InteropServices;
using System.IO;

/// <summary>
/// 버프 정보 (SC_Buff, SC_BuffList의 첨부 정보)
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack =1)]
public struct BasicBuff
{
	//버프 ID (BuffItem 테이블)
	public	int buff_id;
	//남은 시간(초)
	public	uint remain_time;

	public static object Parse(BinaryReader br)
	{
		BasicBuff ret = new BasicBuff();
		ret.buff_id = br.ReadInt32();
		ret.remain_time = br.ReadUInt32();
        return ret;
	}
}
