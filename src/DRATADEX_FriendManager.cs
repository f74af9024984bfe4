/*
 * Defines fixed-layout network messages and the records nested in them, covering chain-mission
 * rewards, friend lists and requests, passive levels, all-star rooms and matches, and a flag
 * message. Each CS_ class is built by the caller: its constructor sets msgBase to a MSG_COMMAND
 * value and to the packed size from Marshal.SizeOf, the caller fills the remaining fields, and
 * WriteArray passes every field to CNetConverter.WriteFields in declaration order. Each SC_ class
 * and Basic* record is read by a static Parse that reads its fields from a BinaryReader in
 * declaration order. Messages read MsgBase first, and nested records are read by their own Parse.
 * Because each Parse reads exactly its own fields, one reader can pass through nested calls, but a
 * field read out of order shifts every value after it.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

/// <summary>
/// Pack = 1 removes padding, so Marshal.SizeOf on these classes is the plain sum of their field
/// sizes, including MsgBase and every fixed-length array.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_AddChainMission
{
	public MsgBase msgBase;
	public BasicChainMission added_mission;
		
	/// <summary>
	/// Object initializer members are assigned in the order written, so MsgBase is read from the
	/// stream before the nested mission record. The result is returned as object and callers cast
	/// it.
	/// </summary>
	public static object Parse(BinaryReader br)
	{
    	return new SC_AddChainMission()
    		{ msgBase = (MsgBase)MsgBase.Parse(br), 
				added_mission = (BasicChainMission)BasicChainMission.Parse(br), 
    		};
	}
};


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_ClearChainMission
{
	public MsgBase msgBase;
	public BasicChainMission cleared_mission;
		
	public static object Parse(BinaryReader br)
	{
    	// Same wire shape as SC_AddChainMission: the header followed by one BasicChainMission
    	// record.
    	return new SC_ClearChainMission()
    		{ msgBase = (MsgBase)MsgBase.Parse(br), 
				cleared_mission = (BasicChainMission)BasicChainMission.Parse(br), 
    		};
	}
};


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_ChainMissionReward
{
	public MsgBase msgBase;
	public int chain_mission_id;
		
	/// <summary>
	/// Sets the header before any other field is filled. The size is the packed size of the whole
	/// class, which is MsgBase plus 4 bytes for chain_mission_id.
	/// </summary>
	public CS_ChainMissionReward()
	{
		msgBase.msg = MSG_COMMAND.CS_CHAIN_MISSION_REWARD;
		msgBase.size = Marshal.SizeOf( typeof( CS_ChainMissionReward ) );
	}
    /// <summary>
    /// Fields go to WriteFields in their declared order, which is the layout msgBase.size was
    /// computed from. A new field must be added both to the class body and to this list.
    /// </summary>
    public void WriteArray(BinaryWriter bw)
    {	CNetConverter.WriteFields(bw, 
			msgBase, chain_mission_id
			 );
    }
};


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_ChainMissionReward
{
	public MsgBase msgBase;
	public int chain_mission_id;
	public byte reward_type;
	public int reward_value;
		
	/// <summary>
	/// Reads 9 bytes after MsgBase: a 4-byte id, a 1-byte reward type, then a 4-byte value.
	/// BinaryReader reads the integers little-endian.
	/// </summary>
	public static object Parse(BinaryReader br)
	{
    	return new SC_ChainMissionReward()
    		{ msgBase = (MsgBase)MsgBase.Parse(br), 
				chain_mission_id = br.ReadInt32(), 
				reward_type = br.ReadByte(), 
				reward_value = br.ReadInt32(), 
    		};
	}
};


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_ChainMissionRewardFail
{
	public MsgBase msgBase;
	public int chain_mission_id;
	public byte error_code;
		
	/// <summary>
	/// Reads 5 bytes after the header, a 4-byte mission id and one error byte. The error value is
	/// not interpreted here.
	/// </summary>
	public static object Parse(BinaryReader br)
	{
    	return new SC_ChainMissionRewardFail()
    		{ msgBase = (MsgBase)MsgBase.Parse(br), 
				chain_mission_id = br.ReadInt32(), 
				error_code = br.ReadByte(), 
    		};
	}
};


/// friendandrecommend {{{
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_FriendAndRecommend
{
	public MsgBase msgBase;

	/// <summary>
	/// Header-only request, so msgBase.size is just the packed size of MsgBase.
	/// </summary>
	public CS_FriendAndRecommend()
	{
		msgBase.msg = MSG_COMMAND.CS_FRIEND_AND_RECOMMEND;
		msgBase.size = Marshal.SizeOf(typeof(CS_FriendAndRecommend));
	}
    public void WriteArray(BinaryWriter bw)
    {	CNetConverter.WriteFields(bw, 
			msgBase
			 );
    }
};


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_FriendAndRecommend
{
	public MsgBase msgBase;
	public int count;
    /// <summary>
    /// Only the count is read. Any bytes that follow stay in the reader for the caller to consume.
    /// </summary>
    public static object Parse(BinaryReader br)
    {
    	return new SC_FriendAndRecommend()
    		{ msgBase = (MsgBase)MsgBase.Parse(br), 
				count = br.ReadInt32(), 
    		};
	}
};
// friendandrecommend }}}


// friend {{{
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Friend
{
	public MsgBase msgBase;

	public CS_Friend()
	{
		msgBase.msg = MSG_COMMAND.CS_FRIEND;
		msgBase.size = Marshal.SizeOf(typeof(CS_Friend));
	}
    public void WriteArray(BinaryWriter bw)
    {	CNetConverter.WriteFields(bw, 
			msgBase
			 );
    }
};


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Friend
{
	public MsgBase msgBase;
	public int my_friend_count;
    /// <summary>
    /// As with SC_FriendAndRecommend, Parse stops after the 4-byte count.
    /// </summary>
    public static object Parse(BinaryReader br)
    {
    	return new SC_Friend()
    		{ msgBase = (MsgBase)MsgBase.Parse(br), 
				my_friend_count = br.ReadInt32(), 
    		};
	}
};
// friend }}}
				 

// friend_request {{{
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_FriendRequest
{
	public MsgBase msgBase;
	/// <summary>
	/// This account id is a 4-byte int, while card_sid and room_sid elsewhere in the file are
	/// 8-byte longs, so these types cannot be swapped without changing the wire layout.
	/// </summary>
	public int target_account_sid;

	public CS_FriendRequest()
	{
		msgBase.msg = MSG_COMMAND.CS_FRIEND_REQUEST;
		msgBase.size = Marshal.SizeOf(typeof(CS_FriendRequest));
	}
    public void WriteArray(BinaryWriter bw)
    {	CNetConverter.WriteFields(bw, 
			msgBase, target_account_sid
			 );
    }
};


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_FriendRequest
{
	public MsgBase msgBase;
	public byte result;
    /// <summary>
    /// result is one raw byte and its values are not checked here.
    /// </summary>
    public static object Parse(BinaryReader br)
    {
    	return new SC_FriendRequest()
    		{ msgBase = (MsgBase)MsgBase.Parse(br), 
				result = br.ReadByte(), 
    		};
	}
};
// friend_request }}}
				 

// friend_request_response {{{
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_FriendResponse
{
	public MsgBase msgBase;
	public int target_account_sid;
	/// <summary>
	/// One byte sent after the 4-byte target id, giving a packed size of MsgBase + 5.
	/// </summary>
	public byte agree_ck;

	public CS_FriendResponse()
	{
		msgBase.msg = MSG_COMMAND.CS_FRIEND_RESPONSE;
		msgBase.size = Marshal.SizeOf(typeof(CS_FriendResponse));
	}
    public void WriteArray(BinaryWriter bw)
    {	CNetConverter.WriteFields(bw, 
			msgBase, target_account_sid, agree_ck
			 );
    }
};


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_FriendResponse
{
	public MsgBase msgBase;
	public byte result;
    public static object Parse(BinaryReader br)
    {
    	return new SC_FriendResponse()
    		{ msgBase = (MsgBase)MsgBase.Parse(br), 
				result = br.ReadByte(), 
    		};
	}
};
// friend_request_response }}}


// basic_recommend_friend_info {{{
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class BasicRecommendFriendInfo		
{
	/// <summary>
	/// Fixed 40-byte nickname kept as raw bytes with no text decoding. BinaryReader.ReadBytes
	/// returns a shorter array if the stream ends early instead of throwing.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=40)]
	public byte[] friend_nickname;
	public UInt16 friend_lv;
	public int friend_sid;
	public int card_id;
	public UInt16 card_lv;
	public UInt16 iPOWplusCnt;
	public UInt16 iTECplusCnt;
	public UInt16 iPHYplusCnt;
	public UInt16 iSPDplusCnt;
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=4)]
	public byte[] iPassiveLv;
	public UInt16 skill_lv;
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=3)]
	public byte[] country;
		
	/// <summary>
	/// Reads 69 bytes and no header: 40 nickname, 2 level, 4 sid, 4 card id, 2 card level, 4×2 stat
	/// counts, 4 passive levels, 2 skill level and 3 country bytes. Having no header lets it be
	/// embedded, as in BasicFriendInfo.
	/// </summary>
	public static object Parse(BinaryReader br)
	{
    	return new BasicRecommendFriendInfo()
    		{ friend_nickname = br.ReadBytes(40), 
				friend_lv = br.ReadUInt16(), 
				friend_sid = br.ReadInt32(), 
				card_id = br.ReadInt32(), 
				card_lv = br.ReadUInt16(), 
				iPOWplusCnt = br.ReadUInt16(), 
				iTECplusCnt = br.ReadUInt16(), 
				iPHYplusCnt = br.ReadUInt16(), 
				iSPDplusCnt = br.ReadUInt16(), 
				iPassiveLv = br.ReadBytes(4), 
				skill_lv = br.ReadUInt16(), 
				country = br.ReadBytes(3), 
    		};
	}
};
// basic_recommend_friend_info }}}


// basic_friend_info {{{
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class BasicFriendInfo		
{
	public BasicRecommendFriendInfo friend_info;
	public byte agree_ck;
	public UInt32 last_play_time;
	public byte friend_type;
		
	/// <summary>
	/// Reads the 69-byte record first, then 6 more bytes (1 agree byte, a 4-byte unsigned time
	/// value and 1 type byte), for 75 bytes per entry.
	/// </summary>
	public static object Parse(BinaryReader br)
	{
    	return new BasicFriendInfo()
    		{ friend_info = (BasicRecommendFriendInfo)BasicRecommendFriendInfo.Parse(br), 
				agree_ck = br.ReadByte(), 
				last_play_time = br.ReadUInt32(), 
				friend_type = br.ReadByte(), 
    		};
	}
};
// basic_friend_info }}}


// friend_delete {{{
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_FriendDelete
{
	public MsgBase msgBase;
	public int delete_friend_sid;

	public CS_FriendDelete()
	{
		msgBase.msg = MSG_COMMAND.CS_FRIEND_DELETE;
		msgBase.size = Marshal.SizeOf(typeof(CS_FriendDelete));
	}
    public void WriteArray(BinaryWriter bw)
    {	CNetConverter.WriteFields(bw, 
			msgBase, delete_friend_sid
			 );
    }
};


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_FriendDelete
{
	public MsgBase msgBase;
	public byte result;
    public static object Parse(BinaryReader br)
    {
    	return new SC_FriendDelete()
    		{ msgBase = (MsgBase)MsgBase.Parse(br), 
				result = br.ReadByte(), 
    		};
	}
};
// friend_delete }}}


//update_passive {{{
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_UpdatePassive
{
	public MsgBase msgBase;
	public int type;
	/// <summary>
	/// card_sid is 8 bytes, so the packed size is MsgBase + 4 + 8 + 4, which is MsgBase + 16.
	/// </summary>
	public long card_sid;
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=4)]
	public byte[] passive_lv;

	public CS_UpdatePassive()
	{
		msgBase.msg = MSG_COMMAND.CS_UPDATE_PASSIVE;
		msgBase.size = Marshal.SizeOf(typeof(CS_UpdatePassive));
		// Allocated at its SizeConst of 4 so WriteArray gets a non-null array. Callers should fill
		// it in place, because msgBase.size already counts exactly four bytes for it.
		passive_lv = new byte[4];
	}
    public void WriteArray(BinaryWriter bw)
    {	CNetConverter.WriteFields(bw, 
			msgBase, type, card_sid, passive_lv
			 );
    }
};


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_UpdatePassive
{
	public MsgBase msgBase;
	public byte error_code;
    public static object Parse(BinaryReader br)
    {
    	return new SC_UpdatePassive()
    		{ msgBase = (MsgBase)MsgBase.Parse(br), 
				error_code = br.ReadByte(), 
    		};
	}
};
// update_passive }}}


// all_star_create {{{
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_AllStarCreate
{
	public MsgBase msgBase;
	public long using_card;
	public byte join_pos;

	/// <summary>
	/// join_pos follows the 8-byte using_card as a single byte, so the packed size is MsgBase + 9.
	/// </summary>
	public CS_AllStarCreate()
	{
		msgBase.msg = MSG_COMMAND.CS_ALLSTAR_CREATE;
		msgBase.size = Marshal.SizeOf(typeof(CS_AllStarCreate));
	}
    public void WriteArray(BinaryWriter bw)
    {	CNetConverter.WriteFields(bw, 
			msgBase, using_card, join_pos
			 );
    }
};


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class BasicAllStarRoomInfo		
{
	public long room_sid;
	public int join_count;
	public int match_id;
	public byte room_status;
	public UInt32 expire_remain_time;
	public int my_card_id;
	public byte my_join_status;
		
	/// <summary>
	/// Reads 26 bytes: 8 room sid, 4 join count, 4 match id, 1 status, 4 remaining time, 4 card id
	/// and 1 join status. SC_AllStarCreate reads it right after its header.
	/// </summary>
	public static object Parse(BinaryReader br)
	{
    	return new BasicAllStarRoomInfo()
    		{ room_sid = br.ReadInt64(), 
				join_count = br.ReadInt32(), 
				match_id = br.ReadInt32(), 
				room_status = br.ReadByte(), 
				expire_remain_time = br.ReadUInt32(), 
				my_card_id = br.ReadInt32(), 
				my_join_status = br.ReadByte(), 
    		};
	}
};


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_AllStarCreate
{
	public MsgBase msgBase;
	public BasicAllStarRoomInfo my_room_info;
    public static object Parse(BinaryReader br)
    {
    	return new SC_AllStarCreate()
    		{ msgBase = (MsgBase)MsgBase.Parse(br), 
				my_room_info = (BasicAllStarRoomInfo)BasicAllStarRoomInfo.Parse(br), 
    		};
	}
};
// all_star_create }}}


// all_star_list {{{
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_AllStarList
{
	public MsgBase msgBase;

	public CS_AllStarList()
	{
		msgBase.msg = MSG_COMMAND.CS_ALLSTAR_LIST;
		msgBase.size = Marshal.SizeOf(typeof(CS_AllStarList));
	}
    public void WriteArray(BinaryWriter bw)
    {	CNetConverter.WriteFields(bw, 
			msgBase
			 );
    }
};


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_AllStarList
{
	public MsgBase msgBase;
	public int count;
    public static object Parse(BinaryReader br)
    {
    	return new SC_AllStarList()
    		{ msgBase = (MsgBase)MsgBase.Parse(br), 
				count = br.ReadInt32(), 
    		};
	}
};
// all_star_list }}}


// my_all_star {{{
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_MyAllStar
{
	public MsgBase msgBase;

	public CS_MyAllStar()
	{
		msgBase.msg = MSG_COMMAND.CS_MY_ALLSTAR;
		msgBase.size = Marshal.SizeOf(typeof(CS_MyAllStar));
	}
    public void WriteArray(BinaryWriter bw)
    {	CNetConverter.WriteFields(bw, 
			msgBase
			 );
    }
};


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_MyAllStar
{
	public MsgBase msgBase;
	public long room_sid;
	public int total_other_room_cnt;
	public byte my_room_join_cnt;
	public UInt32 remain_time;
	public int match_id;
	public byte raid_level;
    /// <summary>
    /// Reads 22 bytes after MsgBase: 8 + 4 + 1 + 4 + 4 + 1.
    /// </summary>
    public static object Parse(BinaryReader br)
    {
    	return new SC_MyAllStar()
    		{ msgBase = (MsgBase)MsgBase.Parse(br), 
				room_sid = br.ReadInt64(), 
				total_other_room_cnt = br.ReadInt32(), 
				my_room_join_cnt = br.ReadByte(), 
				remain_time = br.ReadUInt32(), 
				match_id = br.ReadInt32(), 
				raid_level = br.ReadByte(), 
    		};
	}
};
// my_all_star }}}


// all_star_join {{{
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_AllStarJoin
{
	public MsgBase msgBase;
	public long room_sid;
	public long card_sid;
	public byte reserved_join_pos;

	/// <summary>
	/// Two 8-byte ids plus one position byte make the packed size MsgBase + 17.
	/// </summary>
	public CS_AllStarJoin()
	{
		msgBase.msg = MSG_COMMAND.CS_ALLSTAR_JOIN;
		msgBase.size = Marshal.SizeOf(typeof(CS_AllStarJoin));
	}
    public void WriteArray(BinaryWriter bw)
    {	CNetConverter.WriteFields(bw, 
			msgBase, room_sid, card_sid, reserved_join_pos
			 );
    }
};


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class BasicAllStarSlotInfo		
{
	public byte joined_pos;
	public byte joined_status;
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=4)]
	public byte[] passive_lv;
	public int card_id;
	public int user_handle;
	public UInt16 card_lv;
	public byte is_owner_card;
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=40)]
	public byte[] nickname;
	public UInt16 iPOWplusCnt;
	public UInt16 iTECplusCnt;
	public UInt16 iPHYplusCnt;
	public UInt16 iSPDplusCnt;
		
	/// <summary>
	/// Reads 65 bytes per slot. The field order differs from BasicRecommendFriendInfo: passive
	/// levels come before the card id and the nickname sits in the middle, so the two records
	/// cannot share one parser.
	/// </summary>
	public static object Parse(BinaryReader br)
	{
    	return new BasicAllStarSlotInfo()
    		{ joined_pos = br.ReadByte(), 
				joined_status = br.ReadByte(), 
				passive_lv = br.ReadBytes(4), 
				card_id = br.ReadInt32(), 
				user_handle = br.ReadInt32(), 
				card_lv = br.ReadUInt16(), 
				is_owner_card = br.ReadByte(), 
				nickname = br.ReadBytes(40), 
				iPOWplusCnt = br.ReadUInt16(), 
				iTECplusCnt = br.ReadUInt16(), 
				iPHYplusCnt = br.ReadUInt16(), 
				iSPDplusCnt = br.ReadUInt16(), 
    		};
	}
};


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_AllStarJoin
{
	public MsgBase msgBase;
	public long room_sid;
	public BasicAllStarSlotInfo joined_info;
    public static object Parse(BinaryReader br)
    {
    	// The 8-byte room sid lies between the header and the nested slot record, so it must be
    	// read before BasicAllStarSlotInfo.Parse.
    	return new SC_AllStarJoin()
    		{ msgBase = (MsgBase)MsgBase.Parse(br), 
				room_sid = br.ReadInt64(), 
				joined_info = (BasicAllStarSlotInfo)BasicAllStarSlotInfo.Parse(br), 
    		};
	}
};


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_AllStarJoinFail
{
	public MsgBase msgBase;
	public byte error_code;
    public static object Parse(BinaryReader br)
    {
    	return new SC_AllStarJoinFail()
    		{ msgBase = (MsgBase)MsgBase.Parse(br), 
				error_code = br.ReadByte(), 
    		};
	}
};
// all_star_join }}}


// enter_room {{{
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_EnterRoom
{
	public MsgBase msgBase;
	public long room_sid;
	public byte flag;

	/// <summary>
	/// 8-byte room sid plus one flag byte, packed size MsgBase + 9.
	/// </summary>
	public CS_EnterRoom()
	{
		msgBase.msg = MSG_COMMAND.CS_ENTER_ROOM;
		msgBase.size = Marshal.SizeOf(typeof(CS_EnterRoom));
	}
    public void WriteArray(BinaryWriter bw)
    {	CNetConverter.WriteFields(bw, 
			msgBase, room_sid, flag
			 );
    }
};


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_EnterRoom
{
	public MsgBase msgBase;
	public long room_sid;
	public int my_reservation_index;
	public byte flag;
	public byte hero_open;
	public byte raid_level;
	public int match_id;
	public int count;
    /// <summary>
    /// Reads 23 bytes after MsgBase (8 + 4 + 1 + 1 + 1 + 4 + 4) and returns right after count,
    /// leaving any later data to the caller.
    /// </summary>
    public static object Parse(BinaryReader br)
    {
    	return new SC_EnterRoom()
    		{ msgBase = (MsgBase)MsgBase.Parse(br), 
				room_sid = br.ReadInt64(), 
				my_reservation_index = br.ReadInt32(), 
				flag = br.ReadByte(), 
				hero_open = br.ReadByte(), 
				raid_level = br.ReadByte(), 
				match_id = br.ReadInt32(), 
				count = br.ReadInt32(), 
    		};
	}
};
// enter_room }}}


// allstar_match_start {{{
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_AllStarMatchStart
{
	public MsgBase msgBase;
	public long room_sid;
	public int match_id;

	/// <summary>
	/// 8-byte room sid plus 4-byte match id, packed size MsgBase + 12.
	/// </summary>
	public CS_AllStarMatchStart()
	{
		msgBase.msg = MSG_COMMAND.CS_ALLSTAR_MATCH_START;
		msgBase.size = Marshal.SizeOf(typeof(CS_AllStarMatchStart));
	}
    public void WriteArray(BinaryWriter bw)
    {	CNetConverter.WriteFields(bw, 
			msgBase, room_sid, match_id
			 );
    }
};


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_AllStarMatchStart
{
	public MsgBase msgBase;
	public long room_sid;
	public int match_id;
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=5)]
	public int[] reward_card_id;
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=5)]
	public int[] reward_card_lv;
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=5)]
	public byte[] isnewcard;
    public static object Parse(BinaryReader br)
    {
    	// Built step by step rather than with an initializer because the two int arrays are filled
    	// by loops.
    	SC_AllStarMatchStart val = new SC_AllStarMatchStart();	   
		
        val.msgBase = (MsgBase)MsgBase.Parse(br);
		val.room_sid = br.ReadInt64();
		val.match_id = br.ReadInt32();
		// Each reward array is allocated at its SizeConst of 5 before reading, so each loop reads
		// exactly 5 × 4 = 20 bytes.
		val.reward_card_id = new int[5];

		for( int i = 0; i < val.reward_card_id.Length; i++ )
		{
			val.reward_card_id[i] = br.ReadInt32();
		}
		val.reward_card_lv = new int[5];

		for( int i = 0; i < val.reward_card_lv.Length; i++ )
		{
			val.reward_card_lv[i] = br.ReadInt32();
		}
		// Then five single-byte flags, so the message spans 8 + 4 + 20 + 20 + 5 = 57 bytes after
		// MsgBase. ReadBytes may return fewer than five bytes at end of stream, while ReadInt32
		// throws EndOfStreamException.
		val.isnewcard = br.ReadBytes(5);

		return val;
	}
};


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_AllStarMatchStartFail
{
	public MsgBase msgBase;
	public long room_sid;
	public byte error_code;
    public static object Parse(BinaryReader br)
    {
    	return new SC_AllStarMatchStartFail()
    		{ msgBase = (MsgBase)MsgBase.Parse(br), 
				room_sid = br.ReadInt64(), 
				error_code = br.ReadByte(), 
    		};
	}
};
// allstar_match_start }}}


// allstar_match_complete {{{
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_AllStarMatchComplete
{
	public MsgBase msgBase;
	public long room_sid;
	public int match_id;
	public byte point;
	public byte lose_point;
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=3)]
	public int[] contribution;

	/// <summary>
	/// Packed size is MsgBase + 8 + 4 + 1 + 1 + 12 = MsgBase + 26.
	/// </summary>
	public CS_AllStarMatchComplete()
	{
		msgBase.msg = MSG_COMMAND.CS_ALLSTAR_MATCH_COMPLETE;
		msgBase.size = Marshal.SizeOf(typeof(CS_AllStarMatchComplete));
		// Preallocated to three ints so WriteArray always has the 12 bytes that msgBase.size
		// counts for contribution.
		contribution = new int[3];
	}
    public void WriteArray(BinaryWriter bw)
    {	CNetConverter.WriteFields(bw, 
			msgBase, room_sid, match_id, point, lose_point, contribution
			 );
    }
};


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_AllStarMatchComplete
{
	public MsgBase msgBase;
	public long room_sid;
	public int match_id;
	public UInt16 get_exp;
	public UInt16 get_gold;
	public UInt32 get_cash;
	public UInt32 get_gp;
    /// <summary>
    /// Reads 24 bytes after MsgBase: 8 + 4 + 2 + 2 + 4 + 4. Exp and gold are 16-bit, cash and gp
    /// 32-bit unsigned.
    /// </summary>
    public static object Parse(BinaryReader br)
    {
    	return new SC_AllStarMatchComplete()
    		{ msgBase = (MsgBase)MsgBase.Parse(br), 
				room_sid = br.ReadInt64(), 
				match_id = br.ReadInt32(), 
				get_exp = br.ReadUInt16(), 
				get_gold = br.ReadUInt16(), 
				get_cash = br.ReadUInt32(), 
				get_gp = br.ReadUInt32(), 
    		};
	}
};
// allstar_match_complete }}}


// allstar_reward {{{
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_AllStarReward
{
	public MsgBase msgBase;
	public long room_sid;

	/// <summary>
	/// Only the 8-byte room sid follows the header, packed size MsgBase + 8.
	/// </summary>
	public CS_AllStarReward()
	{
		msgBase.msg = MSG_COMMAND.CS_ALLSTAR_REWARD;
		msgBase.size = Marshal.SizeOf(typeof(CS_AllStarReward));
	}
    public void WriteArray(BinaryWriter bw)
    {	CNetConverter.WriteFields(bw, 
			msgBase, room_sid
			 );
    }
};


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BasicAllStarContribution		
{
	public byte rank;
	public int user_handle;
	public UInt16 lv;
	public byte prev_joined_pos;
	public int joined_card_id;
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=40)]
	public byte[] nickname;
	public int contribution_reward_card_id;
	public UInt16 contribution_reward_card_lv;
		
	public static object Parse(BinaryReader br)
	{
    	// Reads 58 bytes each: 1 rank, 4 handle, 2 level, 1 position, 4 card id, 40 nickname, 4
    	// reward card id and 2 reward level.
    	return new BasicAllStarContribution()
    		{ rank = br.ReadByte(), 
				user_handle = br.ReadInt32(), 
				lv = br.ReadUInt16(), 
				prev_joined_pos = br.ReadByte(), 
				joined_card_id = br.ReadInt32(), 
				nickname = br.ReadBytes(40), 
				contribution_reward_card_id = br.ReadInt32(), 
				contribution_reward_card_lv = br.ReadUInt16(), 
    		};
	}
};


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_AllStarReward
{
	public MsgBase msgBase;
	public long room_sid;
	public int main_reward_card_id;
	public UInt16 main_reward_card_lv;
	public int creator_reward_card_id;
	public UInt16 creator_reward_card_lv;
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=3)]
	public BasicAllStarContribution[] cont;
    public static object Parse(BinaryReader br)
    {
    	SC_AllStarReward val = new SC_AllStarReward();	   
		
        val.msgBase = (MsgBase)MsgBase.Parse(br);
		val.room_sid = br.ReadInt64();
		val.main_reward_card_id = br.ReadInt32();
		val.main_reward_card_lv = br.ReadUInt16();
		val.creator_reward_card_id = br.ReadInt32();
		val.creator_reward_card_lv = br.ReadUInt16();
		// Exactly three entries are always read, 3 × 58 = 174 bytes, after 8 + 4 + 2 + 4 + 2 = 20
		// bytes of fixed fields. The count comes from this array length, not from the stream.
		val.cont = new BasicAllStarContribution[3];

		for( int i = 0; i < val.cont.Length; i++ )
		{
			val.cont[i] = (BasicAllStarContribution)BasicAllStarContribution.Parse(br);
		}

		return val;
	}
};
// allstar_reward }}}


// allstar_get_reward {{{
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_AllStarGetReward
{
	public MsgBase msgBase;
	public long room_sid;
	public byte my_contiribution_rank;

	/// <summary>
	/// 8-byte room sid plus one rank byte, packed size MsgBase + 9.
	/// </summary>
	public CS_AllStarGetReward()
	{
		msgBase.msg = MSG_COMMAND.CS_ALLSTAR_GET_REWARD;
		msgBase.size = Marshal.SizeOf(typeof(CS_AllStarGetReward));
	}
    public void WriteArray(BinaryWriter bw)
    {	CNetConverter.WriteFields(bw, 
			msgBase, room_sid, my_contiribution_rank
			 );
    }
};


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_AllStarGetReward
{
	public MsgBase msgBase;
	public byte error_code;
	public int get_card_main_reward;
	public UInt16 get_card_lv_main_reward;
	public byte get_isnewcard;
	public int creator_card_reward;
	public UInt16 creator_card_reward_lv;
	public byte create_isnewcard;
	public int contribution_card_reward;
	public UInt16 contribution_card_reward_lv;
	public byte contribution_isnewcard;
    public static object Parse(BinaryReader br)
    {
    	// Reads one error byte, then three 7-byte groups (4-byte card id, 2-byte level, 1-byte new
    	// flag), 22 bytes after MsgBase. The groups are read even when error_code is nonzero, so
    	// the message must still carry them for the reader to stay aligned.
    	return new SC_AllStarGetReward()
    		{ msgBase = (MsgBase)MsgBase.Parse(br), 
				error_code = br.ReadByte(), 
				get_card_main_reward = br.ReadInt32(), 
				get_card_lv_main_reward = br.ReadUInt16(), 
				get_isnewcard = br.ReadByte(), 
				creator_card_reward = br.ReadInt32(), 
				creator_card_reward_lv = br.ReadUInt16(), 
				create_isnewcard = br.ReadByte(), 
				contribution_card_reward = br.ReadInt32(), 
				contribution_card_reward_lv = br.ReadUInt16(), 
				contribution_isnewcard = br.ReadByte(), 
    		};
	}
};
// allstar_get_reward }}}


// allstar_join_cancel {{{
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_AllStarJoinCancel
{
	public MsgBase msgBase;
	public long room_sid;

	/// <summary>
	/// Same shape as CS_AllStarReward with a different command, packed size MsgBase + 8.
	/// </summary>
	public CS_AllStarJoinCancel()
	{
		msgBase.msg = MSG_COMMAND.CS_ALLSTAR_JOIN_CANCEL;
		msgBase.size = Marshal.SizeOf(typeof(CS_AllStarJoinCancel));
	}
    public void WriteArray(BinaryWriter bw)
    {	CNetConverter.WriteFields(bw, 
			msgBase, room_sid
			 );
    }
};
// allstar_join_cancel }}}

// flag
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Flag
{
	public MsgBase msgBase;
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=20)]
	public byte[] szFlagId;
	[MarshalAs(UnmanagedType.ByValArray,SizeConst=20)]
	public byte[] szFlagValue;

	public CS_Flag()
	{
		msgBase.msg = MSG_COMMAND.CS_FLAG;
		msgBase.size = Marshal.SizeOf(typeof(CS_Flag));
		// Both 20-byte buffers are allocated up front and msgBase.size counts 40 bytes for them.
		// Callers should copy into these arrays rather than replace them with arrays of another
		// length.
		szFlagId = new byte[20];
		szFlagValue = new byte[20];
	}
    /// <summary>
    /// Writes the header, then the id buffer, then the value buffer, matching the declared field
    /// order.
    /// </summary>
    public void WriteArray(BinaryWriter bw)
    {	CNetConverter.WriteFields(bw, 
			msgBase, szFlagId, szFlagValue
			 );
    }
};
// flag
