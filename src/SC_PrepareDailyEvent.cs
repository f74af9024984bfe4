using System.Runtime.InteropServices;
using System.IO;

// 데일리 이벤트(출석) 준비
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_PrepareDailyEvent
{
	public	MsgBase msgBase = new MsgBase();
	//오늘 순번 (1부터)
	public	int turn;
	//데일리 이벤트 타입 (DailyEvent 테이블)
	public	byte using_resource;

	public static object Parse(BinaryReader br)
	{
		SC_PrepareDailyEvent ret = new SC_PrepareDailyEvent();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		ret.turn = br.ReadInt32();
		ret.using_resource = br.ReadByte();
        return ret;
	}
}
