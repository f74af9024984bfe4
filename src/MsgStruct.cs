/*
 * Defines the fixed-layout binary messages exchanged with a server for default cards, the transfer
 * market, mail, friend search, shop purchases, point updates and sponsor rewards. Request classes
 * (CS_ prefix) set their command code and byte size in the constructor and serialize themselves
 * through CNetConverter.WriteFields onto a BinaryWriter. Reply classes (SC_ prefix) expose a
 * static Parse that reads the shared header through MsgBase.Parse and then each field in
 * declaration order from a BinaryReader, returning the result as object for the caller to cast.
 * Header-less records such as BasicMailUpdate, BasicMailListNode and BasicCash are parsed on their
 * own or nested inside a reply. Every class uses sequential layout with one-byte packing, so each
 * field's order and width defines the wire format, and the read and write code must keep to it.
 */
using System;
using System.Runtime.InteropServices;

using System.IO;


using System.Net.Sockets;



#region CS_DefaultCard
/// <summary>
/// Request with one int after the header. The constructor sets size to the marshaled size of the
/// whole class, header included, so adding, removing or resizing a field changes the size recorded
/// in the header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_DefaultCard
{
	public MsgBase msgBase = new MsgBase();
	public int index;
	public CS_DefaultCard()
	{
		msgBase.msg = MSG_COMMAND.CS_DEFAULT_CARD;
		msgBase.size = Marshal.SizeOf(typeof(CS_DefaultCard));
	}

	/// <summary>
	/// The header goes first, then each body field in declaration order. This keeps the written
	/// bytes in line with the layout that produced msgBase.size.
	/// </summary>
	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, this.msgBase, this.index);
	}
}
#endregion

#region SC_DefaultCard
/// <summary>
/// Reply body of two little-endian ints, 8 bytes after the header. BinaryReader.ReadInt32 throws
/// EndOfStreamException if the stream ends partway, so a short packet raises an exception instead
/// of returning a half-filled object.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_DefaultCard
{
	public MsgBase msgBase;
	public int result;
	public int index;

	public static object Parse(BinaryReader br)
	{
		SC_DefaultCard v = new SC_DefaultCard();
		v.msgBase = (MsgBase)MsgBase.Parse(br);
		v.result = br.ReadInt32();
		v.index = br.ReadInt32();

		return v;
	}
}
#endregion


#region SC_TransferUpdate
/// <summary>
/// Reply body worked out: three ints (12 bytes) + five transfer ids (20) + two UInt32 counters (8)
/// + season (4) = 44 bytes after the header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_TransferUpdate
{
	public MsgBase msgBase;
	public int slot;
	public int reload_free;
	public int reload_remain_next_refill_time;

	/// <summary>
	/// The length 5 appears both here and in Parse's allocation. Change both together, or the
	/// layout size and the number of bytes read will disagree.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public int[] transfer_id;

	public UInt32 remain_second;
	public UInt32 manager_remain_second;
	public int season;

	public static object Parse(BinaryReader br)
	{
		SC_TransferUpdate v = new SC_TransferUpdate();
		v.msgBase = (MsgBase)MsgBase.Parse(br);
		v.slot = br.ReadInt32();
		v.reload_free = br.ReadInt32();
		v.reload_remain_next_refill_time = br.ReadInt32();
		v.transfer_id = new int[5];
		for (int i = 0; i < v.transfer_id.Length; ++i) { v.transfer_id[i] = br.ReadInt32(); }
		// Both second counters are read unsigned, so values above Int32.MaxValue stay positive.
		v.remain_second = br.ReadUInt32();
		v.manager_remain_second = br.ReadUInt32();
		v.season = br.ReadInt32();
		return v;
	}
}
#endregion

#region SC_TransferMarket
/// <summary>
/// Reply holding only a result code: Parse consumes the header plus 4 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_TransferMarket
{
	public MsgBase msgBase;			///< 공통 패킷 정보 (16 바이트)
	public int result;

	public static object Parse(BinaryReader br)
	{
		SC_TransferMarket v = new SC_TransferMarket();
		v.msgBase = (MsgBase)MsgBase.Parse(br);
		v.result = br.ReadInt32();
		return v;
	}
}
#endregion

