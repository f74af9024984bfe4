/*
 * Globe refill request with only a header. The constructor sets its command and size, and
 * WriteArray writes just that header.
 */
using System.Runtime.InteropServices;
using System.IO;

// 전장볼(globe) 충전 요청 (헤더만)
[StructLayout(LayoutKind.Sequential, Pack =1)]
public class CS_ShopGlobe
{
	public MsgBase msgBase = new MsgBase();
	
	public CS_ShopGlobe ()
	{
		msgBase.msg = MSG_COMMAND.CS_SHOP_GLOBE;
		msgBase.size = Marshal.SizeOf(typeof(CS_ShopGlobe));
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields( bw, msgBase
		                          );
	}
}
