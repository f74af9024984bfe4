// Stand-in for Unity's engine API (UnityEngine.Mathf); not Unity.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Ceil(float f) { return (float)Math.Ceiling(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int i) { return Math.Abs(i); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static int Max(params int[] values)
		{
			int m = values.Length > 0 ? values[0] : 0;
			foreach (int v in values) if (v > m) m = v;
			return m;
		}
		public static float Clamp(float v, float min, float max) { return v < min ? min : (v > max ? max : v); }
		public static int Clamp(int v, int min, int max) { return v < min ? min : (v > max ? max : v); }
		public static float Clamp01(float v) { return Clamp(v, 0f, 1f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	}
}
