// Stand-in for Unity's engine API (UnityEngine.Input, no device: no pointer moves and no key goes down); not Unity.

namespace UnityEngine
{
	public static class Input
	{
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static bool GetKeyDown(KeyCode key) { return false; }
	}
}