#region CS_TransferMarket
/// <summary>
/// Header-only request, so its recorded size is just the marshaled header size.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_TransferMarket
{
	public MsgBase msgBase = new MsgBase();
	public CS_TransferMarket()
	{
		msgBase.msg = MSG_COMMAND.CS_TRANSFER_MARKET;
		msgBase.size = Marshal.SizeOf(typeof(CS_TransferMarket));
	}

	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, this.msgBase);
	}
}
#endregion

#region SC_TransferReload
/// <summary>
/// Result-only reply, 4 body bytes after the header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_TransferReload
{
	public MsgBase msgBase;
	public int result;

	public static object Parse(BinaryReader br)
	{
		SC_TransferReload v = new SC_TransferReload();
		v.msgBase = (MsgBase)MsgBase.Parse(br);
		v.result = br.ReadInt32();
		return v;
	}
}
#endregion

#region CS_TransferReload
/// <summary>
/// Request whose single int body follows the header directly, with no padding under Pack = 1.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_TransferReload
{
	public MsgBase msgBase = new MsgBase();
	public int usetype;
	public CS_TransferReload()
	{
		msgBase.msg = MSG_COMMAND.CS_TRANSFER_RELOAD;
		msgBase.size = Marshal.SizeOf(typeof(CS_TransferReload));
	}

	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, this.msgBase, this.usetype);
	}
}
#endregion

#region SC_TransferBuy
/// <summary>
/// With Pack = 1, the one-byte isnewcard sits right after the two ints, giving a 9-byte body with
/// no padding. ReadByte consumes exactly that one byte, so the reader stops where the layout ends.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_TransferBuy
{
	public MsgBase msgBase;
	public int result;			///< 결과
	public int card_id;		///< 카드 ID
	public byte isnewcard;			///< 신규 카드

	public static object Parse(BinaryReader br)
	{
		SC_TransferBuy v = new SC_TransferBuy();
		v.msgBase = (MsgBase)MsgBase.Parse(br);
		v.result = br.ReadInt32();
		v.card_id = br.ReadInt32();
		v.isnewcard = br.ReadByte();
		return v;
	}
}
#endregion

#region CS_TransferBuy
/// <summary>
/// Request carrying one int index after the header, written in the same order it is declared.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_TransferBuy
{
	public MsgBase msgBase = new MsgBase();
	public int index;
	public CS_TransferBuy()
	{
		msgBase.msg = MSG_COMMAND.CS_TRANSFER_BUY;
		msgBase.size = Marshal.SizeOf(typeof(CS_TransferBuy));
	}

	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, this.msgBase, this.index);
	}
}
#endregion

#region SC_TransferSlotPlus
/// <summary>
/// Result-only reply, read as header plus one int.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_TransferSlotPlus
{
	public MsgBase msgBase;
	public int result;

	public static object Parse(BinaryReader br)
	{
		SC_TransferSlotPlus v = new SC_TransferSlotPlus();
		v.msgBase = (MsgBase)MsgBase.Parse(br);
		v.result = br.ReadInt32();
		return v;
	}
}
#endregion

#region CS_TransferSlotPlus
/// <summary>
/// Header-only request. WriteFields gets nothing but the header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_TransferSlotPlus
{
	public MsgBase msgBase = new MsgBase();
	public CS_TransferSlotPlus()
	{
		msgBase.msg = MSG_COMMAND.CS_TRANSFER_SLOT_PLUS;
		msgBase.size = Marshal.SizeOf(typeof(CS_TransferSlotPlus));
	}

	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, this.msgBase);
	}
}
#endregion
#region SC_UpdateGP
/// <summary>
/// Reply carrying a signed 64-bit total, read as 8 little-endian bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_UpdateGP
{
	public MsgBase msgBase;			///< 공통 패킷 정보 (16 바이트)
	public Int64 GP;					///< 보유하고 있는 총 GP

	public static object Parse(BinaryReader br)
	{
		SC_UpdateGP v = new SC_UpdateGP();
		v.msgBase = (MsgBase)MsgBase.Parse(br);
		v.GP = br.ReadInt64();
		return v;
	}
}
#endregion


