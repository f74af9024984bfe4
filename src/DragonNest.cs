using System;
using System.IO;
using System.Runtime.InteropServices;

#region Network

[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Ansi)]
public struct MsgBase {
	public MSG_COMMAND msg;
	public int size;

	public override string ToString()
	{
		return string.Format("[MsgBase: msg={0}, size={1}]", msg, size);
	}

	/// <summary>
	/// Lists the commands whose fixed fields, as read by their Parse, are followed by more data in
	/// the same message. For example, SC_ALL_BASIC_DATA stops after card_count, so the card records
	/// that follow must be read separately. Any command whose Parse leaves trailing records belongs
	/// in this list.
	/// </summary>
	public bool HasAttachedInfo() {
		switch(msg)
		{
		case MSG_COMMAND.SC_MAIL_ITEM_RECEIVE_ALL:
		case MSG_COMMAND.SC_MAIL_DELETE_ALL:
		case MSG_COMMAND.SC_FRIEND_FIND:
		case MSG_COMMAND.SC_ALL_SPECIAL_MATCH:
		case MSG_COMMAND.SC_SPONSOR_LIST:
		case MSG_COMMAND.SC_ALL_BASIC_DATA:
		case MSG_COMMAND.SC_ALL_TEAM_DATA:
		case MSG_COMMAND.SC_FLAG:
		case MSG_COMMAND.SC_SELL_CARD:
		case MSG_COMMAND.SC_EVOLUTION:
		case MSG_COMMAND.SC_FRIEND_AND_RECOMMEND:
		case MSG_COMMAND.SC_FRIEND:
		case MSG_COMMAND.SC_MAIL_LOAD:
		case MSG_COMMAND.SC_MAIL_OPEN:
		case MSG_COMMAND.SC_ALL_NORMAL_MATCH:
		case MSG_COMMAND.SC_ENCHANT:
		case MSG_COMMAND.SC_CHAIN_MISSION_LIST:
		case MSG_COMMAND.SC_ALLSTAR_LIST:
		case MSG_COMMAND.SC_ENTER_ROOM:
		case MSG_COMMAND.SC_CASH_LIST:
		case MSG_COMMAND.SC_COLLECTION_LIST:
		case MSG_COMMAND.SC_DISPLAY:
		case MSG_COMMAND.SC_COLOSSEUM_INFO:
		case MSG_COMMAND.SC_GALAXY_RANK:
		case MSG_COMMAND.SC_BUFF_LIST:
		case MSG_COMMAND.SC_ITEM_LIST:
			return true;
		default:
			break;
		}
		return false;
	}

	/// <summary>
	/// This returns a boxed MsgBase, so callers unbox it with a cast, as every Parse below does.
	/// </summary>
	public static object Parse(BinaryReader br)
	{
		MsgBase result = new MsgBase();
		// The command id takes 2 bytes on the wire and is read as unsigned. Casting it to the enum
		// does not check the value, so an id with no named member still comes through as a number.
		result.msg = (MSG_COMMAND)br.ReadUInt16();
		// The size field is a signed 4-byte value and follows the id with no padding, so the
		// header is 6 bytes in all.
		result.size = br.ReadInt32();
		return result;
	}

	public void WriteArray(BinaryWriter bw) {
		// The id is written as ushort so the writer emits the same 2 bytes that Parse reads back.
		CNetConverter.WriteFields(bw, (ushort)msg, size);
	}
}
#endregion

