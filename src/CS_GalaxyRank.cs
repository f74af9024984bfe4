/*
 * Request for a ranking page. The constructor fills in the header, and WriteArray writes it
 * followed by page and type.
 */
using System.Runtime.InteropServices;
using System.IO;

// 랭킹 페이지 요청
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class CS_GalaxyRank
{
	public MsgBase msgBase = new MsgBase();
	//페이지 (1부터)
	public byte 	page;
	//0 전체, 1 도전자, 2 상위권
	public byte 	type;
	
	public CS_GalaxyRank ()
	{
		msgBase.msg = MSG_COMMAND.CS_GALAXY_RANK;
		msgBase.size = Marshal.SizeOf(typeof(CS_GalaxyRank));
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		// With Pack = 1 the two byte fields follow the header with no padding, which matches the
		// size set in the constructor.
		CNetConverter.WriteFields( bw, msgBase
		                          ,page
		                          ,type
		                          );
	}
}