#region SC_UpdateCost
/// <summary>
/// Reply with a 2-byte unsigned value, so the range is 0 to 65535.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_UpdateCost
{
	public MsgBase msgBase;			///< 공통 패킷 정보 (16 바이트)
	public ushort cost;					///< 팀에 책정되어 있는 cost

	public static object Parse(BinaryReader br)
	{
		SC_UpdateCost v = new SC_UpdateCost();
		v.msgBase = (MsgBase)MsgBase.Parse(br);
		v.cost = br.ReadUInt16();
		return v;
	}
}
#endregion

#region CS_MailLoad
/// <summary>
/// Header-only request.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_MailLoad
{
	public MsgBase msgBase = new MsgBase();

	public CS_MailLoad()
	{
		msgBase.msg = MSG_COMMAND.CS_MAIL_LOAD;
		msgBase.size = Marshal.SizeOf(typeof(CS_MailLoad));
	}

	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, this.msgBase);
	}
}
#endregion

#region CS_MailOpen
/// <summary>
/// Request body is a single Int64 placed directly after the header. The delete and receive requests
/// below share this shape and differ only in command code.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_MailOpen
{
	public MsgBase msgBase = new MsgBase();
	public Int64 mail_sid;		///< 서버 우편 ID 

	public CS_MailOpen()
	{
		msgBase.msg = MSG_COMMAND.CS_MAIL_OPEN;
		msgBase.size = Marshal.SizeOf(typeof(CS_MailOpen));
	}

	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, this.msgBase, this.mail_sid);
	}
}
#endregion

#region CS_MailDelete
/// <summary>
/// Same 8-byte body as the open request, with a different command code.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_MailDelete
{
	public MsgBase msgBase = new MsgBase();

	public Int64 mail_sid;              ///< 서버 우편 ID 

	public CS_MailDelete()
	{
		msgBase.msg = MSG_COMMAND.CS_MAIL_DELETE;
		msgBase.size = Marshal.SizeOf(typeof(CS_MailDelete));
	}

	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, this.msgBase, this.mail_sid);
	}
}
#endregion

#region CS_MailItemReceive
/// <summary>
/// Same 8-byte body as the open and delete requests, with its own command code.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_MailItemReceive
{
	public MsgBase msgBase = new MsgBase();
	public Int64 mail_sid;              ///< 서버 우편 ID 

	public CS_MailItemReceive()
	{
		msgBase.msg = MSG_COMMAND.CS_MAIL_ITEM_RECEIVE;
		msgBase.size = Marshal.SizeOf(typeof(CS_MailItemReceive));
	}

	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, this.msgBase, this.mail_sid);
	}
}
#endregion

#region SC_MailLoad
/// <summary>
/// Parse reads only result and count. It consumes no list entries, so any bytes after count stay in
/// the reader for the caller.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_MailLoad
{
	public MsgBase msgBase;			///< 공통 패킷 정보 (16 바이트)
	public int result;
	public int count;					///< 수신 우편 개수

	public static object Parse(BinaryReader br)
	{
		SC_MailLoad v = new SC_MailLoad();
		v.msgBase = (MsgBase)MsgBase.Parse(br);
		v.result = br.ReadInt32();
		v.count = br.ReadInt32();
		return v;
	}
}
#endregion

#region SC_MailOpen
/// <summary>
/// Body worked out: 8-byte handle + 40-byte nickname + 20-byte date + 2-byte length = 70 bytes
/// after the header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_MailOpen
{
	public MsgBase msgBase;          ///< 공통 패킷 정보 (16 바이트)
	public Int64 handle;					///< 우편 ID
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
	public byte[] nickname;       ///< 보낸 사람
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
	public byte[] date;		///< 수신일
	/// <summary>
	/// len_content is read, but Parse consumes no content bytes after it.
	/// </summary>
	public UInt16 len_content;		///< 내용 길이

	public static object Parse(BinaryReader br)
	{
		SC_MailOpen v = new SC_MailOpen();
		v.msgBase = (MsgBase)MsgBase.Parse(br);
		v.handle = br.ReadInt64();
		// ReadBytes returns a shorter array rather than throwing when the stream ends, so nickname
		// or date can come back under 40 or 20 bytes. The ReadUInt16 that follows would then
		// throw.
		v.nickname = br.ReadBytes(40);
		v.date = br.ReadBytes(20);
		v.len_content = br.ReadUInt16();

		return v;
	}
}
#endregion

