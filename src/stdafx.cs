/*
 * Defines the fixed-layout network messages for a card game client: CS_ classes are requests the
 * client builds and sends, and SC_ classes are replies decoded from the server's byte stream. Each
 * request's constructor stamps its command code and packed size into msgBase. Its WriteArray then
 * hands the header and the fields, in declaration order, to CNetConverter.WriteFields. Each
 * reply's static Parse reads MsgBase first and then every field in declaration order as
 * little-endian values from a BinaryReader, returning a boxed object that the caller casts back.
 * Field order, widths and array lengths are therefore the wire format, and changing any of them on
 * one side breaks the other.
 */
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;

/// <summary>
/// Start-of-match reply. After the header it reads match_id, 5 type bytes, 5 card ids, one level
/// Int32, 5 plus bytes and 5 new-card bytes, which is 4 + 5 + 20 + 4 + 5 + 5 = 43 bytes in all.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_MatchStart
{
    public MsgBase msgBase;
    public int match_id;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public byte[] reward_type;  // 0 CARD, 1 CHAR
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public int[] reward_card_id;
    public int reward_card_lv;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public byte[] reward_plus;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public byte[] isnewcard;    // true, false

    /// <summary>
    /// ReadBytes returns a shorter array instead of throwing when the stream ends early, so
    /// reward_type, reward_plus or isnewcard can come back with fewer than 5 entries, while the
    /// ReadInt32 calls throw EndOfStreamException on the same shortage.
    /// </summary>
    public static object Parse(BinaryReader br)
    {
        SC_MatchStart data = new SC_MatchStart();

        data.msgBase = (MsgBase)MsgBase.Parse(br);
        data.match_id = br.ReadInt32();
        data.reward_type = br.ReadBytes(5);
        // The id array is allocated at 5 to match SizeConst and filled one Int32 at a time, 20
        // bytes in all.
        data.reward_card_id = new int[5];
        for (int i = 0; i < data.reward_card_id.Length; i++)
        {
            data.reward_card_id[i] = br.ReadInt32();
        }
        // Only one level value sits between the id array and the plus bytes, so it is read once,
        // not per slot.
        data.reward_card_lv = br.ReadInt32();
        data.reward_plus = br.ReadBytes(5);
        data.isnewcard = br.ReadBytes(5);
        return data;
    }
};

/// <summary>
/// Enchant request with one target handle and eight resource handles. With Pack = 1 there is no
/// padding, so msgBase.size comes out as the size of MsgBase plus 8 + 8 × 8 = 72 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Enchant
{
    public MsgBase msgBase;
    public long enchant_card;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public long[] resource_card;
    public CS_Enchant()
    {
        // The header is filled at construction, so the request only needs its payload set before
        // sending. Marshal.SizeOf measures the declared layout, using SizeConst for arrays rather
        // than the runtime array length.
        msgBase.msg = MSG_COMMAND.CS_ENCHANT;
        msgBase.size = Marshal.SizeOf(typeof(CS_Enchant));
        // Allocate exactly SizeConst elements, because the size already stored in the header
        // assumes 8 handles; unused slots keep the 0 that new long[8] fills in.
        resource_card = new long[8];
    }

    /// <summary>
    /// The arguments follow the declaration order, which is the order the marshalled size is
    /// computed from.
    /// </summary>
    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, enchant_card, resource_card);
    }
};

/// <summary>
/// Enchant result. After the header the body is 8 + 4 + 1 + 4 × 2 + 4 = 25 bytes, read strictly in
/// field order.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Enchant
{
    public MsgBase msgBase;

    public long enchanted_card;                 // 강화 받을 대상의 카드 HANDLE, 이 필드는 업데이트 후에 사라져야 하므로 0 값이 셋팅되면, 클라이언트는 UpdateCard 를 해주어야 함
    public int new_card;                        // 강화 받을 대상의 카드 INDEX
    public byte isnewcard;

    public ushort iPOWplusCnt;     // 파괴력 추가치 
    public ushort iTECplusCnt;     // 테크닉 추가치 
    public ushort iPHYplusCnt;     // 신체 능력 추가치 
    public ushort iSPDplusCnt;     // 스피드 추가치 

    public int deleted_card_count;              // 강화 소모된 카드 오피셜 WriteLog 표시됨

    public static object Parse(BinaryReader br)
    {
        SC_Enchant data = new SC_Enchant();

        data.msgBase = (MsgBase)MsgBase.Parse(br);
        data.enchanted_card = br.ReadInt64();
        data.new_card = br.ReadInt32();
        data.isnewcard = br.ReadByte();

        // The four stat increments are unsigned 16-bit values from 0 to 65535, read in POW, TEC,
        // PHY, SPD order.
        data.iPOWplusCnt = br.ReadUInt16();
        data.iTECplusCnt = br.ReadUInt16();
        data.iPHYplusCnt = br.ReadUInt16();
        data.iSPDplusCnt = br.ReadUInt16();
        data.deleted_card_count = br.ReadInt32();

        return data;
    }
};

