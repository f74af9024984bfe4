using System;
using UnityEngine;

/// <summary>
/// Plays the atlas sprites whose names start with namePrefix once, framesPerSecond a second. On the
/// pause frame it calls the pause action and holds for pauseTime seconds; after the last frame it
/// stops there and calls the end action (SetActionLastIndex). Nothing plays until Reset, which plays
/// from the first frame and keeps the actions.
/// </summary>

[AddComponentMenu("NGUI/UI/Pause Sprite Animation")]
public class UIPauseSpriteAnimation : UISpriteAnimation
{
	/// <summary>
	/// The frame to hold on; a negative index holds on the last frame.
	/// </summary>
	public int pauseIndex = -1;
	public float pauseTime = 1f;

	bool mPaused = false;

	Action mActionEnd;
	Action mActionPause;

	void Awake ()
	{
		mActive = false;
	}

	protected override void Update ()
	{
		if (!mActive || framesPerSecond <= 0) return;

		mDelta += Time.deltaTime;
		float rate = 1f / framesPerSecond;
		int lastIndex = Mathf.Max(1, mSpriteNames.Count) - 1;
		int pause = (pauseIndex < 0) ? lastIndex : Mathf.Min(pauseIndex, lastIndex);

		while (mActive && mDelta >= rate)
		{
			if (!mPaused && mIndex == pause)
			{
				// 멈춤: 한 번만, pauseTime 동안
				mPaused = true;
				mDelta -= pauseTime;
				if (mActionPause != null) mActionPause();
				continue;
			}

			mDelta -= rate;

			if (mIndex < lastIndex)
			{
				++mIndex;
				ShowFrame();
			}
			else
			{
				mActive = false;
				if (mActionEnd != null) mActionEnd();
			}
		}
	}

	/// <summary>
	/// actionEnd runs after the last frame, actionPause when the pause frame is reached.
	/// </summary>
	public void SetActionLastIndex (Action actionEnd, Action actionPause = null)
	{
		mActionEnd = actionEnd;
		mActionPause = actionPause;
	}

	/// <summary>
	/// Plays from the first frame again.
	/// </summary>
	public new void Reset ()
	{
		RebuildSpriteList();
		mPaused = false;
		base.Reset();
	}
}