#region SC Messages
/// <summary> 로그인 요청 메시지 </summary>
[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Ansi)]
public class CS_Login
{
	public MsgBase msgBase;
	/// <summary> FaceBook ID</summary>
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=16)]public byte[] szID;
	/// <summary> Duid </summary>
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=16)]public byte[] szDID;
	/// <summary> 세션Key (FB인증 Oauth_token의 SHA1 해시값)</summary>
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=30)]public byte[] szSessionKey;
	public int game_index;
	/// <summary> 게임Chanel </summary>
	public byte game_language;
	/// <summary> 로컬로그인</summary>
	[MarshalAs(UnmanagedType.I1)]public Boolean isGuest;
	#region 추가정보
	/// <summary> Client 단말국가 </summary>
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=3)]public byte[] szCountry;
	/// <summary> Client 단말언어[ISO639-1] </summary>
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=4)]public byte[] szLanguage;
	/// <summary> Client 마켓정보 </summary>
	public byte nMarket;
	/// <summary> Client 모델명 </summary>
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=60)]public byte[] szModel;
	/// <summary> Client OS정보 </summary>
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=100)]public byte[] szOS;
	/// <summary> Client Version정보 </summary>
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=16)]public byte[] szGame_Ver;
	/// <summary> Client FB,G+유저ID </summary>
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=20)]public byte[] szHubID;
	/// <summary> Client 이메일 </summary>
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=60)]public byte[] szEmail;
	/// <summary> Client 맥어드레스 </summary>
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=50)]public byte[] szMacAddr;
	#endregion
	public CS_Login()
	{
		// The header is filled in at construction, so a new instance is ready to write once its
		// payload fields are set.
		msgBase.msg = MSG_COMMAND.CS_LOGIN;
		// The size comes from the marshalled layout of the whole class with Pack=1. Each array
		// counts as its SizeConst length, not the length of the array actually held. The arrays
		// below are therefore created at exactly those lengths, and replacing one with a different
		// length changes the bytes written without changing this size.
		msgBase.size = Marshal.SizeOf(typeof(CS_Login));
		szID = new byte[16];
		szDID = new byte[16];
		szSessionKey = new byte[30];
		szCountry = new byte[3];
		szLanguage = new byte[4];
		szModel = new byte[60];
		szOS = new byte[100];
		szGame_Ver = new byte[16];
		szHubID = new byte[20];
		szEmail = new byte[60];
		szMacAddr = new byte[50];
	}

	public void WriteArray(BinaryWriter bw) {
		// The argument order here is the order the bytes go out. Moving, adding or dropping an
		// argument changes the message the server receives.
		CNetConverter.WriteFields(bw, msgBase, szID, szDID, szSessionKey,
			game_index, game_language, isGuest, szCountry, szLanguage, nMarket, szModel, szOS, szGame_Ver, szHubID, szEmail, szMacAddr);	
	}
}

/// <summary> 로그인 결과 </summary>
[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Ansi)]
public class SC_Login
{
	public MsgBase msgBase;
	/// <summary> 계정 ID (FB GUID) </summary>
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=16)]public byte[] szID;
	public byte error_code;
	/// <summary> Login 응답 Code </summary>
	public byte result;

	public static object Parse(BinaryReader br)
	{
		SC_Login result = new SC_Login();
		// The header is always read first, then each field in declared order. A reorder on either
		// side shifts every later field.
		result.msgBase = (MsgBase)MsgBase.Parse(br);
		// ReadBytes returns the raw fixed-width bytes, padding included. At the end of the stream
		// it can return a shorter array without throwing.
		result.szID = br.ReadBytes(16);
		result.error_code = br.ReadByte();
		result.result = br.ReadByte();
		return result;
	}
}