/// <summary>
/// Failure reply consisting of the header followed by a single 4-byte Int32.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_EnchantFail
{
    public MsgBase msgBase;
    public int what_the_fuck;
    public static object Parse(BinaryReader br)
    {
        SC_EnchantFail data = new SC_EnchantFail();

        data.msgBase = (MsgBase)MsgBase.Parse(br);
        data.what_the_fuck = br.ReadInt32();
        return data;
    }
};

/// <summary>
/// Experience update for one card, with a body of 8 + 4 × 4 = 24 bytes after the header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_UpdateCardExp
{
    public MsgBase msgBase;
    public long card_handle;    // 경험치를 받는 카드 handle-id
    public int earned_exp;      // 카드가 먹은 경험치
    public int current_exp;     // 경험치가 얼마큼 쌓여 있는지
    public int max_exp;         // 얼마의 경험치가 쌓여야 다음 레벨업을 하는지 (이 값은 클라이언트가 레벨 테이블을 가지고 있어야 함)
    public int current_level;   // 강화후 레벨 레벨이 오른 상태면 클라이언트는 레벨 팝업. OK를 누르면 카드 새로운 값으로 필드 업데이트. 서버측에서는 이 플래그(강화후 레벨이 새로 오른상태냐)를 가지고 있지 않음.
    // 서버측 코드는 경험치 주고 최대치를 넘었냐 안넘었냐로만 저장. 내부 데이터를 바꾸지 않은 상태로 경험치 먹이고..그 다음 경험치가 일제히 업데이트된 카드를 보낸다.

    public static object Parse(BinaryReader br)
    {
        // Object initializer members are evaluated in written order, so these reads consume the
        // stream in exactly this sequence, and reordering the lines reorders the expected wire
        // format.
        return new SC_UpdateCardExp
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            card_handle = br.ReadInt64(),
            earned_exp = br.ReadInt32(),
            current_exp = br.ReadInt32(),
            max_exp = br.ReadInt32(),
            current_level = br.ReadInt32()
        };
    }
};

/// <summary>
/// Both balances are 64-bit, so the body is 16 bytes after the header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_UpdateMoney
{
    public MsgBase msgBase;
    public long gold;
    public long stone;

    public static object Parse(BinaryReader br)
    {
        return new SC_UpdateMoney
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            gold = br.ReadInt64(),
            stone = br.ReadInt64()
        };
    }
};

/// <summary>
/// Value-type entry of 12 bytes: an 8-byte card handle followed by a 4-byte unsigned cooldown.
/// Parse boxes the struct into object, so callers unbox it with a cast, as SC_UpdateManager does.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct Manager    // 대장 스킬을 사용하는 카드의 정보
{
    public long manager_card_handle;
    public uint remain_cooltime;    // 종료 시각이 아니라 남은 시간
    public static object Parse(BinaryReader br)
    {
        Manager data = new Manager();
        data.manager_card_handle = br.ReadInt64();
        data.remain_cooltime = br.ReadUInt32();
        return data;
    }
};

/// <summary>
/// Sends three manager card handles, 3 × 8 = 24 bytes after the header, with any unset slot left at
/// 0.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_UpdateManager
{
    public MsgBase msgBase;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public long[] manager_card;
    public CS_UpdateManager()
    {
        msgBase.msg = MSG_COMMAND.CS_UPDATE_MANAGER;
        msgBase.size = Marshal.SizeOf(typeof(CS_UpdateManager));
        manager_card = new long[3];
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, manager_card);
    }
};