#region SC_MailDelete
/// <summary>
/// The nested BasicMailUpdate.Parse continues on the same reader, so it must run after result has
/// been read.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_MailDelete
{
	public MsgBase msgBase;

	public int result;
	public BasicMailUpdate info; ///< 삭제 전 우편 정보

	public static object Parse(BinaryReader br)
	{
		SC_MailDelete v = new SC_MailDelete();
		v.msgBase = (MsgBase)MsgBase.Parse(br);
		v.result = br.ReadInt32();
		v.info = (BasicMailUpdate)BasicMailUpdate.Parse(br);
		return v;
	}
}
#endregion

#region BasicMailListNode
/// <summary>
/// Header-less record of 8 + 72 + 40 + 1 + 16 + 1 + 20 = 158 bytes. Reading several nodes means
/// calling Parse repeatedly on one reader, each call advancing 158 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class BasicMailListNode
{
	public Int64 handle;					///< 우편 ID
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 72)]
	public byte[] subject;		///< 우편 제목
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
	public byte[] nickname;       ///< 보낸 사람
	public byte type;					///< 우편 타입
	public int param1;						///< 파라미터1
	public int param2;						///< 파라미터2
	public int param3;						///< 파라미터3
	public int param4;						///< 파라미터4
	public byte seal;					///< 개봉 유무
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
	public byte[] date;		///< 수신일

	/// <summary>
	/// Fields are read strictly in declaration order, including the single-byte type and seal
	/// between wider fields. Reordering either side shifts every later field.
	/// </summary>
	public static object Parse(BinaryReader br)
	{
		BasicMailListNode v = new BasicMailListNode();
		v.handle = br.ReadInt64();
		v.subject = br.ReadBytes(72);
		v.nickname = br.ReadBytes(40);
		v.type = br.ReadByte();
		v.param1 = br.ReadInt32();
		v.param2 = br.ReadInt32();
		v.param3 = br.ReadInt32();
		v.param4 = br.ReadInt32();
		v.seal = br.ReadByte();
		v.date = br.ReadBytes(20);

		return v;
	}
}
#endregion

#region BasicMailUpdate
/// <summary>
/// Header-less 9-byte record: an Int64 followed by one byte, with no padding under Pack = 1.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class BasicMailUpdate
{
	public Int64 handle;					///< 우편 ID
	public byte seal;						///< 개봉 유무

	public static object Parse(BinaryReader br)
	{
		BasicMailUpdate v = new BasicMailUpdate();
		v.handle = br.ReadInt64();
		v.seal = br.ReadByte();
		return v;
	}
}
#endregion

#region SC_MailItemReceive
/// <summary>
/// Body worked out: result (4) + three ints (12) + nested BasicMailUpdate (9) = 25 bytes after the
/// header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_MailItemReceive
{
	public MsgBase msgBase;          ///< 공통 패킷 정보 (16 바이트)
	public int result;                      ///< 결과

	/// <summary>
	/// This constant drives both the SizeConst and the allocation in Parse, so the declared layout
	/// and the bytes read stay in step.
	/// </summary>
	const int MAIL_ITEM_PRESENT = 3;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = MAIL_ITEM_PRESENT)]
	public int[] v;

	public BasicMailUpdate info;    ///< 선물 획득 전 정보

	public static object Parse(BinaryReader br)
	{
		SC_MailItemReceive v = new SC_MailItemReceive();
		v.msgBase = (MsgBase)MsgBase.Parse(br);
		v.result = br.ReadInt32();
		// Inside Parse, local v is the new message and v.v is its int array field.
		v.v = new int[MAIL_ITEM_PRESENT];
		for (int i = 0; i < v.v.Length; ++i) { v.v[i] = br.ReadInt32(); }
		v.info = (BasicMailUpdate)BasicMailUpdate.Parse(br);
		return v;
	}
}
#endregion