/// <summary>
/// 계정 정보
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Ansi)]
public struct Account {
	/// <summary> 계정 ID (FB GUID) </summary>
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=20)]public byte[] strAccountId;
	/// <summary> 유저닉네임 </summary>
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=40)]public byte[] strNickName;
	public int iUserHandle;
	/// <summary> 최대 스테미나 </summary>
	public int iMaxStamina;
	/// <summary> 최대 스피릿 </summary>
	public int iMaxSpirit;
	/// <summary> 현재 스테미나 </summary>
	public int iStamina;
	/// <summary> 현재 스피릿 </summary>
	public int iSpirit;
	/// <summary> 보유 큐빅 </summary>
	public long iStone;
	/// <summary> 보유 게임머니 </summary>
	public long iGold;
	/// <summary> 레벨 </summary>
	public ushort iHomeLv;
	/// <summary> 경험치 </summary>
	public uint iHomeExp;
	/// <summary> 필요 경험치 </summary>
	public uint iHomeMaxExp;
	/// <summary> 보존카드 수 </summary>
	public ushort iMaxInven;
	/// <summary> 최대 코스트 </summary>
	public ushort iCost;
	/// <summary> 최대 친구 수 </summary>
	public ushort iMaxFriend;
	/// <summary> 보유 이벤트 포인트 *사용하지 않음 </summary>
	public long iGP;
	/// <summary> 스테미나 갱신까지 남은 시간(초) </summary>
	public int stamimna_remain_next_refill_time;
	/// <summary> 스피릿 갱신까지 남은 시간(초) </summary>
	public int spirit_remain_next_refill_time;
	/// <summary> 큐빅, 코인 갱신까지 남은 시간(초) </summary>
	public int globe_remain_next_refill_time;
	/// <summary> 리그 승리수 </summary>
	public int iLeague_Result_My;
	public int iLeague_Result_T1;
	public int iLeague_Result_T2;
	public int iLeague_Result_T3;
	public int iHLeague_Result_My;
	public int iHLeague_Result_T1;
	public int iHLeague_Result_T2;
	public int iHLeague_Result_T3;
	/// <summary> 뼈다구 </summary>
	public long iBuddyPoint;
	/// <summary> 연속 로긴 수 </summary>
	public byte iContinueityLogin;
	/// <summary> 가챠 티켓 수 *사용하지 않음 </summary>
	public int iGachaTicket;
	/// <summary> 튜토리얼 완료내역 </summary>
	public ushort iTutorial;
	/// <summary> 기본 카드 </summary>
	public byte iDefaultCard;
	/// <summary> 콜로세움 최대점수 </summary>
	public uint iMaxScore;
	/// <summary> 가챠 모집시 누적되는 포인트 </summary>
	public int iGachaSavedPoint;
	/// <summary> 가입일 </summary>
	public int iJoinCount;
	/// <summary> 가입 보상 여부 </summary>
	public int iJoinBuddyPoint;
	/// <summary> 리그 포인트 </summary>
	public int iPvpScore;
	/// <summary> 코인 </summary>
	public int iGlobe;
	/// <summary> 어드민 판별 </summary>
	[MarshalAs(UnmanagedType.I1)]public Boolean isAdmin;
	/// <summary> 예약영역 </summary>
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=4)]public byte[] etc;

	public static object Parse(BinaryReader br)
	{
		Account result;
		result = new Account();
		// Account is read with no header of its own because it is embedded in SC_AllBasicData. Its
		// fields add up to 209 bytes with no padding: 60 for the two strings, then the numeric
		// fields, the admin byte and 4 reserved bytes.
		result.strAccountId = br.ReadBytes(20);
		result.strNickName = br.ReadBytes(40);
		result.iUserHandle = br.ReadInt32();
		result.iMaxStamina = br.ReadInt32();
		result.iMaxSpirit = br.ReadInt32();
		result.iStamina = br.ReadInt32();
		result.iSpirit = br.ReadInt32();
		result.iStone = br.ReadInt64();
		result.iGold = br.ReadInt64();
		result.iHomeLv = br.ReadUInt16();
		result.iHomeExp = br.ReadUInt32();
		result.iHomeMaxExp = br.ReadUInt32();
		result.iMaxInven = br.ReadUInt16();
		result.iCost = br.ReadUInt16();
		result.iMaxFriend = br.ReadUInt16();
		result.iGP = br.ReadInt64();
		result.stamimna_remain_next_refill_time = br.ReadInt32();
		result.spirit_remain_next_refill_time = br.ReadInt32();
		result.globe_remain_next_refill_time = br.ReadInt32();
		result.iLeague_Result_My = br.ReadInt32();
		result.iLeague_Result_T1 = br.ReadInt32();
		result.iLeague_Result_T2 = br.ReadInt32();
		result.iLeague_Result_T3 = br.ReadInt32();
		result.iHLeague_Result_My = br.ReadInt32();
		result.iHLeague_Result_T1 = br.ReadInt32();
		result.iHLeague_Result_T2 = br.ReadInt32();
		result.iHLeague_Result_T3 = br.ReadInt32();
		result.iBuddyPoint = br.ReadInt64();
		result.iContinueityLogin = br.ReadByte();
		result.iGachaTicket = br.ReadInt32();
		result.iTutorial = br.ReadUInt16();
		result.iDefaultCard = br.ReadByte();
		result.iMaxScore = br.ReadUInt32();
		result.iGachaSavedPoint = br.ReadInt32();
		result.iJoinCount = br.ReadInt32();
		result.iJoinBuddyPoint = br.ReadInt32();
		result.iPvpScore = br.ReadInt32();
		result.iGlobe = br.ReadInt32();
		// The bool takes one byte, matching the I1 marshalling, and any nonzero value reads as
		// true.
		result.isAdmin = br.ReadByte() != 0;
		// The reserved bytes are still read so the stream stays aligned with whatever follows.
		result.etc = br.ReadBytes(4);
		return result;
	}
}

/// <summary> 미션 정보</summary>
[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Ansi)]
public class BasicMission {
	public int MissionId;
	/// <summary>stage/missiondata 기준 [최대3개]</summary>
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=3)]public byte[] MissionStatus;
	/// <summary>0=미션달성[Clear]  1=미션달성(Exp) 2=미션달성(Gold)</summary>
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=3)]public ushort[] Value;

	public static object Parse(BinaryReader br)
	{
		BasicMission result = new BasicMission();
		result.MissionId = br.ReadInt32();
		// The layout is 4 bytes of id, 3 status bytes and 3 ushorts, so one mission is 13 bytes.
		result.MissionStatus = br.ReadBytes(3);
		result.Value = new ushort[3];
		// Exactly three values are always read, 6 bytes, whatever the status bytes hold.
		for(int i=0,n=result.Value.Length;i<n;++i){
			result.Value[i] = br.ReadUInt16();
		}
		return result;
	}
}

/// <summary> 매치 정보</summary>
[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Ansi)]
public class BasicMatch {
	/// <summary>매치번호 C.stage.idx</summary>
	public int MatchId;
	/// <summary>0(잠금) 1(해제) 2(클리어) 3(SSS+5*)</summary>
	public byte MatchStatus;
	/// <summary>매치정보</summary>
	public BasicMission sMission;
	/// <summary>경험치 2배 획득 이벤트 오픈 여부</summary>
	[MarshalAs(UnmanagedType.I1)]public Boolean isExpDoubleEvent;
	/// <summary>골드 2배 획득 이벤트 오픈 여부</summary>
	[MarshalAs(UnmanagedType.I1)]public Boolean isGoldDoubleEvent;

