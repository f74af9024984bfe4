/*
 * Parse reads a buff change message in wire order: the header, the type byte, then one BasicBuff
 * holding an id and the remaining seconds.
 */
using System.Runtime.InteropServices;
using System.IO;

// 버프 추가/갱신/삭제
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_Buff
{
	public	MsgBase msgBase = new MsgBase();
	//0(추가), 1(갱신), 2(삭제)
	public	byte type;
	public	BasicBuff buff;

	public static object Parse(BinaryReader br)
	{
		SC_Buff ret = new SC_Buff();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		ret.type = br.ReadByte();
		ret.buff = (BasicBuff)BasicBuff.Parse(br);
        return ret;
	}
}