#region CS_MailItemReceiveAll
/// <summary>
/// Header-only request.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_MailItemReceiveAll
{
	public MsgBase msgBase = new MsgBase();

	public CS_MailItemReceiveAll()
	{
		msgBase.msg = MSG_COMMAND.CS_MAIL_ITEM_RECEIVE_ALL;
		msgBase.size = Marshal.SizeOf(typeof(CS_MailItemReceiveAll));
	}

	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, this.msgBase);
	}
}
#endregion

#region CS_MailDeleteAll
/// <summary>
/// Header-only request, identical in shape to the receive-all request apart from the command code.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_MailDeleteAll
{
	public MsgBase msgBase = new MsgBase();

	public CS_MailDeleteAll()
	{
		msgBase.msg = MSG_COMMAND.CS_MAIL_DELETE_ALL;
		msgBase.size = Marshal.SizeOf(typeof(CS_MailDeleteAll));
	}

	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, this.msgBase);
	}
}
#endregion

#region SC_MailItemReceiveAll
/// <summary>
/// Reply with a single int count after the header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_MailItemReceiveAll
{
	public MsgBase msgBase;			///< 공통 패킷 정보 (16 바이트)
	public int count;					///< 갯수

	public static object Parse(BinaryReader br)
	{
		SC_MailItemReceiveAll v = new SC_MailItemReceiveAll();
		v.msgBase = (MsgBase)MsgBase.Parse(br);
		v.count = br.ReadInt32();
		return v;
	}
}
#endregion

#region SC_MailDeleteAll
/// <summary>
/// Same shape as the receive-all reply: header then one int.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_MailDeleteAll
{
	public MsgBase msgBase;			///< 공통 패킷 정보 (16 바이트)
	public int count;					///< 갯수

	public static object Parse(BinaryReader br)
	{
		SC_MailDeleteAll v = new SC_MailDeleteAll();
		v.msgBase = (MsgBase)MsgBase.Parse(br);
		v.count = br.ReadInt32();
		return v;
	}
}
#endregion

#region CS_MailWrite
/// <summary>
/// Body worked out: 4-byte friend_sid + 600-byte content buffer + 2-byte len = 606 bytes after the
/// header. len is written after the full fixed buffer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_MailWrite
{
	public MsgBase msgBase = new MsgBase();
	public int friend_sid;		///< 보낼 사람의 SID
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 600)]
	public byte[] content;	///< 내용
	public UInt16 len;        ///< 내용 길이

	public CS_MailWrite()
	{
		msgBase.msg = MSG_COMMAND.CS_MAIL_WRITE;
		msgBase.size = Marshal.SizeOf(typeof(CS_MailWrite));
		// The buffer is allocated at exactly 600 bytes to match its SizeConst. Callers fill it in
		// place so its length stays equal to the declared one.
		content = new byte[600];
	}

	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, this.msgBase, this.friend_sid, this.content, this.len);
	}
}
#endregion

#region SC_MailWrite
/// <summary>
/// Result-only reply.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_MailWrite
{
	public MsgBase msgBase;			///< 공통 패킷 정보 (16 바이트)
	public int result;		///< 결과

	public static object Parse(BinaryReader br)
	{
		SC_MailWrite v = new SC_MailWrite();
		v.msgBase = (MsgBase)MsgBase.Parse(br);
		v.result = br.ReadInt32();
		return v;
	}
}
#endregion

#region SC_MailCount
/// <summary>
/// Reply with one int count after the header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_MailCount
{
	public MsgBase msgBase;			///< 공통 패킷 정보 (16 바이트)
	public int count;

	public static object Parse(BinaryReader br)
	{
		SC_MailCount v = new SC_MailCount();
		v.msgBase = (MsgBase)MsgBase.Parse(br);
		v.count = br.ReadInt32();
		return v;
	}
}
#endregion

#region CS_FriendFind
/// <summary>
/// Request carrying a fixed 40-byte nickname buffer, the same width as the nickname fields in the
/// mail replies. The constructor allocates it to that size.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_FriendFind
{
	public MsgBase msgBase = new MsgBase();
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
	public byte[] nickname;

	public CS_FriendFind()
	{
		msgBase.msg = MSG_COMMAND.CS_FRIEND_FIND;
		msgBase.size = Marshal.SizeOf(typeof(CS_FriendFind));
		nickname = new byte[40];
	}

	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, this.msgBase, this.nickname);
	}
}
#endregion