	public static object Parse(BinaryReader br)
	{
		BasicMatch result = new BasicMatch();
		result.MatchId = br.ReadInt32();
		result.MatchStatus = br.ReadByte();
		// The mission is inline, so a match is 4 + 1 + 13 + 1 + 1 = 20 bytes.
		result.sMission = (BasicMission)BasicMission.Parse(br);
		result.isExpDoubleEvent = br.ReadByte() != 0;
		result.isGoldDoubleEvent = br.ReadByte() != 0;
		return result;
	}
}

/// <summary> 특별 매치 정보 </summary>
[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Ansi)]
public class BasicSpecialMatch {
	/// <summary>이벤트 매치 정보</summary>
	public BasicMatch match;
	/// <summary>이벤트 매치 시작까지 남은 시간(초)</summary>
	public uint remain_time;
	/// <summary>오픈 여부</summary>
	[MarshalAs(UnmanagedType.I1)]public Boolean isOpen;
	/// <summary>0=무료이벤트, 트된경우=1</summary>
	[MarshalAs(UnmanagedType.I1)]public Boolean isDoubleEvent;

	public static object Parse(BinaryReader br)
	{
		BasicSpecialMatch result = new BasicSpecialMatch();
		// The embedded match comes first, so a special match is 20 + 4 + 1 + 1 = 26 bytes.
		result.match = (BasicMatch)BasicMatch.Parse(br);
		result.remain_time = br.ReadUInt32();
		result.isOpen = br.ReadByte() != 0;
		result.isDoubleEvent = br.ReadByte() != 0;
		return result;
	}
}

[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Ansi)]
public struct BasicLeague {
	public int test;

	public static object Parse(BinaryReader br)
	{
		BasicLeague result = new BasicLeague();
		result.test = br.ReadInt32();
		return result;
	}
}

/// <summary>
/// 히스토리
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Ansi)]
public struct BasicHistory {
	/// <summary>
	/// 히스토리
	/// </summary>
	public ushort type;
	/// <summary>
	/// 값 
	/// </summary>
	public long value;
	/// <summary>
	/// timestamp, UTC로 만들어진 시간을 1970.01.01을 원점으로하는 초단위 변환값
	/// </summary>
	public int date;

	public static object Parse(BinaryReader br)
	{
		BasicHistory result = new BasicHistory();
		// Each history entry is 2 + 8 + 4 = 14 bytes.
		result.type = br.ReadUInt16();
		result.value = br.ReadInt64();
		// The date is a signed 32-bit count of seconds.
		result.date = br.ReadInt32();
		return result;
	}
}

/// <summary>
/// 프로필을 표현하기 위한 구조체
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Ansi)]
public class BasicProfile {
	/// <summary>
	/// 가장 중요한 정보들
	/// </summary>
	public BasicProfileAccount accountinfo;
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=50)]public BasicHistory[] history;
	public BasicLeague league;
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=16)]public ulong[] value;
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=100)]public byte[] memo;

	public static object Parse(BinaryReader br)
	{
		BasicProfile result = new BasicProfile();
		// A whole profile is 83 + 700 + 4 + 128 + 100 = 1015 bytes.
		result.accountinfo = (BasicProfileAccount)BasicProfileAccount.Parse(br);
		result.history = new BasicHistory[50];
		// All 50 slots are always read (50 × 14 = 700 bytes), whether or not they hold anything.
		for(int i=0,n=result.history.Length;i<n;++i){
			result.history[i] = (BasicHistory)BasicHistory.Parse(br);
		}
		// The league entry is a single 4-byte int.
		result.league = (BasicLeague)BasicLeague.Parse(br);
		result.value = new ulong[16];
		for(int i=0,n=result.value.Length;i<n;++i){
			result.value[i] = br.ReadUInt64();
		}
		result.memo = br.ReadBytes(100);
		return result;
	}
}

/// <summary>
/// 프로필을 표현하기 위한 구조체
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Ansi)]
public struct BasicProfileAccount {
	public long sid;
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=40)]public byte[] nickname;
	public int card_id;
	public int card_lv;
	public int rank;
	public int plus_pow;
	public int plus_tec;
	public int plus_phy;
	public int plus_spd;
	public int collection;
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=3)]public byte[] country;

	public static object Parse(BinaryReader br)
	{
		BasicProfileAccount result = new BasicProfileAccount();
		// The account part is 8 + 40 + 8×4 + 3 = 83 bytes.
		result.sid = br.ReadInt64();
		result.nickname = br.ReadBytes(40);
		result.card_id = br.ReadInt32();
		result.card_lv = br.ReadInt32();
		result.rank = br.ReadInt32();
		result.plus_pow = br.ReadInt32();
		result.plus_tec = br.ReadInt32();
		result.plus_phy = br.ReadInt32();
		result.plus_spd = br.ReadInt32();
		result.collection = br.ReadInt32();
		result.country = br.ReadBytes(3);
		return result;
	}
}

