using System.Runtime.InteropServices;
using System.IO;

[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_GalaxyMatchTarget
{
	public	MsgBase msgBase = new MsgBase();
	//기물 카드 상대방 미가공(11장의 카드중 ACE(1장) + 나머지 카드(10장) 중 6장을 랜덤으로 뽑아서 데이터를 만듭니다. 가진 카드가 6장이 안되면 가진만큼 가지고 옵니다.
	public	byte 			target_ace_index;	//상대의 에이스카드 인덱스
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
	public	BasicCard[]		Card = new BasicCard[11];

	public static object Parse(BinaryReader br)
	{
		SC_GalaxyMatchTarget ret = new SC_GalaxyMatchTarget();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		// The ace index is a single byte that comes before the cards.
		ret.target_ace_index = br.ReadByte();
		// All 11 cards are always read. When the opponent has fewer than 6 others, the unused
		// entries are still on the wire.
		ret.Card = new BasicCard[11];
		for(int i=0; i<ret.Card.Length; ++i)
			ret.Card[i] = (BasicCard)BasicCard.Parse(br);
        return ret;
	}
};
