// Stand-in for Unity's engine API (UnityEngine.SystemInfo, plain values of this machine); not Unity.

namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceModel { get { return "PC"; } }
		// Short, like Unity's "Android OS 4.4.2 / API-19": the login packet keeps 100 bytes for it.
		public static string operatingSystem { get { return System.Environment.OSVersion.ToString(); } }
	}
}
