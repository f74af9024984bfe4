// Stand-in for NGUI 2.x (UITweener, TweenPosition, TweenAlpha, TweenScale, TweenRotation, TweenColor,
// TweenTransform), with the game's local additions (Play(), a settable tweenFactor, onPingPonged,
// pingPongCount with Style.PingPongLimitedCount, Method.EaseOutBack); not NGUI.
// A tween advances in Update by game time over its duration (after its delay) and samples its value;
// Once ends with onFinished, then eventReceiver.SendMessage(callWhenFinished), and disables itself.
// animationCurve is null unless a caller sets one (then the eased value goes through it).
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut, EaseOutBack }
	public enum Style { Once, Loop, PingPong, PingPongLimitedCount }
	public delegate void OnFinished(UITweener tween);

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public AnimationCurve animationCurve;
	public float delay;
	public float duration = 1f;
	// Round trips that a PingPongLimitedCount tween makes before it finishes.
	public int pingPongCount;
	public OnFinished onFinished;
	// Called each time a ping-pong tween turns back at its far end.
	public OnFinished onPingPonged;
	// A property, so that a placeholder does not get a blank receiver for it.
	public GameObject eventReceiver { get; set; }
	public string callWhenFinished;

	bool mStarted;
	float mStartTime;
	float mDuration;
	float mAmountPerDelta = 1f;
	float mFactor;
	int mPingPongs;

	public float amountPerDelta
	{
		get
		{
			if (mDuration != duration)
			{
				mDuration = duration;
				mAmountPerDelta = (duration > 0f ? 1f / duration : 1000f) * (mAmountPerDelta < 0f ? -1f : 1f);
			}
			return mAmountPerDelta;
		}
	}

	public float tweenFactor { get { return mFactor; } set { mFactor = Mathf.Clamp01(value); } }

	void Start() { Update(); }

	void Update()
	{
		if (!mStarted) { mStarted = true; mStartTime = Time.time + delay; }
		if (Time.time < mStartTime) return;

		mFactor += amountPerDelta * Time.deltaTime;

		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= (float)Math.Floor(mFactor);
		}
		else if (style != Style.Once)
		{
			if (mFactor > 1f)
			{
				mFactor = Mathf.Max(0f, 2f - mFactor);
				mAmountPerDelta = -mAmountPerDelta;
				if (onPingPonged != null) onPingPonged(this);
			}
			else if (mFactor < 0f)
			{
				if (style == Style.PingPongLimitedCount && ++mPingPongs >= pingPongCount) { Finish(0f); return; }
				mFactor = Mathf.Min(1f, -mFactor);
				mAmountPerDelta = -mAmountPerDelta;
			}
		}

		if (style == Style.Once && (mFactor > 1f || mFactor < 0f)) Finish(Mathf.Clamp01(mFactor));
		else Sample(mFactor, false);
	}

	void Finish(float factor)
	{
		mFactor = factor;
		Sample(mFactor, true);
		if (onFinished != null) onFinished(this);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		// A callback that played the tween again keeps it running.
		if (mFactor == 1f && mAmountPerDelta > 0f || mFactor == 0f && mAmountPerDelta < 0f) enabled = false;
	}

	public void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		switch (method)
		{
			case Method.EaseIn: val = 1f - Mathf.Cos(val * Mathf.PI * 0.5f); break;
			case Method.EaseOut: val = Mathf.Sin(val * Mathf.PI * 0.5f); break;
			case Method.EaseInOut: val = 0.5f - 0.5f * Mathf.Cos(val * Mathf.PI); break;
			case Method.BounceIn: val = Bounce(val); break;
			case Method.BounceOut: val = 1f - Bounce(1f - val); break;
			case Method.EaseOutBack: { float t = val - 1f; val = 1f + t * t * (2.70158f * t + 1.70158f); } break;
		}
		OnUpdate(animationCurve != null ? animationCurve.Evaluate(val) : val, isFinished);
	}

	// Rises to 1 in shrinking bounces.
	static float Bounce(float t)
	{
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}

	public void Play(bool forward)
	{
		mAmountPerDelta = Mathf.Abs(amountPerDelta);
		if (!forward) mAmountPerDelta = -mAmountPerDelta;
		enabled = true;
	}

	public void Play() { Play(true); }

	// Back to the start of the current direction; the delay counts again.
	public void Reset()
	{
		mStarted = false;
		mPingPongs = 0;
		mFactor = mAmountPerDelta < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	public void Toggle()
	{
		mAmountPerDelta = mFactor > 0f ? -amountPerDelta : Mathf.Abs(amountPerDelta);
		enabled = true;
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.mPingPongs = 0;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mAmountPerDelta = Mathf.Abs(comp.mAmountPerDelta);
		comp.style = Style.Once;
		comp.animationCurve = null;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.onFinished = null;
		comp.enabled = true;
		return comp;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 position { get { return transform.localPosition; } set { transform.localPosition = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { position = from * (1f - factor) + to * factor; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
		comp.from = comp.position;
		comp.to = pos;
		if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 scale { get { return transform.localScale; } set { transform.localScale = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { scale = from * (1f - factor) + to * factor; }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = UITweener.Begin<TweenScale>(go, duration);
		comp.from = comp.scale;
		comp.to = scale;
		if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}
}

// from and to are Euler angles.
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Transform cachedTransform { get { return transform; } }
	public Quaternion rotation { get { return transform.localRotation; } set { transform.localRotation = value; } }

	protected override void OnUpdate(float factor, bool isFinished)
	{
		rotation = Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), factor);
	}

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation comp = UITweener.Begin<TweenRotation>(go, duration);
		comp.from = comp.rotation.eulerAngles;
		comp.to = rot.eulerAngles;
		if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}
}

// Fades the UIPanel on this object, or else the first widget at or under it.
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	public float alpha
	{
		get
		{
			UIPanel panel = NGUITools.Find<UIPanel>(gameObject);
			if (panel != null) return panel.alpha;
			UIWidget widget = GetComponentInChildren<UIWidget>();
			return widget != null ? widget.alpha : 0f;
		}
		set
		{
			UIPanel panel = NGUITools.Find<UIPanel>(gameObject);
			UIWidget widget = panel == null ? GetComponentInChildren<UIWidget>() : null;
			if (panel != null) panel.alpha = value;
			else if (widget != null) widget.alpha = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished) { alpha = Mathf.Lerp(from, to, factor); }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
		comp.from = comp.alpha;
		comp.to = alpha;
		if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}
}

// Tints the first widget at or under this object.
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	public Color color
	{
		get { UIWidget widget = GetComponentInChildren<UIWidget>(); return widget != null ? widget.color : Color.black; }
		set { UIWidget widget = GetComponentInChildren<UIWidget>(); if (widget != null) widget.color = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { color = Color.Lerp(from, to, factor); }

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor comp = UITweener.Begin<TweenColor>(go, duration);
		comp.from = comp.color;
		comp.to = color;
		if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}
}

// Moves, scales and turns this object from one transform's place to another's.
public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		if (from == null || to == null) return;
		transform.position = from.position * (1f - factor) + to.position * factor;
		transform.localScale = from.localScale * (1f - factor) + to.localScale * factor;
		transform.rotation = Quaternion.Slerp(from.rotation, to.rotation, factor);
	}
}
