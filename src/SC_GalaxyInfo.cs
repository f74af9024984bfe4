using System.Runtime.InteropServices;
using System.IO;

[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_GalaxyInfo
{
	public	MsgBase msgBase = new MsgBase();
	//PVP 전체경기 스코어(현재 내 ACE카드가 우주 전체에서 차지하는 순위)
	public	int pvp_score;
	//매칭 스코어(매칭에 대한 더 높은 스코어를 얻었을경우만 갱신)
	public	int match_score;
	//현재 최종매칭 리그 0(리그 없음), 1 ~ 3(최종리그 1 ~ 3)
	public	byte now_league;
	//최종매칭 결과 0(리그 없음), 1(승), 2(패)
	public	byte league_result;
	//최종리그 완료 체크 0(리그 없음), 1(완료), 2(미완료)
	public	byte league_ck;
	//리셋까지 남은 시간
	public uint remain_reset_time;
	//슬롯정보
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
	public	GalaxySlot[]	slot = new GalaxySlot[16];

	/// <summary>
	/// The fixed part is 4 + 4 + 1 + 1 + 1 + 4 = 15 bytes. It is followed by 16 slots of 50 bytes
	/// each, so 815 bytes after the header.
	/// </summary>
	public static object Parse(BinaryReader br)
	{
		SC_GalaxyInfo ret = new SC_GalaxyInfo();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		ret.pvp_score = br.ReadInt32();
		ret.match_score = br.ReadInt32();
		ret.now_league = br.ReadByte();
		ret.league_result = br.ReadByte();
		ret.league_ck = br.ReadByte();
		// This is read as unsigned, so a value above int.MaxValue stays positive.
		ret.remain_reset_time = br.ReadUInt32();
		// All 16 slots are always read. Unused slots carry a sid of -1.
		ret.slot = new GalaxySlot[16];
		for(int i=0; i<ret.slot.Length; ++i)
			ret.slot[i] = (GalaxySlot)GalaxySlot.Parse(br);
        return ret;
	}
}


//////////////////////////
//우주 슬롯 정보
[StructLayout(LayoutKind.Sequential, Pack =1)]
public struct GalaxySlot
{	
	public	int 		sid;		//시리얼 ID, -1 << 존재하지 않는 슬롯
	public	int 			card_id;	//ACE카드 ID
	//최종매칭 1 ~ 3(최종리그 1 ~ 3), 0(리그 없음)
	public	byte 			final_league;
	//우주 슬롯 안에서 고유한 index값 (전적보기를 위해 타겟을 지정하기 위한 인덱스)
	public	byte 			slot_index;
	//닉네임
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
	public	byte []			nickname;
	//국가 코드(Ascii)(EN, US, KR 등)
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
	public	byte []			country ;
//	리그가 종료되지 않으면 리그가 0입니다.
//	리그가 종료되면 final_league값이 셋팅됩니다.

	public static object Parse(BinaryReader br)
	{
		// Each slot is 4 + 4 + 1 + 1 + 40 + 3 = 50 bytes. The nickname and country are raw
		// fixed-length bytes, not strings.
		GalaxySlot ret = new GalaxySlot();
		ret.sid = br.ReadInt32();
		ret.card_id = br.ReadInt32();
		ret.final_league = br.ReadByte();
		ret.slot_index = br.ReadByte();
		// The 40 bytes are read even when the name is shorter, to keep the slot length fixed.
		ret.nickname = br.ReadBytes(40);
		ret.country = br.ReadBytes(3);
        return ret;
	}
};


////////////////////////////////
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_GalaxyInfoError
{
	public	MsgBase msgBase = new MsgBase();
	public byte 		error_code;

	public static object Parse(BinaryReader br)
	{
		SC_GalaxyInfoError ret = new SC_GalaxyInfoError();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		// This reply carries only a 1-byte error code.
		ret.error_code = br.ReadByte();
        return ret;
	}
}
