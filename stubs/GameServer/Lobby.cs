// Stand-in for the game server; not the real server.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace GameServerStandIn
{
	/// <summary>The main lobby: CS_Display (the notice bubble's notices and news), CS_Review.</summary>
	public static class Lobby
	{
		/// <summary>The operator's notices: the lines of notices.txt beside the server (stubs/GameServer/), read at each request; none without it.</summary>
		public static string NoticeFile = Path.Combine(MasterData.FindDefaultDir(), "..", "..", "..", "stubs", "GameServer", "notices.txt");
		/// <summary>The operator's news lines, none until someone posts them.</summary>
		public static readonly List<string> News = new List<string>();

		public static void Register(Server server)
		{
			server.On<CS_Display>(MSG_COMMAND.CS_DISPLAY, OnDisplay);
			server.On<CS_Review>(MSG_COMMAND.CS_REVIEW, (s, msg) => s.Send(MSG_COMMAND.SC_REVIEW, Wire.New<SC_Review>()));
		}

		/// <summary>The lines as NoticeBubble.OnRecvDisplay splits them: each ends with the two characters "\.".</summary>
		static void OnDisplay(Session s, CS_Display msg)
		{
			IEnumerable<string> lines = File.Exists(NoticeFile) ? File.ReadAllLines(NoticeFile).Where(line => line.Trim().Length > 0) : new string[0];
			byte[] notices = Encoding.UTF8.GetBytes(string.Concat(lines.Select(line => line + @"\.")));
			byte[] news = Encoding.UTF8.GetBytes(string.Concat(News.ConvertAll(line => line + @"\.")));
			SC_Display reply = Wire.New<SC_Display>();
			reply.size_notice = notices.Length;
			reply.size_news = news.Length;
			reply.locale_code = msg.locale_code;
			s.Send(MSG_COMMAND.SC_DISPLAY, reply, new[] { notices, news });
		}
	}
}
