// Stand-in for Unity's engine API (UnityEngine.Screen, a fixed screen with no device); not Unity.

namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}
}