/// <summary>
/// The reply always carries three Manager entries of 12 bytes each, 36 bytes after the header, read
/// in slot order.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_UpdateManager
{
    public MsgBase msgBase;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public Manager[] updated_manager;

    public static object Parse(BinaryReader br)
    {
        SC_UpdateManager data = new SC_UpdateManager();

        data.msgBase = (MsgBase)MsgBase.Parse(br);
        data.updated_manager = new Manager[3];
        for (int i = 0; i < data.updated_manager.Length; i++)
        {
            // Each Manager.Parse call consumes the next 12 bytes, so entry i starts 12 × i bytes
            // past the header; for example, entry 2 starts at byte 24.
            Manager cardInfo = (Manager)Manager.Parse(br);
            data.updated_manager[i] = cardInfo;
        }
        return data;
    }
};

/// <summary>
/// Skill request identified only by a card handle, so the packed size is the header plus 8 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_UseSkill
{
    public MsgBase msgBase;

    public long card_handle;
    public CS_UseSkill()
    {
        msgBase.msg = MSG_COMMAND.CS_USE_SKILL;
        msgBase.size = Marshal.SizeOf(typeof(CS_UseSkill));
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, card_handle);
    }
};

/// <summary>
/// Skill reply whose body is 8 + 4 + 4 + 4 = 20 bytes, with the cooldown read as an unsigned Int32.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_UseSkill
{
    public MsgBase msgBase;

    public long card_handle;
    public int skill_id;
    public int skill_level;
    public uint remain_cooltime;
    public static object Parse(BinaryReader br)
    {
        return new SC_UseSkill
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            card_handle = br.ReadInt64(),
            skill_id = br.ReadInt32(),
            skill_level = br.ReadInt32(),
            remain_cooltime = br.ReadUInt32()
        };
    }
};


/// <summary>
/// Skill failure whose body is 8 + 4 + 4 = 16 bytes after the header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_UseSkillFail
{
    public MsgBase msgBase;

    public long card_handle;
    public int skill_id;
    public int fail_reason;

    public static object Parse(BinaryReader br)
    {
        return new SC_UseSkillFail
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            card_handle = br.ReadInt64(),
            skill_id = br.ReadInt32(),
            fail_reason = br.ReadInt32()
        };
    }
};


/// <summary>
/// Both maxima come first here, then the current values. SC_RequestSTSP reads the same six Int32
/// values in a different order (stamina, max stamina, spirit, max spirit), so the two parsers
/// cannot be swapped.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_UpdateSTSP
{
    public MsgBase msgBase;
    public int max_stamina;
    public int max_spirit;

    public int stamina;
    public int spirit;
    public int stamimna_remain_next_refill_time;
    public int spirit_remain_next_refill_time;

    public static object Parse(BinaryReader br)
    {
        return new SC_UpdateSTSP
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            max_stamina = br.ReadInt32(),
            max_spirit = br.ReadInt32(),

            stamina = br.ReadInt32(),
            spirit = br.ReadInt32(),
            stamimna_remain_next_refill_time = br.ReadInt32(),
            spirit_remain_next_refill_time = br.ReadInt32()
        };
    }
};


/// <summary>
/// Body is 4 + 4 + 4 + 1 + 4 = 17 bytes. The single reward_type byte sits between Int32 fields
/// without padding because of Pack = 1.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_MissionReward
{
    public MsgBase msgBase;
    public int match_id;
    public int mission_id;
    public int index;
    public byte reward_type;    // 1 STONE, 2 CARD, 3 stamina 4: spirit
    public int reward_value;    // card_id or stone cnt or stamina amount or spirit amount.. 노강화

    public static object Parse(BinaryReader br)
    {
        return new SC_MissionReward
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            match_id = br.ReadInt32(),
            mission_id = br.ReadInt32(),
            index = br.ReadInt32(),
            reward_type = br.ReadByte(),
            reward_value = br.ReadInt32()
        };
    }
};

/// <summary>
/// The handle array is always 12 long, 96 bytes, regardless of how many cards are sold; unused
/// slots keep the 0 that new long[12] fills in.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_SellCard
{
    public MsgBase msgBase;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
    public long[] sell_card_handle;
    public CS_SellCard()
    {
        msgBase.msg = MSG_COMMAND.CS_SELL_CARD;
        msgBase.size = Marshal.SizeOf(typeof(CS_SellCard));
        sell_card_handle = new long[12];
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, sell_card_handle);
    }
};

