/*
 * NGUI tweener that moves a UISprite's fill amount linearly between from and to. Begin starts it
 * from the sprite's current fill, and a duration of zero or less jumps straight to the target and
 * disables the tween.
 */
using UnityEngine;

/// <summary>
/// Tween the sprite's fill amount.
/// </summary>

[AddComponentMenu("NGUI/Tween/Fill")]
public class TweenFill : UITweener
{
	public float from;
	public float to;
	
	UISprite mSprite;
	
	public UISprite sprite { get { if (mSprite == null) mSprite = GetComponent<UISprite>(); return mSprite; } }
	
	public float fillAmount
	{
		get
		{
			return sprite.fillAmount;
		}
		set
		{
			sprite.fillAmount = value;
		}
	}
	
	/// <summary>
	/// Tween the value.
	/// </summary>
	
	protected override void OnUpdate (float factor, bool isFinished) { fillAmount = from * (1f - factor) + to * factor; }
	
	/// <summary>
	/// Start the tweening operation.
	/// </summary>
	
	static public TweenFill Begin (GameObject go, float duration, float fillAmount)
	{
		TweenFill comp = UITweener.Begin<TweenFill>(go, duration);
		// For example, a current fill of 0.25 and a target of 1 give 0.625 at factor 0.5.
		comp.from = comp.fillAmount;
		comp.to = fillAmount;
		
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