/// <summary>게임실행 후 최초 전체 정보 패킷</summary>
[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Ansi)]
public class SC_AllBasicData {
	public MsgBase msgBase;
	/// <summary>계정 데이터</summary>
	public Account accountInfo;
	/// <summary>카드 정보 배열 크기</summary>
	public int card_count;

	public static object Parse(BinaryReader br)
	{
		SC_AllBasicData result = new SC_AllBasicData();
		result.msgBase = (MsgBase)MsgBase.Parse(br);
		result.accountInfo = (Account)Account.Parse(br);
		// Only the count is read here. The card records come after it in the stream; see
		// HasAttachedInfo.
		result.card_count = br.ReadInt32();
		return result;
	}
}

/// <summary>
/// 카드
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Ansi)]
public struct BasicCard {
	/// <summary>
	/// 고유 핸들 정보
	/// </summary>
	public long iHandle;
	/// <summary>
	/// 카드 ID정보
	/// </summary>
	public int iId;
	/// <summary>
	/// 카드 Lv정보
	/// </summary>
	public ushort iLv;
	/// <summary>
	/// 카드 경험치
	/// </summary>
	public int iExp;
	/// <summary>
	/// 최대 경험치
	/// </summary>
	public int iMaxExp;
	/// <summary>
	/// 스킬 Lv정보
	/// </summary>
	public ushort iSkillLv;
	/// <summary>
	/// 현재 강화 POW
	/// </summary>
	public ushort iPOWplusCnt;
	/// <summary>
	/// 현재 강화 TEC
	/// </summary>
	public ushort iTECplusCnt;
	/// <summary>
	/// 현재 강화 PHY
	/// </summary>
	public ushort iPHYplusCnt;
	/// <summary>
	/// 현재 강화 SPD
	/// </summary>
	public ushort iSPDplusCnt;
	/// <summary>
	/// 즐겨찾기 정보 1 or 2
	/// </summary>
	public byte iFavorite;
	/// <summary>
	/// [0]날씨패시브번호 [1]경기장패시브번호 [2]상대방패시브번호 [3]침투력 보너스
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=4)]public byte[] iPassiveLv;
	/// <summary>
	/// 강화에 사용된 재료카드 ID
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=4)]public int[] iItemID;
	/// <summary>
	/// 강화 재료로 사용된 카드에 의해 제공된 경험치
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=4)]public int[] iItemExp;

	public override string ToString()
	{
		return string.Format("[BasicCard : Hanlde={0}, ID={1}, Lv={2}]", iHandle, iId, iLv);
	}

	public static object Parse(BinaryReader br)
	{
		BasicCard result;
		result = new BasicCard();
		// One card is 69 bytes: 8 for the handle, 4 for the id, then levels, exp and the four plus
		// counts, 1 favorite byte, 4 passive bytes, and 16 + 16 bytes for the two int arrays.
		result.iHandle = br.ReadInt64();
		result.iId = br.ReadInt32();
		result.iLv = br.ReadUInt16();
		result.iExp = br.ReadInt32();
		result.iMaxExp = br.ReadInt32();
		result.iSkillLv = br.ReadUInt16();
		result.iPOWplusCnt = br.ReadUInt16();
		result.iTECplusCnt = br.ReadUInt16();
		result.iPHYplusCnt = br.ReadUInt16();
		result.iSPDplusCnt = br.ReadUInt16();
		result.iFavorite = br.ReadByte();
		result.iPassiveLv = br.ReadBytes(4);
		// Both arrays always hold exactly 4 entries. The ids are read in full before any exp
		// value, not as interleaved pairs.
		result.iItemID = new int[4];
		for(int i=0,n=result.iItemID.Length;i<n;++i){
			result.iItemID[i] = br.ReadInt32();
		}
		result.iItemExp = new int[4];
		for(int i=0,n=result.iItemExp.Length;i<n;++i){
			result.iItemExp[i] = br.ReadInt32();
		}
		return result;
	}
}

/// <summary>유저 덱 정보</summary>
[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Ansi)]
public class SC_AllTeamData {
	public MsgBase msgBase;
	public long support_card_sid;
	/// <summary>장착된 팀 인덱스 정보</summary>
	public int main_team_index;
	/// <summary>팀 수</summary>
	public int TeamCount;

