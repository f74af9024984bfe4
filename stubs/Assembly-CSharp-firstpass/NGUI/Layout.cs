// Stand-in for NGUI 2.x (UIPanel, UIGrid, UIDraggablePanel, UIDragPanelContents, UIRoot, UIAnchor), with the
// game's local additions (UIGrid.SetFocus/Adjust, UIDraggablePanel.OriginPos/ResetPositionOrigin,
// UIRoot.Scale); not NGUI.
// Layout is done on the transforms as NGUI does it (grid cells, panel scrolling that moves the panel and
// its clip range together); nothing is drawn and nobody drags here.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	// Centre x, y and size z, w of the visible area, in the panel's space.
	public Vector4 clipRange;
	public float alpha = 1f;
}

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow;
	public bool hideInactive = true;

	bool mStarted;

	void Start() { mStarted = true; Reposition(); }

	void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }

	// Lays the children out in cells: left to right (or top to bottom), maxPerLine to a line.
	public void Reposition()
	{
		if (!mStarted) { repositionNow = true; return; }
		int x = 0, y = 0;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (hideInactive && !t.gameObject.activeInHierarchy) continue;
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, z) : new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}

	// The draggable panel at or above the grid (none is added to a placeholder).
	UIDraggablePanel panel
	{
		get
		{
			UIDraggablePanel drag = null;
			for (Transform t = transform; drag == null && t != null; t = t.parent) drag = NGUITools.Find<UIDraggablePanel>(t.gameObject);
			return drag;
		}
	}

	// Scrolls the panel above the grid so that target sits in the middle of its view (at once: no spring).
	public void SetFocus(GameObject target, bool spring)
	{
		UIDraggablePanel drag = panel;
		if (target == null || drag == null) return;
		Vector4 cr = drag.clip.clipRange;
		Vector3 pos = NGUIMath.PointIn(drag.transform, target.transform, Vector3.zero);
		drag.MoveRelative(new Vector3(cr.x - pos.x, cr.y - pos.y, 0f));
	}

	// Snaps to the active child nearest to the middle of the panel's view and calls onFinished with it. info is
	// the game's AdjustCriterionInfo (declared in the game's assembly, so taken as object); it is not read.
	public GameObject Adjust(bool spring, object info, Action<GameObject> onFinished)
	{
		UIDraggablePanel drag = panel;
		if (drag == null) return null;
		Vector4 cr = drag.clip.clipRange;
		GameObject nearest = null;
		float best = float.MaxValue;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			Vector3 pos = NGUIMath.PointIn(drag.transform, t, Vector3.zero);
			float d = (pos.x - cr.x) * (pos.x - cr.x) + (pos.y - cr.y) * (pos.y - cr.y);
			if (d < best) { best = d; nearest = t.gameObject; }
		}
		if (nearest == null) return null;
		SetFocus(nearest, spring);
		if (onFinished != null) onFinished(nearest);
		return nearest;
	}
}

public class UIDraggablePanel : MonoBehaviour
{
	public delegate void OnDragFinished();

	public OnDragFinished onDragFinished;

	// Where the panel was when it woke; ResetPositionOrigin scrolls back there.
	public Vector3 OriginPos;

	UIPanel mPanel;

	// NGUI requires a UIPanel beside it; one is added when missing.
	internal UIPanel clip
	{
		get
		{
			if (mPanel == null) mPanel = NGUITools.Find<UIPanel>(gameObject);
			if (mPanel == null) mPanel = gameObject.AddComponent<UIPanel>();
			return mPanel;
		}
	}

	void Awake() { OriginPos = transform.localPosition; }

	// The widgets under the panel, in its space.
	public Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }

	// Moves the content by relative while the view stays where it is on screen.
	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		Vector4 cr = clip.clipRange;
		cr.x -= relative.x;
		cr.y -= relative.y;
		clip.clipRange = cr;
	}

	// Scrolls so that the view shows the content at x (0 left .. 1 right) and y (0 top .. 1 bottom).
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		Bounds b = bounds;
		if (b.min.x == b.max.x || b.min.y == b.max.y) return;
		Vector4 cr = clip.clipRange;
		float hx = cr.z * 0.5f, hy = cr.w * 0.5f;
		float ox = Mathf.Lerp(b.min.x + hx, b.max.x - hx, x);
		float oy = Mathf.Lerp(b.max.y - hy, b.min.y + hy, y);
		MoveRelative(new Vector3(cr.x - ox, cr.y - oy, 0f));
	}

	public void ResetPosition() { SetDragAmount(0f, 0f, false); }

	public void ResetPositionOrigin() { MoveRelative(OriginPos - transform.localPosition); }
}

public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;
}

public class UIRoot : MonoBehaviour
{
	static readonly List<UIRoot> s_Roots = new List<UIRoot>();

	// The root's pixel-to-world scale, which the objects under it inherit.
	public float Scale { get { return transform.localScale.x; } }

	void Awake() { s_Roots.Add(this); }
	void OnDestroy() { s_Roots.Remove(this); }

	// Sends funcName to every active object under every root.
	public static void Broadcast(string funcName)
	{
		foreach (UIRoot root in s_Roots.ToArray()) if (root != null) root.BroadcastMessage(funcName);
	}
}

public class UIAnchor : MonoBehaviour { }
