// Stand-in for Unity's engine API (UnityEngine.Random, seedable); not Unity.

namespace UnityEngine
{
	public static class Random
	{
		static int s_seed;
		static System.Random s_rng = new System.Random(0);

		public static int seed
		{
			get { return s_seed; }
			set { s_seed = value; s_rng = new System.Random(value); }
		}

		// [min, max): max is excluded; an empty range gives min.
		public static int Range(int min, int max) { return min < max ? s_rng.Next(min, max) : min; }
		// [min, max]: both ends included.
		public static float Range(float min, float max) { return min + (max - min) * value; }
		public static float value { get { return (float)s_rng.Next(0, 0x1000001) / 0x1000000; } }

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1f);
				return v;
			}
		}
	}
}
