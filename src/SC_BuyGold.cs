using System.Runtime.InteropServices;
using System.IO;

//트잭성공후 보낸 id로 인벤에서 아이템 지급
//신호
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_BuyGold
{
	public	MsgBase msgBase = new MsgBase();
	//구매 성공시
	public int result;
	public int id;

	public static object Parse(BinaryReader br)
	{
		SC_BuyGold ret = new SC_BuyGold();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		// The read order must match the server layout: the result first, then the id, each as a
		// 4-byte int.
		ret.result = br.ReadInt32();
		ret.id = br.ReadInt32();
        return ret;
	}
}
