using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the atlas sprites whose names start with namePrefix once, framesPerSecond a second, then
/// stops on the last frame and calls OnFinished. Nothing plays until Reset, which shows the object and
/// plays from the first frame (callers loop it by calling Reset again from OnFinished, often through
/// Invoke).
/// </summary>

[AddComponentMenu("NGUI/UI/Sprite Animation Instant")]
public class UISpriteAnimationInstant : MonoBehaviour
{
	public int framesPerSecond = 30;
	public string namePrefix = "";

	/// <summary>
	/// Called once each time the last frame has been shown for its time.
	/// </summary>
	public System.Action OnFinished;

	UISprite mSprite;
	List<string> mSpriteNames = new List<string>();
	int mIndex = 0;
	float mDelta = 0f;
	bool mPlaying = false;

	void Update ()
	{
		if (!mPlaying || framesPerSecond <= 0) return;

		mDelta += Time.deltaTime;
		float rate = 1f / framesPerSecond;

		// With no sprites in the atlas the animation still lasts one frame.
		while (mPlaying && mDelta >= rate)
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
				mPlaying = false;
				enabled = false;
				if (OnFinished != null) OnFinished();
			}
		}
	}

	/// <summary>
	/// Collects the frames again, so a changed namePrefix takes effect.
	/// </summary>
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
	/// Shows the object and plays from the first frame.
	/// </summary>
	public void Reset ()
	{
		gameObject.SetActive(true);
		enabled = true;
		mPlaying = true;

		RebuildSpriteList();
		mIndex = 0;
		mDelta = 0f;
		ShowFrame();
	}
}