#region SC_FriendFind
/// <summary>
/// Parse reads only the result. It does not read a BasicFriendFindInfo, so any such record is left
/// in the reader.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_FriendFind
{
	public MsgBase msgBase;			///< 공통 패킷 정보 (16 바이트)
	public int result;		///< 결과

	public static object Parse(BinaryReader br)
	{
		SC_FriendFind v = new SC_FriendFind();
		v.msgBase = (MsgBase)MsgBase.Parse(br);
		v.result = br.ReadInt32();

		return v;
	}
}

/// <summary>
/// Header-less record that first parses a nested BasicRecommendFriendInfo from the same reader and
/// then one relation byte. Its size is that record's size plus one.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class BasicFriendFindInfo
{
	public BasicRecommendFriendInfo friend_info; ///< 유저 기본 정보
	public byte relation;                          ///< 유저와의 관계

	public static object Parse(BinaryReader br)
	{
		BasicFriendFindInfo v = new BasicFriendFindInfo();
		v.friend_info = (BasicRecommendFriendInfo)BasicRecommendFriendInfo.Parse(br);
		v.relation = br.ReadByte();

		return v;
	}
}

#endregion

#region CS_ShopST
/// <summary>
/// Header-only request.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_ShopST
{
	public MsgBase msgBase = new MsgBase();
	public CS_ShopST()
	{
		msgBase.msg = MSG_COMMAND.CS_SHOP_ST;
		msgBase.size = Marshal.SizeOf(typeof(CS_ShopST));
	}

	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, this.msgBase);
	}
}
#endregion

#region CS_ShopLP
/// <summary>
/// Header-only request with the same shape as the one above.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_ShopLP
{
	public MsgBase msgBase = new MsgBase();
	public CS_ShopLP()
	{
		msgBase.msg = MSG_COMMAND.CS_SHOP_LP;
		msgBase.size = Marshal.SizeOf(typeof(CS_ShopLP));
	}

	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, this.msgBase);
	}
}
#endregion

#region SC_ShopST
/// <summary>
/// Result-only reply.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_ShopST
{
	public MsgBase msgBase;			///< 공통 패킷 정보 (16 바이트)
	public int result;		///< 결과

	public static object Parse(BinaryReader br)
	{
		SC_ShopST v = new SC_ShopST();
		v.msgBase = (MsgBase)MsgBase.Parse(br);
		v.result = br.ReadInt32();
		return v;
	}
}
#endregion

#region SC_ShopLP
/// <summary>
/// Result-only reply.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_ShopLP
{
	public MsgBase msgBase;			///< 공통 패킷 정보 (16 바이트)
	public int result;		///< 결과

	public static object Parse(BinaryReader br)
	{
		SC_ShopLP v = new SC_ShopLP();
		v.msgBase = (MsgBase)MsgBase.Parse(br);
		v.result = br.ReadInt32();
		return v;
	}
}
#endregion

#region CS_ShopExtendInven
/// <summary>
/// Header-only request.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_ShopExtendInven
{
	public MsgBase msgBase = new MsgBase();
	public CS_ShopExtendInven()
	{
		msgBase.msg = MSG_COMMAND.CS_EXTEND_INVEN;
		msgBase.size = Marshal.SizeOf(typeof(CS_ShopExtendInven));
	}

	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, this.msgBase);
	}
}
#endregion

#region SC_ShopExtendInven
/// <summary>
/// Reply body of result then limit, two ints totalling 8 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_ShopExtendInven
{
	public MsgBase msgBase;			///< 공통 패킷 정보 (16 바이트)
	public int result;		///< 결과
	public int limit;

	public static object Parse(BinaryReader br)
	{
		SC_ShopExtendInven v = new SC_ShopExtendInven();
		v.msgBase = (MsgBase)MsgBase.Parse(br);
		v.result = br.ReadInt32();
		v.limit = br.ReadInt32();
		return v;
	}
}
#endregion

#region CS_ShopExtendFriend
/// <summary>
/// Header-only request.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_ShopExtendFriend
{
	public MsgBase msgBase = new MsgBase();
	public CS_ShopExtendFriend()
	{
		msgBase.msg = MSG_COMMAND.CS_EXTEND_FRIEND;
		msgBase.size = Marshal.SizeOf(typeof(CS_ShopExtendFriend));
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, this.msgBase);
	}
}
#endregion

