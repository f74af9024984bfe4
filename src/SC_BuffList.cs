using System.Runtime.InteropServices;
using System.IO;

/// <summary>
/// 버프 목록
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_BuffList
{
	public	MsgBase msgBase = new MsgBase();
	//버프 갯수
	public	int buff_count;

	public static object Parse(BinaryReader br)
	{
		SC_BuffList ret = new SC_BuffList();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		// Only the count is read here. The BasicBuff records follow; see HasAttachedInfo.
		ret.buff_count = br.ReadInt32();
        return ret;
	}
}
