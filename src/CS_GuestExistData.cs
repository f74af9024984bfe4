/*
 * Asks whether a guest account exists by sending a 16-byte uid and a 20-byte hub id after the
 * header, passed to WriteArray in that order.
 */
using System.Runtime.InteropServices;
using System.IO;

/// <summary>
/// 해당 계정이 존재하는지 확인
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class CS_GuestExistData
{
	//요청데이터
	public	MsgBase msgBase = new MsgBase();
	//확인하고자 하는 계정
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
	public byte[] new_uid = new byte[16];
	//확인하고자하는 헙아이디
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
	public byte[] new_hub_id = new byte[20];
	
	public CS_GuestExistData ()
	{
		msgBase.msg = MSG_COMMAND.CS_GUEST_EXIST_DATA;
		msgBase.size = Marshal.SizeOf(typeof(CS_GuestExistData));
		// The size above comes from the SizeConst values 16 and 20, not from these arrays, so any
		// array assigned later should keep the same lengths.
		new_uid = new byte[16];
		new_hub_id = new byte[20];
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields( bw, msgBase
		                          ,new_uid
		                          ,new_hub_id
		                          );
	}
}
