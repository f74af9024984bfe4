using System.Runtime.InteropServices;
using System.IO;

//스폰서미션의 상황을 갱신
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_UpdateSponsorMission
{
	public	MsgBase msgBase = new MsgBase();
	public int sponsor_mission_id;
	// 서버에서는 각각의 상황을 0~2숫자로 가지고 있으면서, 현재 잠금해제 상황인지, 받을 수 없는 상황인지 구분한다.
	// 클라이언트도 이에 맞춰서 표시 해야한다.
  	// 0 미션사용불가, 1 미션진행중, 3 미션완료
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
	public byte[] status = new byte[18];
	// 선택한 미션 인덱스 최대 6개까지 선택가능합니다.
	// 선택하지 않은 인덱스는 -1 으로 표기됩니다.
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
	public sbyte[] apply_index = new sbyte[18];

	/// <summary>
	/// The body is a fixed 4 + 18 + 18 = 40 bytes after the header. Both arrays always hold 18
	/// entries, whatever the number in use.
	/// </summary>
	public static object Parse(BinaryReader br)
	{
		SC_UpdateSponsorMission ret = new SC_UpdateSponsorMission();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		ret.sponsor_mission_id = br.ReadInt32();
		ret.status = br.ReadBytes(18);
		// BinaryReader has no call that reads a block of signed bytes. Each entry is read one at a
		// time so that -1 (not selected) keeps its sign.
		ret.apply_index = new sbyte[18];
		for(int i=0; i<ret.apply_index.Length; ++i)
			ret.apply_index[i] = br.ReadSByte();
        return ret;
	}
}
