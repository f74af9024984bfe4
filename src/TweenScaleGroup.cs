using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tween the scale of the object's children.
/// </summary>

[AddComponentMenu("NGUI/Tween/ScaleGroup")]
public class TweenScaleGroup : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	/// <summary>
	/// Children are collected once; children added later are not scaled.
	/// </summary>
	List<Transform> mTransList;

	Transform mTrans;
	
	/// <summary>
	/// Cached transform of this object.
	/// </summary>
	
	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }
	
	/// <summary>
	/// Scale of the child transforms.
	/// </summary>
	
	public Vector3 scale { get {

		InitList();

		// Reads the first child's scale; with no children it reports one.
		return mTransList.Count> 0 ? mTransList[0].localScale : Vector3.one; }

		set {
	
			InitList();

			// Every child gets the same scale; this object's own scale is untouched.
			foreach( Transform trans in mTransList )
			{
				trans.localScale = value;
			}
		}
	}

	/// <summary>
	/// Collect the child transforms first.
	/// </summary>
	
	void Awake () { 
		InitList();
	}

	void InitList()
	{
		// Filled only on first use, from Awake or from the scale property.
		if( mTransList != null )
		{
			return;
		}
		
		mTransList = new List<Transform>();
		int count = cachedTransform.childCount;
		for( int i=0; i<count; i++ )
		{
			mTransList.Add( cachedTransform.GetChild( i ) );
		}
	}
	
	/// <summary>
	/// Tween the value.
	/// </summary>
	
	protected override void OnUpdate (float factor, bool isFinished) { scale = from * (1f - factor) + to * factor; }
	
	/// <summary>
	/// Start the tweening operation.
	/// </summary>
	
	static public TweenScaleGroup Begin (GameObject go, float duration, Vector3 scale)
	{
		TweenScaleGroup comp = UITweener.Begin<TweenScaleGroup>(go, duration);
		// Begins from the first child's current scale.
		comp.from = comp.scale;
		comp.to = scale;
		
		// A zero duration jumps to the target scale and stops.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
