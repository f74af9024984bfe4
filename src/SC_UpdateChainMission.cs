/*
 * Parses a chain mission status update: the header, a 4-byte chain_mission_id, then one status
 * byte, 5 bytes of body in all.
 */
using System.Runtime.InteropServices;
using System.IO;

// 체인미션 완료 상황 갱신
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class SC_UpdateChainMission
{
	public	MsgBase msgBase = new MsgBase();
	public int chain_mission_id;
	public byte status;

	public static object Parse(BinaryReader br)
	{
		SC_UpdateChainMission ret = new SC_UpdateChainMission();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		ret.chain_mission_id = br.ReadInt32();
		ret.status = br.ReadByte();
        return ret;
	}
}
