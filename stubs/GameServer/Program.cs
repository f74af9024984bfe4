// Stand-in for the game server; not the real server.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace GameServerStandIn
{
	/// <summary>
	/// Listens for the client, cuts its stream into messages (6-byte header {ushort cmd, int size}, size counting
	/// the header) and runs the handler registered for each command. The area files (Login.cs, ...) register
	/// their handlers with On in their Register method, called from the constructor.
	/// </summary>
	public class Server
	{
		public const int DefaultPort = 16230;
		public static Action<string> Log = line => Console.WriteLine("[GameServer] " + line);

		public readonly MasterData Data;
		public readonly AccountStore Accounts;
		/// <summary>Every handler runs under this lock; a test that changes accounts while clients are connected takes it too.</summary>
		public readonly object Sync = new object();

		readonly Dictionary<MSG_COMMAND, Action<Session, byte[]>> m_Handlers = new Dictionary<MSG_COMMAND, Action<Session, byte[]>>();
		readonly List<Session> m_Sessions = new List<Session>();
		TcpListener m_Listener;

		public Server(string dbDir)
		{
			Data = new MasterData(dbDir);
			Accounts = new AccountStore(Data);
			Login.Register(this);
			Lobby.Register(this);
			TutorialProgress.Register(this);
			Social.Register(this);
			MatchPlay.Register(this);
			MissionPlay.Register(this);
			TransferMarket.Register(this);
			Cards.Register(this);
			Shop.Register(this);
			Gacha.Register(this);
			Colosseum.Register(this);
			Galaxy.Register(this);
			AllStar.Register(this);
		}

		public int Port { get { return ((IPEndPoint)m_Listener.LocalEndpoint).Port; } }

		/// <summary>Registers the handler of a client message T; without needsLogin it also runs before CS_Login.</summary>
		public void On<T>(MSG_COMMAND cmd, Action<Session, T> handler, bool needsLogin = true)
		{
			m_Handlers[cmd] = (session, frame) => {
				if (needsLogin && session.User == null) {
					Log(cmd + " before login, ignored");
					return;
				}
				int size = Marshal.SizeOf(typeof(T));
				if (frame.Length < size)
					Array.Resize(ref frame, size);
				handler(session, CNetConverter.ByteArrayToObject<T>(frame));
			};
		}

		/// <summary>Starts listening on 127.0.0.1:port (0 picks a free port) and accepting clients in the background.</summary>
		public void Start(int port = DefaultPort)
		{
			m_Listener = new TcpListener(IPAddress.Loopback, port);
			m_Listener.Start();
			Log("listening on 127.0.0.1:" + Port);
			new Thread(() => {
				try {
					while (true) {
						var session = new Session(this, m_Listener.AcceptTcpClient());
						lock (Sync)
							m_Sessions.Add(session);
						new Thread(session.Run) { IsBackground = true }.Start();
					}
				}
				catch (SocketException) { }
				catch (ObjectDisposedException) { }
			}) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			m_Listener.Stop();
			lock (Sync)
				foreach (Session session in m_Sessions.ToArray())
					session.Close();
		}

		internal void Dispatch(Session session, byte[] frame)
		{
			var cmd = (MSG_COMMAND)BitConverter.ToUInt16(frame, 0);
			Action<Session, byte[]> handler;
			lock (Sync) {
				if (!m_Handlers.TryGetValue(cmd, out handler)) {
					Log("not answered: " + cmd + " (" + frame.Length + " bytes)");
					return;
				}
				Log("<- " + cmd);
				try {
					handler(session, frame);
				}
				catch (Exception e) {
					Log(cmd + " failed: " + e);
				}
			}
		}

		internal void Closed(Session session)
		{
			lock (Sync) {
				m_Sessions.Remove(session);
				if (session.User != null && session.User.Session == session)
					session.User.Session = null;
			}
			Log("connection closed" + (session.User != null ? " (" + session.User.Id + ")" : ""));
		}

		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : DefaultPort;
			var server = new Server(args.Length > 1 ? args[1] : MasterData.FindDefaultDir());
			server.Start(port);
			Thread.Sleep(Timeout.Infinite);
		}
	}

	/// <summary>
	/// One client connection. Both directions go through this connection's own instance of the game's Cipher,
	/// reset with Init() as the client does on each new socket.
	/// </summary>
	public class Session
	{
		public readonly Server Server;
		/// <summary>The account this connection logged in as; null before CS_Login or after another login took the account.</summary>
		public User User;

		readonly TcpClient m_Client;
		readonly NetworkStream m_Stream;
		readonly Cipher m_Cipher;

		public Session(Server server, TcpClient client)
		{
			Server = server;
			m_Client = client;
			m_Client.NoDelay = true;
			m_Stream = client.GetStream();
			m_Cipher = new Cipher();
			m_Cipher.Init();
		}

		internal void Run()
		{
			byte[] chunk = new byte[65536];
			var data = new MemoryStream();
			try {
				int n;
				while ((n = m_Stream.Read(chunk, 0, chunk.Length)) > 0) {
					data.Write(m_Cipher.Decrypt(chunk, n, 0), 0, n);
					byte[] buf = data.ToArray();
					int off = 0;
					while (buf.Length - off >= 6) {
						int size = BitConverter.ToInt32(buf, off + 2);
						if (size < 6 || size > 65536) {
							Server.Log("bad message size " + size + ", closing");
							return;
						}
						if (buf.Length - off < size)
							break;
						byte[] frame = new byte[size];
						Buffer.BlockCopy(buf, off, frame, 0, size);
						Server.Dispatch(this, frame);
						off += size;
					}
					data = new MemoryStream();
					data.Write(buf, off, buf.Length - off);
				}
			}
			catch (IOException) { }
			catch (ObjectDisposedException) { }
			finally {
				Close();
				Server.Closed(this);
			}
		}

		/// <summary>
		/// Sends msg (a message class of the game) with the command and size written into its header, followed by
		/// its attached records (each a record class or struct of the game, or raw bytes).
		/// </summary>
		public void Send(MSG_COMMAND cmd, object msg, IEnumerable records = null)
		{
			var ms = new MemoryStream();
			ms.Write(CNetConverter.ObjectToByteArray(msg));
			if (records != null)
				foreach (object record in records)
					ms.Write(record as byte[] ?? CNetConverter.ObjectToByteArray(record));
			byte[] bytes = ms.ToArray();
			BitConverter.TryWriteBytes(bytes.AsSpan(0, 2), (ushort)cmd);
			BitConverter.TryWriteBytes(bytes.AsSpan(2, 4), bytes.Length);
			Server.Log("-> " + cmd + " (" + bytes.Length + " bytes)" + (User != null ? " to " + User.Id : ""));
			try {
				m_Stream.Write(m_Cipher.Encrypt(bytes));
			}
			catch (IOException) { }
			catch (ObjectDisposedException) { }
		}

		public void Close()
		{
			m_Client.Close();
		}
	}

	/// <summary>Helpers for the game's marshalled message classes.</summary>
	public static class Wire
	{
		/// <summary>A message or record of the game's type T, all zero, with every fixed array at its marshalled length.</summary>
		public static T New<T>()
		{
			return CNetConverter.ByteArrayToObject<T>(new byte[Marshal.SizeOf(typeof(T))]);
		}

		/// <summary>A fixed-width, NUL-padded UTF-8 field (ASCII text encodes the same).</summary>
		public static byte[] Bytes(string text, int width)
		{
			byte[] field = new byte[width];
			byte[] bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
			Buffer.BlockCopy(bytes, 0, field, 0, Math.Min(bytes.Length, width));
			return field;
		}

		/// <summary>The UTF-8 text of a fixed-width field, up to its first NUL.</summary>
		public static string Text(byte[] field)
		{
			int len = Array.IndexOf(field, (byte)0);
			return Encoding.UTF8.GetString(field, 0, len < 0 ? field.Length : len);
		}
	}
}
