using System.Runtime.InteropServices;
using System.IO;

/// <summary>
/// 아이템정보
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class BasicItem
{
	//시리얼 ID, -1 << 존재하지 않는 슬롯
	public	long sid;
	//테이블 ID
	public	int id;
	//추가 경험치 : 예전에는 강화에 사용된 카드의 ID로 데이터 집적을 하였으나, 인벤토리에 카드ID로 PK걸어서 기존 아이템을 날려버려 강화데이터 필드를 추가 하였습니다. 
	public	int exp;

	/// <summary>
	/// The layout is 8-byte sid, 4-byte id, 4-byte exp: 16 bytes with no header. A sid of -1 marks
	/// an empty slot.
	/// </summary>
	public static object Parse(BinaryReader br)
	{
		BasicItem ret = new BasicItem();
		ret.sid = br.ReadInt64();
		ret.id = br.ReadInt32();
		ret.exp = br.ReadInt32();
        return ret;
	}
}
