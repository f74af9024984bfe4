using UnityEngine;

/// <summary>
/// Plays the atlas sprites whose names start with namePrefix once, framesPerSecond a second, then
/// stops on the last frame and calls OnFinished. Nothing plays until Reset, which plays from the
/// first frame (callers loop it by calling Reset again from OnFinished, often through Invoke).
/// </summary>

[AddComponentMenu("NGUI/UI/Sprite Animation Instant")]
public class UISpriteAnimationInstant : UISpriteAnimation
{
	/// <summary>
	/// Called once each time the last frame has been shown for its time.
	/// </summary>
	public System.Action OnFinished;

	void Awake ()
	{
		mActive = false;
	}

	protected override void Update ()
	{
		if (!mActive || framesPerSecond <= 0) return;

		mDelta += Time.deltaTime;
		float rate = 1f / framesPerSecond;

		// With no sprites in the atlas the animation still lasts one frame.
		while (mActive && mDelta >= rate)
		{
			mDelta -= rate;

			if (mIndex + 1 < mSpriteNames.Count)
			{
				++mIndex;
				ShowFrame();
			}
			else
			{
				// 마지막 프레임: 멈추고 알린다. OnFinished may call Reset, which starts a new run.
				mActive = false;
				if (OnFinished != null) OnFinished();
			}
		}
	}

	/// <summary>
	/// Collects the frames again and plays from the first one.
	/// </summary>
	public new void Reset ()
	{
		RebuildSpriteList();
		base.Reset();
	}
}
