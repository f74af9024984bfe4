/*
 * Extension methods that enable or disable a UIButton and fade its child widgets along with it.
 * Each child gets a TweenColor toward its own color times the button's disabledColor, created only
 * the first time it is disabled. Later state changes replay that tween forward or backward, or
 * snap to its end when bImmediate is set.
 */
using UnityEngine;

public static class UIButtonExt
{
	public static void SetEnableWithLabel( this UIButton btn, bool bEnable, bool bImmediate = false )
	{
		// 同じなら何もしない
		if(btn.isEnabled == bEnable)
		{
			return;
		}
		
		// 渡されたフラグを入れる
		btn.isEnabled = bEnable;
		
		// The true argument includes inactive children, so hidden labels are tinted too.
		UILabel[] labels = btn.GetComponentsInChildren<UILabel>(true);
		
		foreach(UILabel lab in labels)
		{
			if(lab != null)
			{
				TweenColor colorTweenOfLabel = lab.GetComponent<TweenColor>();
				if(colorTweenOfLabel == null)
				{
					if(bEnable)
					{
						continue;	// 有効時に元に戻すだけならInstantiateしない
					}
					
					Color fromColor = lab.color;
					// Color multiplication works per channel: white (1,1,1,1) with a disabledColor
					// of (0.5,0.5,0.5,1) gives (0.5,0.5,0.5,1).
					Color toColor	= lab.color * btn.disabledColor;
					
					// make tweener.
					colorTweenOfLabel = TweenColor.Begin( lab.gameObject, 0.15f, toColor );
					colorTweenOfLabel.from = fromColor;
				}
				
				if(bImmediate)
				{
					// from holds the enabled color and to the disabled one, so the snap picks the
					// end that matches the new state.
					colorTweenOfLabel.color = bEnable ? colorTweenOfLabel.from : colorTweenOfLabel.to;
					colorTweenOfLabel.enabled = false;
				}
				else
				{
					// ひっくり返して再生させる
					colorTweenOfLabel.Play( !bEnable );
				}
			}
		}
	}    
	public static void SetEnableWithOtherWidgets( this UIButton btn, bool bEnable, bool bImmediate = false )
	{
		// 同じなら何もしない
		if(btn.isEnabled == bEnable)
		{
			return;
		}
		
		// 渡されたフラグを入れる
		btn.isEnabled = bEnable;
		
		UIWidget[] widgets = btn.GetComponentsInChildren<UIWidget>(true);
		
		foreach(UIWidget widget in widgets)
		{
			if(widget != null)
			{
				// Skips the object that the button itself colors through tweenTarget.
				if(btn.tweenTarget == widget.gameObject)
				{
					continue;
				}
				
				TweenColor colorTweenOfLabel = widget.GetComponent<TweenColor>();
				if(colorTweenOfLabel == null)
				{
					if(bEnable)
					{
						continue;	// 有効時に元に戻すだけならInstantiateしない
					}
					
					Color fromColor = widget.color;
					Color toColor	= widget.color * btn.disabledColor;
					
					// make tweener.
					colorTweenOfLabel = TweenColor.Begin( widget.gameObject, 0.15f, toColor );
					colorTweenOfLabel.from = fromColor;
				}
				
				if(bImmediate)
				{
					colorTweenOfLabel.color = bEnable ? colorTweenOfLabel.from : colorTweenOfLabel.to;
					colorTweenOfLabel.enabled = false;
				}
				else
				{
					// ひっくり返して再生させる
					colorTweenOfLabel.Play( !bEnable );
				}
			}
		}
	}    
}