/// <summary>
/// Sale reply with two Int32 values, 8 bytes after the header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_SellCard
{
    public MsgBase msgBase;

    public int price;               // GOLD 추가치
    public int selled_card_count;

    public static object Parse(BinaryReader br)
    {
        return new SC_SellCard
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            price = br.ReadInt32(),
            selled_card_count = br.ReadInt32()
        };
    }
};

/// <summary>
/// Evolution request with one original handle and four material handles, 8 + 4 × 8 = 40 bytes after
/// the header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Evolution
{
    public MsgBase msgBase;
    public long original_card_handle;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public long[] material_card_handle;
    public CS_Evolution()
    {
        msgBase.msg = MSG_COMMAND.CS_EVOLUTION;
        msgBase.size = Marshal.SizeOf(typeof(CS_Evolution));
        material_card_handle = new long[4];
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, original_card_handle, material_card_handle);
    }
};

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Evolution
{
    public MsgBase msgBase;
    public int price;           // GOLD 추가치
    public BasicCard original_card;
    public BasicCard replaced_card;
    public byte isnewcard;

    public int removed_card_count;      // 진화 소모된 카드 오피셜 WriteLog 표시됨

    /// <summary>
    /// The two BasicCard.Parse calls run back to back, the original before the replacement, so the
    /// price, both cards, the flag byte and the count must arrive in exactly that order.
    /// </summary>
    public static object Parse(BinaryReader br)
    {
        return new SC_Evolution
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            price = br.ReadInt32(),
            original_card = (BasicCard)BasicCard.Parse(br),
            replaced_card = (BasicCard)BasicCard.Parse(br),

            isnewcard = br.ReadByte(),

            removed_card_count = br.ReadInt32()
        };
    }
};

/// <summary>
/// Failure reply consisting of the header and one Int32 reason.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_EvolutionFail
{
    public MsgBase msgBase;
    public int fail_reason;
    public static object Parse(BinaryReader br)
    {
        return new SC_EvolutionFail
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            fail_reason = br.ReadInt32()
        };
    }
};


/// <summary>
/// Login request made of fixed-width byte buffers. With isGuest marshalled as one byte and no
/// padding, the body is 16+16+30+4+1+1+3+4+1+60+100+16+20+60+50 = 382 bytes after the header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_DummyLogin
{
    public MsgBase msgBase;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
    public byte[] szID;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
    public byte[] szDID;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
    public byte[] szSessionKey;     // GameID(1) + SessionID(28) + RefImgNo(1)
    public int game_index;      // user_info_data.game_index
    public byte game_language;  // user_info_data.game_language
    /// <summary>
    /// Without UnmanagedType.I1 a bool field marshals as a 4-byte Win32 BOOL, which would add 3
    /// bytes to Marshal.SizeOf and shift every later field.
    /// </summary>
    [MarshalAs(UnmanagedType.I1)]
    public bool isGuest;        // false

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public byte[] szCountry;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public byte[] szLanguage;
    public byte nMarket;            // emMark
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
    public byte[] szModel;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
    public byte[] szOS;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
    public byte[] szGame_Ver;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
    public byte[] szHubID;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
    public byte[] szEmail;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
    public byte[] szMacAddr;

    /// <summary>
    /// Every buffer is created zero-filled at its SizeConst length, so any text placed into one
    /// must fit that width, and bytes left unwritten stay 0.
    /// </summary>
    public CS_DummyLogin()
    {
        msgBase.msg = MSG_COMMAND.CS_DUMMY_LOGIN;
        msgBase.size = Marshal.SizeOf(typeof(CS_DummyLogin));
        szID = new byte[16];
        szDID = new byte[16];
        // 28 + 1 + 1 = 30 matches SizeConst, sized for the three parts named in the field's
        // comment.
        szSessionKey = new byte[28 + 1 + 1];
        szCountry = new byte[3];
        szLanguage = new byte[4];
        szModel = new byte[60];
        szOS = new byte[100];
        szGame_Ver = new byte[16];
        szHubID = new byte[20];
        szEmail = new byte[60];
        szMacAddr = new byte[50];
    }

    /// <summary>
    /// The argument list mirrors the declaration order field for field, which the 382-byte layout
    /// depends on.
    /// </summary>
    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, szID, szDID, szSessionKey,
            game_index, game_language, isGuest,
            szCountry, szLanguage, nMarket, szModel, szOS, szGame_Ver, szHubID, szEmail, szMacAddr);
    }
};

