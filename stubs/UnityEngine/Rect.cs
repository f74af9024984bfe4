// Stand-in for Unity's engine API (UnityEngine.Rect, with Unity 4's left/top); not Unity.

namespace UnityEngine
{
	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float left, float top, float width, float height) { x = left; y = top; this.width = width; this.height = height; }
		/// <summary>
		/// xMin, yMin, xMax and yMax are read-only here; Unity's can also be set, moving that edge.
		/// </summary>
		public float xMin { get { return x; } }
		public float yMin { get { return y; } }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }
		public float left { get { return x; } }
		public float top { get { return y; } }
		public override string ToString() { return string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height); }
	}
}
