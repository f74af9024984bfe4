/*
 * Parses the support card registration result: the header, then one error_code byte read with
 * ReadByte.
 */
using System.Runtime.InteropServices;
using System.IO;

//응원카드 등록 결과
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_RegisterSupport
{
	//응답데이터
	public	MsgBase msgBase = new MsgBase();

	//0성공 1 에러
	public byte error_code;

	public static object Parse(BinaryReader br)
	{
		SC_RegisterSupport ret = new SC_RegisterSupport();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		ret.error_code = br.ReadByte();
        return ret;
	}
}