/// <summary>
/// Login reply. After the header it reads 16 id bytes and then two single-byte codes, 18 bytes in
/// all.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_DummyLogin
{
    public MsgBase msgBase;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
    public byte[] szID;
    public byte error_code;     // emLoginFailCode
    public byte result;         // emGuildConfirmCode
    public static object Parse(BinaryReader br)
    {
        return new SC_DummyLogin
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            szID = br.ReadBytes(16),
            error_code = br.ReadByte(),
            result = br.ReadByte()
        };
    }
};

/// <summary>
/// Header-only request: the packed size equals the size of MsgBase alone, and WriteArray sends
/// nothing else.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_RequestSTSP
{
    public MsgBase msgBase;
    public CS_RequestSTSP()
    {
        msgBase.msg = MSG_COMMAND.CS_REQUEST_STSP;
        msgBase.size = Marshal.SizeOf(typeof(CS_RequestSTSP));
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase);
    }
};

/// <summary>
/// Reads stamina and its maximum as a pair, then spirit and its maximum, then the two refill times,
/// 24 bytes after the header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_RequestSTSP
{
    public MsgBase msgBase;
    public int stamina;
    public int max_stamina;
    public int spirit;
    public int max_spirit;
    public int stamimna_remain_next_refill_time;
    public int spirit_remain_next_refill_time;
    public static object Parse(BinaryReader br)
    {
        return new SC_RequestSTSP
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            stamina = br.ReadInt32(),
            max_stamina = br.ReadInt32(),
            spirit = br.ReadInt32(),
            max_spirit = br.ReadInt32(),
            stamimna_remain_next_refill_time = br.ReadInt32(),
            spirit_remain_next_refill_time = br.ReadInt32()
        };
    }
};

/// <summary>
/// Failure reply with an Int32 match id and a one-byte reason, 5 bytes after the header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_MatchStartFail
{
    public MsgBase msgBase;
    public int match_id;
    public byte reason;       // 1 - 스테미나 모자람
    public static object Parse(BinaryReader br)
    {
        return new SC_MatchStartFail
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            match_id = br.ReadInt32(),
            reason = br.ReadByte()
        };
    }
};

/// <summary>
/// Carries a 20-byte command id and five Int32 arguments, 40 bytes after the header; argument slots
/// that are never set stay 0.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Cheat
{
    public MsgBase msgBase;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
    public byte[] cheat_id;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public int[] v;
    public CS_Cheat()
    {
        msgBase.msg = MSG_COMMAND.CS_CHEAT;
        msgBase.size = Marshal.SizeOf(typeof(CS_Cheat));
        cheat_id = new byte[20];
        v = new int[5];
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, cheat_id, v);
    }
};

/// <summary>
/// Mission reward request with two Int32 fields, 8 bytes after the header, match id first.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_MissionReward
{
    public MsgBase msgBase;

    public int match_id;        // SC_MatchStart 의 match_id 값
    public int mission_index;   // SC_MatchStart 의 index 값
    public CS_MissionReward()
    {
        msgBase.msg = MSG_COMMAND.CS_MISSION_REWARD;
        msgBase.size = Marshal.SizeOf(typeof(CS_MissionReward));
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, match_id, mission_index);
    }
};

/// <summary>
/// Failure reply with three Int32 values, 12 bytes after the header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_MissionRewardFail
{
    public MsgBase msgBase;
    public int match_id;    // SC_MatchStart 의 match_id 값
    public int index;  // SC_MatchStart 의 index 값
    public int fail_reason;
    public static object Parse(BinaryReader br)
    {
        return new SC_MissionRewardFail
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            match_id = br.ReadInt32(),
            index = br.ReadInt32(),
            fail_reason = br.ReadInt32()
        };
    }
};

/// <summary>
/// Wraps one BasicSpecialMatch that is read directly after the header; its width is determined by
/// its own Parse.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_SpecialMatch
{
    public MsgBase msgBase;
    public BasicSpecialMatch updated_match;
    public static object Parse(BinaryReader br)
    {
        return new SC_SpecialMatch
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            updated_match = (BasicSpecialMatch)BasicSpecialMatch.Parse(br)
        };
    }
};



