/*
 * Gift box open result. Parse reads the header, the result byte, then the reward type and value as
 * 32-bit integers, and callers cast the returned object back to this class.
 */
using System.Runtime.InteropServices;
using System.IO;

// 선물상자 열기 결과
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_UseGiftBox
{
	public	MsgBase msgBase = new MsgBase();
	//0(성공)
	public	byte 		result;
	//보상 타입 (eRewardType)
	public	int 		type;
	//보상 값
	public	int 		value;

	public static object Parse(BinaryReader br)
	{
		SC_UseGiftBox ret = new SC_UseGiftBox();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		ret.result = br.ReadByte();
		ret.type = br.ReadInt32();
		ret.value = br.ReadInt32();
        return ret;
	}
}
