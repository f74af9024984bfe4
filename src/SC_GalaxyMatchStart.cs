using System.Runtime.InteropServices;
using System.IO;

[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_GalaxyMatchStart
{
	public	MsgBase msgBase = new MsgBase();
	//전장스타는 서버에서 수정가능합니다.(승리시 주어야할 전장스타의 양) - 플레이하며 받아갈수 있는 보상에 대한 정보
	public	int if_you_win_you_will_get_this_spirit_stone;
	/// <summary>
	/// The value 0x10 means there are not enough battle stars.
	/// </summary>
	public	byte 		error_code; //전장스타 부족 :0x10

	public static object Parse(BinaryReader br)
	{
		SC_GalaxyMatchStart ret = new SC_GalaxyMatchStart();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		// The reward amount comes before the error code.
		ret.if_you_win_you_will_get_this_spirit_stone = br.ReadInt32();
		ret.error_code = br.ReadByte();
        return ret;
	}
}
