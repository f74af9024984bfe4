using System.Runtime.InteropServices;
using System.IO;

//게스트 연결 결과
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_GuestBind
{
	//응답데이터
	public	MsgBase msgBase = new MsgBase();
	//결과(0 : 정상처리완료, 1 : 이미 존재하는 계정, 2 : 계정정보 없음. 3: 데이터 알수없음)
	public byte error_code;
	//신규계정
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
	public byte[] new_uid = new byte[16];
	//신규헙아이디
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
	public byte[] new_hub_id = new byte[20];

	public static object Parse(BinaryReader br)
	{
		SC_GuestBind ret = new SC_GuestBind();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		// The error code comes before the ids here, unlike SC_GuestExistData, where it comes last.
		ret.error_code = br.ReadByte();
		ret.new_uid = br.ReadBytes(16);
		// A fixed 16 + 20 bytes are read. Shorter ids arrive padded within these lengths.
		ret.new_hub_id = br.ReadBytes(20);
        return ret;
	}
}
