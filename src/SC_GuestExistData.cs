/*
 * Parses the guest account existence reply: the header, a 16-byte uid, a 20-byte hub id, a 40-byte
 * nickname, and finally error_code.
 */
using System.Runtime.InteropServices;
using System.IO;

//해당계정이 존재하는지 확인
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_GuestExistData
{
	//응답데이터
	public	MsgBase msgBase = new MsgBase();
	//확인하고자 하는 계정
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
	public byte[] new_uid = new byte[16];
	//확인하고자하는 헙아이디
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
	public byte[] new_hub_id = new byte[20];
	//사용중인 닉네임
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
	public byte[] exist_nickname = new byte[40];
	//결과(0 : 계정존재, 2 : 계정정보 없음.
	public byte error_code;

	public static object Parse(BinaryReader br)
	{
		SC_GuestExistData ret = new SC_GuestExistData();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		// ReadBytes returns fewer bytes if the stream ends early, so these arrays can come back
		// shorter than 16, 20 or 40.
		ret.new_uid = br.ReadBytes(16);
		ret.new_hub_id = br.ReadBytes(20);
		ret.exist_nickname = br.ReadBytes(40);
		// Here error_code is read last, after all three byte arrays.
		ret.error_code = br.ReadByte();
        return ret;
	}
}
