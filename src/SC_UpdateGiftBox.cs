using System.Runtime.InteropServices;
using System.IO;

// 선물상자 정보 갱신
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_UpdateGiftBox
{
	public	MsgBase msgBase = new MsgBase();
	//남은 횟수
	public	int remain_count;
	//다음 상자까지 남은 시간(초)
	public	uint remain_second;
	//오늘 받은 보상 (type 0 << 목록 끝)
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public	byte[] type = new byte[5];
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public	int[] value = new int[5];

	public static object Parse(BinaryReader br)
	{
		SC_UpdateGiftBox ret = new SC_UpdateGiftBox();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		ret.remain_count = br.ReadInt32();
		ret.remain_second = br.ReadUInt32();
		ret.type = br.ReadBytes(5);
		for(int i=0; i<ret.value.Length; ++i)
			ret.value[i] = br.ReadInt32();
        return ret;
	}
}
