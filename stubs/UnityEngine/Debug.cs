// Stand-in for Unity's engine API (UnityEngine.Debug, to standard error); not Unity.
using System;

namespace UnityEngine
{
	public enum LogType { Error, Assert, Warning, Log, Exception }
	public delegate void LogCallback(string condition, string stackTrace, LogType type);

	public static class Debug
	{
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }

		/// <summary>
		/// Unlike Unity, only errors, not plain logs, reach the log callback.
		/// </summary>
		public static void Log(object message) { Console.Error.WriteLine(Text(message)); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogError(object message)
		{
			Console.Error.WriteLine("Error: " + Text(message));
			Application.s_LogCallback?.Invoke(Text(message), "", LogType.Error);
		}
	}
}