#region SC_ShopExtendFriend
/// <summary>
/// Same 8-byte body as the inventory reply: result then limit.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_ShopExtendFriend
{
	public MsgBase msgBase;			///< 공통 패킷 정보 (16 바이트)
	public int result;		///< 결과
	public int limit;

	public static object Parse(BinaryReader br)
	{
		SC_ShopExtendFriend v = new SC_ShopExtendFriend();
		v.msgBase = (MsgBase)MsgBase.Parse(br);
		v.result = br.ReadInt32();
		v.limit = br.ReadInt32();
		return v;
	}
}
#endregion

#region CS_ShopBuyStone
/// <summary>
/// Body worked out: 4-byte id + 2048-byte receipt + 2048-byte signature = 4100 bytes after the
/// header, no matter how much of each buffer is used. The constructor allocates both buffers to
/// their declared sizes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_ShopBuyStone
{
	public MsgBase msgBase = new MsgBase();
	public int id;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2048)]
	public byte[] receipt;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2048)]
	public byte[] signature;
	public CS_ShopBuyStone()
	{
		msgBase.msg = MSG_COMMAND.CS_BUY_STONE;
		msgBase.size = Marshal.SizeOf(typeof(CS_ShopBuyStone));
		receipt = new byte[2048];
		signature = new byte[2048];
	}

	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, this.msgBase, this.id, this.receipt, this.signature);
	}
}
#endregion

#region CS_ShopBuyStoneForNorritec
/// <summary>
/// Variant with a 20-byte receipt and no signature, giving a 24-byte body after the header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_ShopBuyStoneForNorritec
{
	public MsgBase msgBase = new MsgBase();
	public int id;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
	public byte[] receipt;

	public CS_ShopBuyStoneForNorritec()
	{
		msgBase.msg = MSG_COMMAND.CS_BUY_STONE_FOR_NORRITEC;
		msgBase.size = Marshal.SizeOf(typeof(CS_ShopBuyStoneForNorritec));
		receipt = new byte[20];
	}

	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, this.msgBase, this.id, this.receipt);
	}
}
#endregion

#region SC_ShopBuyStone
/// <summary>
/// Reply read as id, package, then result. Unlike most replies here, result comes last, so the read
/// order must follow the declaration.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_ShopBuyStone
{
	public MsgBase msgBase;			///< 공통 패킷 정보 (16 바이트)
	public int id;
	public int package;
	public int result;		///< 결과

	public static object Parse(BinaryReader br)
	{
		SC_ShopBuyStone v = new SC_ShopBuyStone();
		v.msgBase = (MsgBase)MsgBase.Parse(br);
		v.id = br.ReadInt32();
		v.package = br.ReadInt32();
		v.result = br.ReadInt32();
		return v;
	}
}
#endregion

#region SC_CashList
/// <summary>
/// Parse reads only package and count. It reads no BasicCash records, so any that follow remain in
/// the reader.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_CashList
{
	public MsgBase msgBase;			///< 공통 패킷 정보 (16 바이트)
	public int package;
	public int count;

	public static object Parse(BinaryReader br)
	{
		SC_CashList v = new SC_CashList();
		v.msgBase = (MsgBase)MsgBase.Parse(br);
		v.package = br.ReadInt32();
		v.count = br.ReadInt32();
		return v;
	}
}
#endregion