	public static object Parse(BinaryReader br)
	{
		SC_AllTeamData result = new SC_AllTeamData();
		result.msgBase = (MsgBase)MsgBase.Parse(br);
		result.support_card_sid = br.ReadInt64();
		result.main_team_index = br.ReadInt32();
		// The team records that follow are not read here, only their count.
		result.TeamCount = br.ReadInt32();
		return result;
	}
}

[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Ansi)]
public struct Team {
	public sbyte iTeamId;
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=10)]public long[] iCardHandle;
	public sbyte iAceIndex;

	public static object Parse(BinaryReader br)
	{
		Team result;
		result = new Team();
		result.iTeamId = br.ReadSByte();
		// A team always carries 10 handle slots (80 bytes) between its id byte and its ace byte,
		// 82 bytes in all. The id and ace are signed bytes, so they can be negative.
		result.iCardHandle = new long[10];
		for(int i=0,n=result.iCardHandle.Length;i<n;++i){
			result.iCardHandle[i] = br.ReadInt64();
		}
		result.iAceIndex = br.ReadSByte();
		return result;
	}

	public void WriteArray(BinaryWriter bw) {
		// The write order matches Parse exactly, so a team written here reads back unchanged.
		CNetConverter.WriteFields(bw, iTeamId, iCardHandle, iAceIndex);	
	}
}

/// <summary>유저 기본정보(Flag에 따라 1회성 발생하는 데이터)</summary>
[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Ansi)]
public class SC_Flag {
	public MsgBase msgBase;
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=20)]public byte[] szFlagId;
	[MarshalAs(UnmanagedType.I1)]public Boolean isRemove;
	/// <summary>가변 플래그 값의 배열 크기</summary>
	public int ValueSize;

	public static object Parse(BinaryReader br)
	{
		SC_Flag result = new SC_Flag();
		result.msgBase = (MsgBase)MsgBase.Parse(br);
		result.szFlagId = br.ReadBytes(20);
		result.isRemove = br.ReadByte() != 0;
		// The value array of this length follows and is not read here.
		result.ValueSize = br.ReadInt32();
		return result;
	}
}

/// <summary>가챠 요청</summary>
[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Ansi)]
public class CS_Box
{
	public MsgBase msgBase;
	/// <summary> 요청하는 Box_ID </summary>
	public int box_id;
	public CS_Box()
	{
		msgBase.msg = MSG_COMMAND.CS_BOX;
		// The size is the marshalled size of the header plus box_id, with Pack=1.
		msgBase.size = Marshal.SizeOf(typeof(CS_Box));
	}

	public void WriteArray(BinaryWriter bw) {
		CNetConverter.WriteFields(bw, msgBase, box_id);	
	}
}

/// <summary>가챠 응답</summary>
[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Ansi)]
public class SC_Box
{
	public MsgBase msgBase;
	/// <summary>요청한 Box_ID</summary>
	public int box_id;
	/// <summary>생성된 카드의 ID</summary>
	public int created_card_id;
	/// <summary>모집 결과(0:보존됐고 새로만든 카드 1:보존됐는데 이미 만들어진 카드 2: 보존 안됐고 이미 만들어진 카드 3: 보존 안됐는데 새로 만들어진 카드 -1:에러)</summary>
	public byte gacha_type;
	/// <summary>신카드 여부</summary>
	public byte isnewcard;
	/// <summary>최초 획득 보너스 POW</summary>
	public ushort iPOWplusCnt;
	/// <summary>최초 획득 보너스 TEC</summary>
	public ushort iTECplusCnt;
	/// <summary>최초 획득 보너스 PHY</summary>
	public ushort iPHYplusCnt;
	/// <summary>최초 획득 보너스 SPD</summary>
	public ushort iSPDplusCnt;

	public static object Parse(BinaryReader br)
	{
		SC_Box result = new SC_Box();
		result.msgBase = (MsgBase)MsgBase.Parse(br);
		result.box_id = br.ReadInt32();
		result.created_card_id = br.ReadInt32();
		// The result type is an unsigned byte, so values are read in the range 0 to 255.
		result.gacha_type = br.ReadByte();
		result.isnewcard = br.ReadByte();
		result.iPOWplusCnt = br.ReadUInt16();
		result.iTECplusCnt = br.ReadUInt16();
		result.iPHYplusCnt = br.ReadUInt16();
		result.iSPDplusCnt = br.ReadUInt16();
		return result;
	}
}

/// <summary>카드정보 갱신 (카드 생성/강화)</summary>
[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Ansi)]
public class SC_Card {
	public MsgBase msgBase;
	/// <summary>0= INSERT_OK, 1= UPDATE_OK</summary>
	public int type;
	public BasicCard card;

	public static object Parse(BinaryReader br)
	{
		SC_Card result = new SC_Card();
		result.msgBase = (MsgBase)MsgBase.Parse(br);
		result.type = br.ReadInt32();
		result.card = (BasicCard)BasicCard.Parse(br);
		return result;
	}
}