[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_AllSpecialMatch
{
    public MsgBase msgBase;
    public int match_count;
    
    /// <summary>
    /// Parse reads only the header and match_count and returns with the reader positioned right
    /// after the count. Nothing here reads per-match entries.
    /// </summary>
    public static object Parse(BinaryReader br)
    {
        SC_AllSpecialMatch data = new SC_AllSpecialMatch();
        data.msgBase = (MsgBase)MsgBase.Parse(br);
        data.match_count = br.ReadInt32();

        return data;
    }
};

/// <summary>
/// Header-only request whose packed size equals the size of MsgBase.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_RefreshSpecialMatch
{
    public MsgBase msgBase;
    
    public CS_RefreshSpecialMatch()
    {
        msgBase.msg = MSG_COMMAND.CS_REFRESH_SPECIAL_MATCH;
        msgBase.size = Marshal.SizeOf(typeof(CS_RefreshSpecialMatch));
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase);
    }
};

// 스폰서 임무 구조체 시작.
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class BasicSponsorMission
{
    public int sponsor_id;                  // 사용중인 스폰서 ID (0 이면 스폰서 없음)

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
    public byte[] status;                  // 스폰서 임무 받았는지 안받았는지, 달성여부 체크 필요  (status. 0 일때는 보상 안받음, 1일때는 보상 받음, 2 일때는 보상 가능 상태, 3 일때는 보상 완료)

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
    public int[] val;                      // 스폰서 임무 달성 카운틸

    /// <summary>
    /// The empty constructor leaves status and val null, and only Parse allocates them.
    /// </summary>
    public BasicSponsorMission()
    {
    }

    /// <summary>
    /// Fixed 94-byte block with no header of its own: a 4-byte sponsor id, 18 status bytes, then 18
    /// Int32 counters (72 bytes). It is embedded twice in SC_SponsorList and once in
    /// SC_SponsorChange, so its size shifts everything read after it.
    /// </summary>
    public static object Parse(BinaryReader br)
    {
        BasicSponsorMission data = new BasicSponsorMission();
        data.sponsor_id = br.ReadInt32();
        data.status = br.ReadBytes(18);
        // val is allocated at 18 to match SizeConst, and entry i is read 22 + 4 × i bytes into the
        // block; for example, entry 17 starts at byte 90.
        data.val = new int[18];
        for (int i = 0; i < data.val.Length; i++)
        {
            data.val[i] = br.ReadInt32();
        }
        return data;
    }
};

/// <summary>
/// Header-only request that sends only the command code and size.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_SponsorList
{
    public MsgBase msgBase;
    public CS_SponsorList()
    {
        msgBase.msg = MSG_COMMAND.CS_SPONSOR_LIST;
        msgBase.size = Marshal.SizeOf(typeof(CS_SponsorList));
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase);
    }
};

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_SponsorList
{
    public MsgBase msgBase;
    public BasicSponsorMission daily;               // 일일 미션의 현황
    public BasicSponsorMission season;                // 시즌 미션 현황
    public int season_remain_second;
    public int season_total_second;
    /// <summary>
    /// Body is two 94-byte mission blocks, daily then season, followed by two Int32 second counts,
    /// 196 bytes after the header.
    /// </summary>
    public static object Parse(BinaryReader br)
    {
        return new SC_SponsorList
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            daily = (BasicSponsorMission)BasicSponsorMission.Parse(br),
            season = (BasicSponsorMission)BasicSponsorMission.Parse(br),
            season_remain_second = br.ReadInt32(),
            season_total_second = br.ReadInt32()
        };
    }
};

/// <summary>
/// Change request with two Int32 ids, 8 bytes after the header, the new id written before the old
/// one.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_SponsorChange
{
    public MsgBase msgBase;
    public int sponsor_id;
    public int old_sponsor_id;
    public CS_SponsorChange()
    {
        msgBase.msg = MSG_COMMAND.CS_SPONSOR_CHANGE;
        msgBase.size = Marshal.SizeOf(typeof(CS_SponsorChange));
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, sponsor_id, old_sponsor_id);
    }
};

/// <summary>
/// Reply holding one 94-byte mission block read directly after the header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_SponsorChange
{
    public MsgBase msgBase;
    public BasicSponsorMission using_sponsor;
    public static object Parse(BinaryReader br)
    {
        return new SC_SponsorChange
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            using_sponsor = (BasicSponsorMission)BasicSponsorMission.Parse(br)
        };
    }
};

