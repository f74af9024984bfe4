using System.Runtime.InteropServices;
using System.IO;

// 카드 잠금/해제 응답
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_CardLock
{
	public	MsgBase msgBase = new MsgBase();
	// 잠금/해제 성공여부. 0 : 성공, 나머지는 에러.
	public int result;

	public static object Parse(BinaryReader br)
	{
		SC_CardLock ret = new SC_CardLock();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		// Zero means success. Every other value is an error code.
		ret.result = br.ReadInt32();
        return ret;
	}
}
