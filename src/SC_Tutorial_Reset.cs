/*
 * Parses the tutorial reset result. After the header it reads a single signed 4-byte result.
 */
using System.Runtime.InteropServices;
using System.IO;

// 튜토리얼 초기화 결과
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_Tutorial_Reset
{
	public	MsgBase msgBase = new MsgBase();
	// 0 : 성공.
	public int result;

	public static object Parse(BinaryReader br)
	{
		SC_Tutorial_Reset ret = new SC_Tutorial_Reset();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		ret.result = br.ReadInt32();
        return ret;
	}
}