/// <summary>
/// Failure reply with a single byte after the header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_SponsorChangeFail
{
    public MsgBase msgBase;
    public byte error_code; // ENUM_SPONSOR_CHANGE_FAIL
    public static object Parse(BinaryReader br)
    {
        return new SC_SponsorChangeFail
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            error_code = br.ReadByte()
        };
    }
};

/// <summary>
/// Add request carrying one Int32 sponsor id, 4 bytes after the header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_SponsorAdd
{
    public MsgBase msgBase;
    public int sponsor_id;
    public CS_SponsorAdd()
    {
        msgBase.msg = MSG_COMMAND.CS_SPONSOR_ADD;
        msgBase.size = Marshal.SizeOf(typeof(CS_SponsorAdd));
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, sponsor_id);
    }
};

/// <summary>
/// Add reply with a single return byte after the header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_SponsorAdd
{
    public MsgBase msgBase;
    public byte return_code;                // ENUM_SPONSOR_ADD_FAIL
    public static object Parse(BinaryReader br)
    {
        return new SC_SponsorAdd
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            return_code = br.ReadByte()
        };
    }
};

/// <summary>
/// Reward request with two Int32 values, sponsor id then index, 8 bytes after the header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_SponsorMissionReward
{
    public MsgBase msgBase;
    public int sponsor_id;
    public int index;
    public CS_SponsorMissionReward()
    {
        msgBase.msg = MSG_COMMAND.CS_SPONSOR_MISSION_REWARD;
        msgBase.size = Marshal.SizeOf(typeof(CS_SponsorMissionReward));
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase, sponsor_id, index);
    }
};

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_SponsorMissionReward
{
    public MsgBase msgBase;
    public int sponsor_id;
    public int index;
    public byte reward_type;    // 1 STONE, 2 CARD, 3 stamina 4: spirit
    public int reward_value;    // card_id or stone cnt or stamina amount or spirit amount.. 노강화
    /// <summary>
    /// Body is 4 + 4 + 1 + 4 = 13 bytes, with the reward type as one unpadded byte between Int32
    /// fields.
    /// </summary>
    public static object Parse(BinaryReader br)
    {
        return new SC_SponsorMissionReward
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            sponsor_id = br.ReadInt32(),
            index = br.ReadInt32(),
            reward_type = br.ReadByte(),
            reward_value = br.ReadInt32()
        };
    }
};

/// <summary>
/// Failure reply with three Int32 values, 12 bytes after the header.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_SponsorMissionRewardFail
{
    public MsgBase msgBase;
    public int sponsor_id;
    public int index;
    public int fail_reason;
    public static object Parse(BinaryReader br)
    {
        return new SC_SponsorMissionRewardFail
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            sponsor_id = br.ReadInt32(),
            index = br.ReadInt32(),
            fail_reason = br.ReadInt32()
        };
    }
};
// 스폰서 임무 구조체 끝.


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class BasicChainMission
{
    public int mission_id;      // table_chain_mission.id
    public byte status;         // 0 CLEAR, 1 SUCCESS, 2 REWARD
    public int val;             // 현재 진행상황(총 필요한 진행상황아님), 스폰서임무랑 같이 보임

    /// <summary>
    /// Nine-byte record with no header: an Int32 id, a status byte and an Int32 progress value,
    /// read in that order.
    /// </summary>
    public static object Parse(BinaryReader br)
    {
        return new BasicChainMission
        {
            mission_id = br.ReadInt32(),
            status = br.ReadByte(),
            val = br.ReadInt32()
        };
    }
};

/// <summary>
/// Header-only request whose packed size equals the size of MsgBase.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_ChainMissionList
{
    public MsgBase msgBase;
    public CS_ChainMissionList()
    {
        msgBase.msg = MSG_COMMAND.CS_CHAIN_MISSION_LIST;
        msgBase.size = Marshal.SizeOf(typeof(CS_ChainMissionList));
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw, msgBase);
    }
};

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_ChainMissionList
{
    public MsgBase msgBase;
    public int chain_mission_count;

    /// <summary>
    /// Parse reads only the header and chain_mission_count, leaving the reader positioned right
    /// after the count; no BasicChainMission records are read here.
    /// </summary>
    public static object Parse(BinaryReader br)
    {
        return new SC_ChainMissionList
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            chain_mission_count = br.ReadInt32()
        };
    }
};
