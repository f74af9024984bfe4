using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the atlas sprites whose names start with namePrefix once, framesPerSecond a second. On the
/// pause frame it calls the pause action and holds for pauseTime seconds; after the last frame it
/// stops there and calls the end action (SetActionLastIndex). Nothing plays until Reset, which plays
/// from the first frame and keeps the actions.
/// </summary>

[AddComponentMenu("NGUI/UI/Pause Sprite Animation")]
public class UIPauseSpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public string namePrefix = "";

	/// <summary>
	/// The frame to hold on; a negative index holds on the last frame.
	/// </summary>
	public int pauseIndex = -1;
	public float pauseTime = 1f;

	UISprite mSprite;
	List<string> mSpriteNames = new List<string>();
	int mIndex = 0;
	float mDelta = 0f;
	bool mPlaying = false;
	bool mPaused = false;

	Action mActionEnd;
	Action mActionPause;

	void Update ()
	{
		if (!mPlaying || framesPerSecond <= 0) return;

		mDelta += Time.deltaTime;
		float rate = 1f / framesPerSecond;
		int lastIndex = Mathf.Max(1, mSpriteNames.Count) - 1;
		int pause = (pauseIndex < 0) ? lastIndex : Mathf.Min(pauseIndex, lastIndex);

		while (mPlaying && mDelta >= rate)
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
				mPlaying = false;
				enabled = false;
				if (mActionEnd != null) mActionEnd();
			}
		}
	}

	void RebuildSpriteList ()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mSpriteNames.Clear();

		if (mSprite != null && mSprite.atlas != null)
		{
			foreach (UIAtlas.Sprite sp in mSprite.atlas.spriteList)
			{
				if (string.IsNullOrEmpty(namePrefix) || sp.name.StartsWith(namePrefix))
					mSpriteNames.Add(sp.name);
			}
			mSpriteNames.Sort();
		}
	}

	void ShowFrame ()
	{
		if (mSprite != null && mIndex < mSpriteNames.Count)
		{
			mSprite.spriteName = mSpriteNames[mIndex];
			mSprite.MakePixelPerfect();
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
	public void Reset ()
	{
		enabled = true;
		mPlaying = true;

		RebuildSpriteList();
		mIndex = 0;
		mDelta = 0f;
		mPaused = false;
		ShowFrame();
	}
}