#region BasicCash
/// <summary>
/// Header-less record of 69 bytes: 2 (id) + 7×4 (28) + 3×4 card_box (12) + 3 counts + 3×4 item_box
/// (12) + 3 counts + 2×4 (8) + 1 type.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class BasicCash
{
	public UInt16 id;
	public UInt32 price;
	public UInt32 stone;
	public UInt32 bonus;
	public UInt32 gold;
	public UInt32 ticket;            ///< 전송 티켓
	public UInt32 gp;                ///< GODDIN point
	public UInt32 fp;                ///< FATE point
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
	public UInt32[] card_box;				///< 초급 뽑기 상자
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
	public byte[] card_box_count;				///< 초급 뽑기 상자 Count (3 바이트)
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
	public UInt32[] item_box;				///< 초급 뽑기 상자
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
	public byte[] item_box_count;				///< 초급 뽑기 상자 Count (3 바이트)
	public UInt32 st;				///< 스태미나
	public UInt32 bp;				///< 우정 포인트
	public byte type;				///< 구매타입 1 (1 바이트) 연동상품 보여질 구매 타입

	public static object Parse(BinaryReader br)
	{
		BasicCash v = new BasicCash();
		v.id = br.ReadUInt16();
		v.price = br.ReadUInt32();
		v.stone = br.ReadUInt32();
		v.bonus = br.ReadUInt32();
		v.gold = br.ReadUInt32();
		v.ticket = br.ReadUInt32();
		v.gp = br.ReadUInt32();
		v.fp = br.ReadUInt32();
		v.card_box = new UInt32[3];
		for (int i = 0; i < v.card_box.Length; ++i) { v.card_box[i] = br.ReadUInt32(); }
		v.card_box_count = br.ReadBytes(3);
		v.item_box = new UInt32[3];
		for (int i = 0; i < v.item_box.Length; ++i) { v.item_box[i] = br.ReadUInt32(); }
		v.item_box_count = br.ReadBytes(3);
		v.st = br.ReadUInt32();
		v.bp = br.ReadUInt32();
		v.type = br.ReadByte();
		return v;
	}
}
#endregion

#region SC_UpdateBuddyPoint
/// <summary>
/// Reply carrying a signed 64-bit value, read as 8 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_UpdateBuddyPoint
{
	public MsgBase msgBase;          ///< 공통 패킷 정보 (16 바이트)
	public Int64 buddy_point;              ///< Buddy point

	public static object Parse(BinaryReader br)
	{
		SC_UpdateBuddyPoint v = new SC_UpdateBuddyPoint();
		v.msgBase = (MsgBase)MsgBase.Parse(br);
		v.buddy_point = br.ReadInt64();
		return v;
	}
}
#endregion

#region CS_SponsorMissionRewardAll
/// <summary>
/// Request with a 4-byte sponsor_id after the header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_SponsorMissionRewardAll
{
	public MsgBase msgBase = new MsgBase();
	public int sponsor_id;

	public CS_SponsorMissionRewardAll()
	{
		msgBase.msg = MSG_COMMAND.CS_SPONSOR_MISSION_REWARD_ALL;
		msgBase.size = Marshal.SizeOf(typeof(CS_SponsorMissionRewardAll));
	}

	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, this.msgBase, this.sponsor_id);
	}
}
#endregion

#region SC_SponsorMissionRewardAll
/// <summary>
/// Body worked out: 4-byte sponsor_id + 18 type bytes + 18×4 value bytes = 94 bytes after the
/// header. All types are read as one block before any values.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_SponsorMissionRewardAll
{
	public MsgBase msgBase;		///< 공통 패킷 정보 (16 바이트)
	public int sponsor_id;               ///< 스폰서 ID
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
	public byte[] reward_type;           ///< 보상 타입
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
	public int[] reward_value;  ///< 보상 값

	public static object Parse(BinaryReader br)
	{
		SC_SponsorMissionRewardAll v = new SC_SponsorMissionRewardAll();
		v.msgBase = (MsgBase)MsgBase.Parse(br);
		v.sponsor_id = br.ReadInt32();
		v.reward_type = br.ReadBytes(18);
		// 18 here must match the SizeConst on reward_value, just as ReadBytes(18) matches
		// reward_type.
		v.reward_value = new int[18];
		for (int i = 0; i < v.reward_value.Length; ++i) { v.reward_value[i] = br.ReadInt32(); }
		return v;
	}
}
#endregion

#region SC_Dup_Login
/// <summary>
/// Reply with no body. Parse consumes only the header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Dup_Login
{
    public MsgBase msgBase;                 ///< 공통 패킷 정보 (16 바이트)
 
    public static object Parse(BinaryReader br)
    {
        SC_Dup_Login v = new SC_Dup_Login();
        v.msgBase = (MsgBase)MsgBase.Parse(br);
        return v;
    }
}
#endregion