/// <summary>덱 변경 요청</summary>
[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Ansi)]
public class CS_UpdateTeam
{
	public MsgBase msgBase;
	/// <summary> 변경된 팀의 내용 </summary>
	public Team updated_team;
	/// <summary> 대표 덱 변경 여부</summary>
	public byte isMainTeam;
	public CS_UpdateTeam()
	{
		msgBase.msg = MSG_COMMAND.CS_UPDATE_TEAM;
		msgBase.size = Marshal.SizeOf(typeof(CS_UpdateTeam));
	}

	public void WriteArray(BinaryWriter bw) {
		// Here isMainTeam is written after the team. In SC_UpdateTeam the server sends it before
		// the team, so the two directions use different orders.
		CNetConverter.WriteFields(bw, msgBase, updated_team, isMainTeam);	
	}
}

/// <summary>매치 정보</summary>
[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Ansi)]
public class SC_AllNormalMatch {
	public MsgBase msgBase;
	/// <summary>매치 정보 배열 크기</summary>
	public int match_count;

	public static object Parse(BinaryReader br)
	{
		SC_AllNormalMatch result = new SC_AllNormalMatch();
		result.msgBase = (MsgBase)MsgBase.Parse(br);
		result.match_count = br.ReadInt32();
		return result;
	}
}

/// <summary>스테이지 클리어 정보 업데이트</summary>
[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Ansi)]
public class SC_UpdateMatch {
	public MsgBase msgBase;
	public BasicMatch updateMatch;

	public static object Parse(BinaryReader br)
	{
		SC_UpdateMatch result = new SC_UpdateMatch();
		result.msgBase = (MsgBase)MsgBase.Parse(br);
		result.updateMatch = (BasicMatch)BasicMatch.Parse(br);
		return result;
	}
}

/// <summary>덱 정보 응답</summary>
[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Ansi)]
public class SC_UpdateTeam {
	public MsgBase msgBase;
	/// <summary>대표덱 변경 여부</summary>
	public byte isMainTeam;
	/// <summary>변경된 팀의 내용</summary>
	public Team updated_team;

	public static object Parse(BinaryReader br)
	{
		SC_UpdateTeam result = new SC_UpdateTeam();
		result.msgBase = (MsgBase)MsgBase.Parse(br);
		// This byte precedes the team on this message, unlike the request.
		result.isMainTeam = br.ReadByte();
		result.updated_team = (Team)Team.Parse(br);
		return result;
	}
}

/// <summary>매치 완료 요청</summary>
[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Ansi)]
public class CS_MatchComplete
{
	public MsgBase msgBase;
	/// <summary> MatchId</summary>
	public int match_id;
	/// <summary> 3*3 오링노우 점수</summary>
	public byte point;
	/// <summary> 던우 점수</summary>
	public byte lose_point;
	/// <summary> 맥스점수</summary>
	public uint score;
	/// <summary> 첫 플레이 실제 점수</summary>
	public uint first_score;
	/// <summary> 사용한 덱 index</summary>
	public byte team_id;
	/// <summary> MVP여부</summary>
	public byte ismvp;
	/// <summary> 레타결승 쓰리가드 등의 성공 여부</summary>
	public byte isletha_finish;
	/// <summary> 스피드 플레이</summary>
	public byte isspeedgame;
	public CS_MatchComplete()
	{
		msgBase.msg = MSG_COMMAND.CS_MATCH_COMPLETE;
		msgBase.size = Marshal.SizeOf(typeof(CS_MatchComplete));
	}

	public void WriteArray(BinaryWriter bw) {
		// This write order must stay identical to the Parse below, which reads the same message
		// back field by field.
		CNetConverter.WriteFields(bw, msgBase, match_id, point, lose_point, score, first_score, team_id, ismvp, isletha_finish, isspeedgame);	
	}

	public static object Parse(BinaryReader br)
	{
		CS_MatchComplete result = new CS_MatchComplete();
		result.msgBase = (MsgBase)MsgBase.Parse(br);
		result.match_id = br.ReadInt32();
		result.point = br.ReadByte();
		result.lose_point = br.ReadByte();
		result.score = br.ReadUInt32();
		result.first_score = br.ReadUInt32();
		result.team_id = br.ReadByte();
		result.ismvp = br.ReadByte();
		result.isletha_finish = br.ReadByte();
		result.isspeedgame = br.ReadByte();
		return result;
	}
}

