/*
 * Parses the invite count update by reading the header and then one signed 4-byte value into fri.
 * Nothing else follows.
 */
using System.Runtime.InteropServices;
using System.IO;

/// <summary>
/// 초대받은 갯수 (받은갯수/100 = 상자획득 갯수)
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_UpdateFriendCount
{
	public	MsgBase msgBase = new MsgBase();
	public int fri;
	
	public static object Parse(BinaryReader br)
	{
		SC_UpdateFriendCount ret = new SC_UpdateFriendCount();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		ret.fri = br.ReadInt32();
        return ret;
	}
}
