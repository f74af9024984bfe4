using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tween the alpha of every widget under the object.
/// </summary>

[AddComponentMenu("NGUI/Tween/AlphaGroup")]
public class TweenAlphaGroup : UITweener
{
	public float from = 1f;
	public float to = 1f;

	/// <summary>
	/// Widgets are collected once; RefreshWidgetList collects them again for widgets added later.
	/// </summary>
	List<UIWidget> mWidgetList;

	/// <summary>
	/// Alpha of the widgets in the group.
	/// </summary>

	public float alpha { get {

		InitList();

		// Reads the first widget's alpha; with no widgets it reports one.
		return mWidgetList.Count > 0 ? mWidgetList[0].alpha : 1f; }

		set {

			InitList();

			// Every widget gets the same alpha, inactive ones too.
			foreach( UIWidget widget in mWidgetList )
			{
				if( widget != null )
				{
					widget.alpha = value;
				}
			}
		}
	}

	/// <summary>
	/// Collect the widgets first.
	/// </summary>

	void Awake () {
		InitList();
	}

	void InitList()
	{
		// Filled only on first use, from Awake or from the alpha property.
		if( mWidgetList != null )
		{
			return;
		}

		mWidgetList = new List<UIWidget>( GetComponentsInChildren<UIWidget>( true ) );
	}

	/// <summary>
	/// Collect the widgets again, e.g. after new child widgets were created.
	/// </summary>

	public void RefreshWidgetList()
	{
		mWidgetList = null;
		InitList();
	}

	/// <summary>
	/// Tween the value.
	/// </summary>

	protected override void OnUpdate (float factor, bool isFinished) { alpha = Mathf.Lerp(from, to, factor); }

	/// <summary>
	/// Start the tweening operation.
	/// </summary>

	static public TweenAlphaGroup Begin (GameObject go, float duration, float alpha)
	{
		TweenAlphaGroup comp = UITweener.Begin<TweenAlphaGroup>(go, duration);
		// Begins from the first widget's current alpha.
		comp.from = comp.alpha;
		comp.to = alpha;

		// A zero duration jumps to the target alpha and stops.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
