/*
 * Parses a gacha saved-point update: the header, then the point count as one signed 4-byte int.
 */
using System.Runtime.InteropServices;
using System.IO;

// 가챠 포인트 최근 카운트 갱신
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_UpdateGachaSavedPoint
{
	public	MsgBase msgBase = new MsgBase();
	public int point;

	public static object Parse(BinaryReader br)
	{
		SC_UpdateGachaSavedPoint ret = new SC_UpdateGachaSavedPoint();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		ret.point = br.ReadInt32();
        return ret;
	}
}
