// Stand-in for Unity's engine API (UnityEngine.Ray, RaycastHit, Physics, Keyframe, AnimationCurve, Handheld:
// values and services with no device and no physics scene); not Unity.

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		// No physics scene: nothing is ever hit.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = default(RaycastHit); return false; }
	}

	public static class Handheld
	{
		public static void Vibrate() { }
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}
	}

	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		// Cubic Hermite between the keys around time; clamped outside them.
		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0f;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; ++i)
			{
				Keyframe a = keys[i - 1], b = keys[i];
				if (time > b.time) continue;
				float dt = b.time - a.time, t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
				return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * dt * a.outTangent
					+ (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * dt * b.inTangent;
			}
			return keys[keys.Length - 1].value;
		}
	}
}