/// <summary>매치 완료 응답</summary>
[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Ansi)]
public class SC_MatchComplete {
	public MsgBase msgBase;
	/// <summary>match_id</summary>
	public int match_id;
	/// <summary>3*3 오링노우 점수</summary>
	public byte point;
	/// <summary>던우 점수</summary>
	public byte lose_point;
	/// <summary>맥스점수</summary>
	public uint score;
	/// <summary>획득한 EXPER</summary>
	public ushort get_exp;
	/// <summary>획득한 GOLD</summary>
	public ushort get_gold;
	/// <summary>획득한 NP</summary>
	public int get_cash;
	/// <summary>0=icash, 1=gold, 2=exp 3=newcard 4=nocard</summary>
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=5)]public byte[] reward_type;
	/// <summary>획득한 카드 아이디</summary>
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=5)]public int[] get_card_id;
	/// <summary>획득한 카드 레벨</summary>
	public int get_card_lv;
	/// <summary>획득한 카드가 신카드인지</summary>
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=5)]public byte[] isnewcard;
	/// <summary>카드 사용</summary>
	public int league_result_my;
	/// <summary>타팀1</summary>
	public int league_result_t1;
	/// <summary>타팀2</summary>
	public int league_result_t2;
	/// <summary>타팀3</summary>
	public int league_result_t3;
	/// <summary>강화에 사용된 경험치</summary>
	public int card_exp;
	/// <summary>Account에서 가져온 최대점수값</summary>
	public uint maxscore;

	public static object Parse(BinaryReader br)
	{
		SC_MatchComplete result = new SC_MatchComplete();
		result.msgBase = (MsgBase)MsgBase.Parse(br);
		result.match_id = br.ReadInt32();
		result.point = br.ReadByte();
		result.lose_point = br.ReadByte();
		result.score = br.ReadUInt32();
		result.get_exp = br.ReadUInt16();
		result.get_gold = br.ReadUInt16();
		result.get_cash = br.ReadInt32();
		// The reward data is interleaved: 5 type bytes, then 5 card ids, then a single level, then
		// 5 new-card flags. The 5-entry arrays line up by index.
		result.reward_type = br.ReadBytes(5);
		result.get_card_id = new int[5];
		for(int i=0,n=result.get_card_id.Length;i<n;++i){
			result.get_card_id[i] = br.ReadInt32();
		}
		// Only one level is sent for all five card slots.
		result.get_card_lv = br.ReadInt32();
		result.isnewcard = br.ReadBytes(5);
		result.league_result_my = br.ReadInt32();
		result.league_result_t1 = br.ReadInt32();
		result.league_result_t2 = br.ReadInt32();
		result.league_result_t3 = br.ReadInt32();
		result.card_exp = br.ReadInt32();
		// The total after the header is 4 + 1 + 1 + 4 + 2 + 2 + 4 + 5 + 20 + 4 + 5 + 16 + 4 + 4 =
		// 76 bytes.
		result.maxscore = br.ReadUInt32();
		return result;
	}
}

/// <summary>유저 경험치 업데이트</summary>
[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Ansi)]
public class SC_UpdateUserExp {
	public MsgBase msgBase;
	/// <summary>획득한 경험치</summary>
	public int earned_exp;
	/// <summary>현재 보유 경험치</summary>
	public int current_exp;
	/// <summary>현재 레벨의 최대 경험치(레벨업 스팟)</summary>
	public int max_exp;
	/// <summary>현재 레벨</summary>
	public int current_level;

	public static object Parse(BinaryReader br)
	{
		SC_UpdateUserExp result = new SC_UpdateUserExp();
		result.msgBase = (MsgBase)MsgBase.Parse(br);
		result.earned_exp = br.ReadInt32();
		result.current_exp = br.ReadInt32();
		result.max_exp = br.ReadInt32();
		result.current_level = br.ReadInt32();
		return result;
	}
}

/// <summary>유저 레벨업 정보</summary>
[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Ansi)]
public class SC_UserLevelUp {
	public MsgBase msgBase;
	/// <summary>이전 레벨</summary>
	public int prev_level;
	/// <summary>새로운 레벨</summary>
	public int new_level;

	public static object Parse(BinaryReader br)
	{
		SC_UserLevelUp result = new SC_UserLevelUp();
		result.msgBase = (MsgBase)MsgBase.Parse(br);
		result.prev_level = br.ReadInt32();
		result.new_level = br.ReadInt32();
		return result;
	}
}

/// <summary> 매치 플레이 시작 알림</summary>
[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Ansi)]
public class CS_MatchStart
{
	public MsgBase msgBase;
	/// <summary>플레이하는 Stage의 ID</summary>
	public int match_id;
	/// <summary>지원용 카드를 보유한 유저정보</summary>
	public int friend_sid;
	public CS_MatchStart()
	{
		msgBase.msg = MSG_COMMAND.CS_MATCH_START;
		msgBase.size = Marshal.SizeOf(typeof(CS_MatchStart));
	}

	public void WriteArray(BinaryWriter bw) {
		// The sid is sent as a 4-byte int here.
		CNetConverter.WriteFields(bw, msgBase, match_id, friend_sid);	
	}
}
#endregion
