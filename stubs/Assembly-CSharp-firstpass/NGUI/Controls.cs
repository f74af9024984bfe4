// Stand-in for NGUI 2.x (UIButtonColor, UIButton, UIImageButton, UIButtonMessage, UICheckbox, UISlider,
// UIScrollBar, UIInput, UISpriteAnimation), with the game's local additions (UICheckbox.isStarted,
// UIInput.onUpdateLabel, UISpriteAnimation.GetCurIndex/SetIndex); not NGUI.
// The controls react to the events that UICamera sends (OnClick, OnPress) as NGUI's do; nothing is drawn.
// Targets and receivers that NGUI fills with the control's own object when they are left empty are
// properties here, so that a placeholder does not get a blank child for them.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	GameObject mTweenTarget;

	public GameObject tweenTarget
	{
		get { if (mTweenTarget == null) mTweenTarget = gameObject; return mTweenTarget; }
		set { mTweenTarget = value; }
	}

	// NGUI tints the target here; there is nothing to draw.
	public virtual void OnPress(bool isPressed) { }
}

// A disabled button takes no touches (UICamera skips it).
public class UIButton : UIButtonColor
{
	public Color disabledColor = Color.gray;
	public bool isEnabled { get; set; } = true;
}

public class UIImageButton : MonoBehaviour
{
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
}

// Sends functionName to target (this object when none), with this object as the argument.
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target { get; set; }
	public string functionName;
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren;

	void OnClick() { if (enabled && trigger == Trigger.OnClick) Send(); }

	void OnPress(bool isPressed)
	{
		if (enabled && (isPressed && (trigger == Trigger.OnPress || trigger == Trigger.OnPressTrue) || !isPressed && trigger == Trigger.OnPressFalse)) Send();
	}

	void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		if (target == null) target = gameObject;
		if (includeChildren)
			foreach (Transform t in target.GetComponentsInChildren<Transform>())
				t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		else
			target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

// A click flips it; in a radio group (the checkboxes under radioButtonRoot) checking one unchecks the others.
// A change calls onStateChange and sends functionName(isChecked) to eventReceiver (this object when none).
public class UICheckbox : MonoBehaviour
{
	public delegate void OnStateChange(bool state);

	public static UICheckbox current;

	public bool startsChecked = true;
	public bool optionCanBeNone;
	public Transform radioButtonRoot { get; set; }
	public GameObject eventReceiver { get; set; }
	public string functionName = "OnActivate";
	public OnStateChange onStateChange;

	bool mChecked = true;
	bool mStarted;

	public bool isStarted { get { return mStarted; } }

	public bool isChecked
	{
		get { return mChecked; }
		set { if (radioButtonRoot == null || value || optionCanBeNone || !mStarted) Set(value); }
	}

	void Start()
	{
		if (eventReceiver == null) eventReceiver = gameObject;
		mChecked = !startsChecked;
		mStarted = true;
		Set(startsChecked);
	}

	void OnClick() { if (enabled) isChecked = !isChecked; }

	void Set(bool state)
	{
		if (!mStarted)
		{
			mChecked = state;
			startsChecked = state;
			return;
		}
		if (mChecked == state) return;

		if (radioButtonRoot != null && state)
			foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
				if (cb != this && cb.radioButtonRoot == radioButtonRoot) cb.Set(false);

		mChecked = state;
		current = this;
		if (onStateChange != null) onStateChange(mChecked);
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
		current = null;
	}
}

public class UISlider : MonoBehaviour
{
	float mValue = 1f;

	public float sliderValue { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UIScrollBar : MonoBehaviour
{
	float mValue;

	public float scrollValue { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

// The label shows the text, or defaultText while the text is empty. Type (the player's keyboard) enters a
// text and submits it: onSubmit, then functionName(text) to eventReceiver (this object when none).
public class UIInput : MonoBehaviour
{
	public delegate void OnSubmit(string inputString);
	public delegate void OnUpdateLabel(string text);

	public static UIInput current;

	public UILabel label;
	public int maxChars;
	public GameObject eventReceiver { get; set; }
	public string functionName = "OnSubmit";
	public OnSubmit onSubmit;
	public OnUpdateLabel onUpdateLabel;

	string mText = "";
	string mDefaultText = "";
	bool mDoInit = true;

	void Init()
	{
		if (!mDoInit) return;
		mDoInit = false;
		if (label == null) label = GetComponentInChildren<UILabel>();
		if (label != null) mDefaultText = label.text;
	}

	void Start() { Init(); }

	public string defaultText
	{
		get { Init(); return mDefaultText; }
		set
		{
			Init();
			if (label != null && label.text == mDefaultText) label.text = value;
			mDefaultText = value;
		}
	}

	public string text
	{
		get { Init(); return mText; }
		set { Init(); mText = value ?? ""; UpdateLabel(); }
	}

	void UpdateLabel()
	{
		if (label != null) label.text = string.IsNullOrEmpty(mText) ? mDefaultText : mText;
		if (onUpdateLabel != null) onUpdateLabel(mText);
	}

	// Stand-in only: the player types a text (cut to maxChars) and presses done.
	public void Type(string input)
	{
		if (maxChars > 0 && input.Length > maxChars) input = input.Substring(0, maxChars);
		text = input;
		current = this;
		if (onSubmit != null) onSubmit(mText);
		if (eventReceiver == null) eventReceiver = gameObject;
		eventReceiver.SendMessage(functionName, mText, SendMessageOptions.DontRequireReceiver);
		current = null;
	}
}

// Shows the atlas sprites whose names start with namePrefix in turn, framesPerSecond a second. With the
// atlas's sprites absent, the animation counts one frame. A loop plays on; otherwise isPlaying ends after
// the last frame.
public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public string namePrefix = "";
	public bool loop = true;

	protected UISprite mSprite;
	protected List<string> mSpriteNames = new List<string>();
	protected int mIndex;
	protected float mDelta;
	protected bool mActive = true;

	public bool isPlaying { get { return mActive; } }

	protected virtual void Start() { RebuildSpriteList(); }

	protected virtual void Update()
	{
		if (!mActive || framesPerSecond <= 0) return;
		mDelta += Time.deltaTime;
		float rate = 1f / framesPerSecond;
		while (mActive && mDelta >= rate)
		{
			mDelta -= rate;
			if (++mIndex >= Mathf.Max(1, mSpriteNames.Count))
			{
				mIndex = 0;
				mActive = loop;
			}
			ShowFrame();
		}
	}

	public void RebuildSpriteList()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mSpriteNames.Clear();
		if (mSprite != null && mSprite.atlas != null)
			foreach (UIAtlas.Sprite sp in mSprite.atlas.spriteList)
				if (string.IsNullOrEmpty(namePrefix) || sp.name.StartsWith(namePrefix)) mSpriteNames.Add(sp.name);
		mSpriteNames.Sort();
	}

	protected void ShowFrame()
	{
		if (mSprite != null && mIndex < mSpriteNames.Count) mSprite.spriteName = mSpriteNames[mIndex];
	}

	public void Reset()
	{
		mActive = true;
		mIndex = 0;
		mDelta = 0f;
		ShowFrame();
	}

	public int GetCurIndex() { return mIndex; }

	public void SetIndex(int index)
	{
		mIndex = Mathf.Clamp(index, 0, Mathf.Max(0, mSpriteNames.Count - 1));
		ShowFrame();
	}
}
