using System.Runtime.InteropServices;
using System.IO;

// 전장볼(globe) 충전 결과
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_ShopGlobe
{
	public	MsgBase msgBase = new MsgBase();
	//0(성공), 1(이미 있음), 2(골드 부족)
	public	byte 		result;

	public static object Parse(BinaryReader br)
	{
		SC_ShopGlobe ret = new SC_ShopGlobe();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		ret.result = br.ReadByte();
        return ret;
	}
}
