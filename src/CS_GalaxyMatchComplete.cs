/*
 * Carries a finished galaxy match: target_sid, match_score, first_score and result follow the
 * header. WriteArray and Parse use the same field order, so a message written by one can be read
 * back by the other.
 */
using System.Runtime.InteropServices;
using System.IO;

[StructLayout(LayoutKind.Sequential, Pack =1)]
public class CS_GalaxyMatchComplete
{
	public MsgBase msgBase = new MsgBase();
	//GalaxySlot에서 받은 sid
	public int 	target_sid;
	//플레이어의 점수
	public int 	match_score;
	public uint		first_score;	//전투 저장 요구 사항 (더블 스코어 오류 방지용)
	//결과
	public byte 	result;
	
	public CS_GalaxyMatchComplete ()
	{
		msgBase.msg = MSG_COMMAND.CS_GALAXY_MATCH_COMPLETE;
		// With Pack=1 the body after msgBase is 4+4+4+1 = 13 bytes, with no padding before the
		// result byte.
		msgBase.size = Marshal.SizeOf(typeof(CS_GalaxyMatchComplete));
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields( bw, msgBase
		                          ,target_sid
		                          ,match_score
		                          ,first_score
		                          ,result
		                          );
	}
	
	/// <summary>
	/// Parse goes through the constructor, so msgBase first gets the constructor's command and
	/// size, then is replaced by the parsed header.
	/// </summary>
	public static object Parse(BinaryReader br)
	{
		CS_GalaxyMatchComplete ret = new CS_GalaxyMatchComplete();
		ret.msgBase = (MsgBase)MsgBase.Parse(br);
		ret.target_sid = br.ReadInt32();
		ret.match_score = br.ReadInt32();
		ret.first_score = br.ReadUInt32();
		ret.result = br.ReadByte();
		return ret;
	}
}
