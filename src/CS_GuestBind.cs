using System.Runtime.InteropServices;
using System.IO;

/// <summary>
/// 게스트 연결
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class CS_GuestBind
{
	//요청데이터
	public	MsgBase msgBase = new MsgBase();
	//연결하려는 계정 gameIndex
	public int game_index;
	//0이면 새로 번들받음, 1이면 다른 계정을 이용해서 데이터를 받음
	public byte choice_another_account;
	//신규계정규정(hub에서 받아옴)  15자 이상을 보내시면 안됩니다.
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
	public byte[] new_uid = new byte[16];
	
	/// <summary>
	/// The size includes the fixed 16-byte uid array, so the wire length is the same whatever uid
	/// is put in.
	/// </summary>
	public CS_GuestBind ()
	{
		msgBase.msg = MSG_COMMAND.CS_GUEST_BIND;
		msgBase.size = Marshal.SizeOf(typeof(CS_GuestBind));
		// This makes sure a 16-byte buffer exists before any copy. A longer array would break the
		// fixed size declared in the header.
		new_uid = new byte[16];
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		// The order must be game_index, choice_another_account, new_uid, the same as the field
		// order behind msgBase.size.
		CNetConverter.WriteFields( bw, msgBase
		                          ,game_index
		                          ,choice_another_account
		                          ,new_uid
		                          );
	}
}
