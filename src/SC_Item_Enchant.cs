/*
 * Parses the enchant result message, reading the header through MsgBase.Parse and then a single
 * signed 4-byte result.
 */
using System.Runtime.InteropServices;
using System.IO;

/// <summary>
/// 강화결과
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_Item_Enchant
{
	public	MsgBase msgBase = new MsgBase();
	//0 강화성공, 나머지는 에러.
	public int result;

	public static object Parse(BinaryReader br)
	{
		SC_Item_Enchant ret = new SC_Item_Enchant();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		ret.result = br.ReadInt32();
        return ret;
	}
}
