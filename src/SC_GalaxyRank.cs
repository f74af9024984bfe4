using System.Runtime.InteropServices;
using System.IO;

// 랭킹 페이지
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_GalaxyRank
{
	public	MsgBase msgBase = new MsgBase();
	//내 순위
	public	int my_rank;
	//현재 페이지 (1부터)
	public	int current_page;
	//전체 페이지 수
	public	int max_page;
	//0 전체, 1 도전자, 2 상위권
	public	byte type;
	//페이지 유저 리스트 (rank 0 << 빈 줄)
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public	GalaxyRank[]	ranker = new GalaxyRank[5];

	public static object Parse(BinaryReader br)
	{
		SC_GalaxyRank ret = new SC_GalaxyRank();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		ret.my_rank = br.ReadInt32();
		ret.current_page = br.ReadInt32();
		ret.max_page = br.ReadInt32();
		ret.type = br.ReadByte();
		for(int i=0; i<ret.ranker.Length; ++i)
			ret.ranker[i] = (GalaxyRank)GalaxyRank.Parse(br);
        return ret;
	}
}

//////////////////////////
//랭커 정보
[StructLayout(LayoutKind.Sequential, Pack =1)]
public struct GalaxyRank
{
	public	int 			rank;		//순위, 0 << 빈 줄
	public	long 			score;		//PVP 점수
	//닉네임
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
	public	byte []			nickname;
	public	int 			ace_card;	//ACE카드 ID
	//국가 코드(Ascii)(EN, US, KR 등)
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
	public	byte []			country;

	public static object Parse(BinaryReader br)
	{
		GalaxyRank ret = new GalaxyRank();
		ret.rank = br.ReadInt32();
		ret.score = br.ReadInt64();
		ret.nickname = br.ReadBytes(40);
		ret.ace_card = br.ReadInt32();
		ret.country = br.ReadBytes(3);
        return ret;
	}
};
