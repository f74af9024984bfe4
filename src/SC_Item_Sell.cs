/*
 * Parses the sell result: the header, result, get_gold, then a fixed block of 12 item sids.
 */
using System.Runtime.InteropServices;
using System.IO;

/// <summary>
/// 아이템 판매 결과
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_Item_Sell
{
	public	MsgBase msgBase = new MsgBase();
	//0 판매성공, 나머지는 에러.
	public int result;
	//획득 골드
	public int get_gold;
	//12개까지 입력 가능
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
	public long[] sell_item_sid = new long[12];

	public static object Parse(BinaryReader br)
	{
		SC_Item_Sell ret = new SC_Item_Sell();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		ret.result = br.ReadInt32();
		ret.get_gold = br.ReadInt32();
		// The loop always reads 12 longs, 96 bytes, however many items were sold, matching the
		// 12-entry array that CS_Item_Sell sends.
		ret.sell_item_sid = new long[12];
		for(int i=0; i<ret.sell_item_sid.Length; ++i)
			ret.sell_item_sid[i] = br.ReadInt64();
        return ret;
	}
}
