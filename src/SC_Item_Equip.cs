/*
 * Parses the equip or swap result. It has the same layout as SC_Item_Enchant: a header followed by
 * one 4-byte result.
 */
using System.Runtime.InteropServices;
using System.IO;

/// <summary>
/// 착용/교체 결과
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_Item_Equip
{
	public	MsgBase msgBase = new MsgBase();
	//0 착용성공, 나머지는 에러.
	public	int result;

	public static object Parse(BinaryReader br)
	{
		SC_Item_Equip ret = new SC_Item_Equip();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		ret.result = br.ReadInt32();
        return ret;
	}
}
