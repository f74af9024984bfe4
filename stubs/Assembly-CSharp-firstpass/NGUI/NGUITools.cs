// Stand-in for NGUI 2.x (NGUITools, NGUIMath), with the game's 3-argument NGUITools.Save; not NGUI.
// Save and Load keep files in Application.persistentDataPath/<fileName>.
using System;
using System.IO;
using UnityEngine;

public static class NGUITools
{
	public static T[] FindActive<T>() where T : Component
	{
		UnityEngine.Object[] all = UnityEngine.Object.FindObjectsOfType(typeof(T));
		T[] found = new T[all.Length];
		for (int i = 0; i < all.Length; ++i) found[i] = (T)all[i];
		return found;
	}

	// The component on go, or else on its nearest parent that has one.
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		T comp = go.GetComponent<T>();
		for (Transform t = go.transform.parent; comp == null && t != null; t = t.parent) comp = t.gameObject.GetComponent<T>();
		return comp;
	}

	// The component on go if it has one; unlike GetComponent, never adds one to a placeholder.
	internal static T Find<T>(GameObject go) where T : Component
	{
		T[] all = go.GetComponents<T>();
		return all.Length > 0 ? all[0] : null;
	}

	// A box collider over the widgets at and under go, so that they take touches.
	public static BoxCollider AddWidgetCollider(GameObject go)
	{
		if (go == null) return null;
		BoxCollider box = Find<BoxCollider>(go);
		if (box == null) box = go.AddComponent<BoxCollider>();
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(go.transform, go.transform);
		box.center = b.center;
		box.size = new Vector3(b.size.x, b.size.y, 0f);
		return box;
	}

	public static byte[] Load(string fileName)
	{
		string path = Path.Combine(Application.persistentDataPath, fileName);
		return File.Exists(path) ? File.ReadAllBytes(path) : null;
	}

	// Null bytes delete the file. A file that cannot be written calls onFail and gives false.
	public static bool Save(string fileName, byte[] bytes, Action onFail)
	{
		string path = Path.Combine(Application.persistentDataPath, fileName);
		try
		{
			if (bytes == null) File.Delete(path);
			else File.WriteAllBytes(path, bytes);
			return true;
		}
		catch (Exception e)
		{
			Debug.Log(e.Message);
			if (onFail != null) onFail();
			return false;
		}
	}
}

public static class NGUIMath
{
	// A point in t's space, seen from root (t at or under root; rotations are not followed).
	internal static Vector3 PointIn(Transform root, Transform t, Vector3 p)
	{
		for (; t != null && t != root; t = t.parent)
		{
			Vector3 s = t.localScale;
			p = new Vector3(p.x * s.x, p.y * s.y, p.z * s.z) + t.localPosition;
		}
		return p;
	}

	// The box around the active widgets at and under child, in root's space.
	public static Bounds CalculateRelativeWidgetBounds(Transform root, Transform child)
	{
		UIWidget[] widgets = child.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
		Bounds b = new Bounds();
		for (int i = 0; i < widgets.Length; ++i)
		{
			Vector2 size = widgets[i].relativeSize, po = widgets[i].pivotOffset;
			Vector3 lo = PointIn(root, widgets[i].transform, new Vector3(-po.x * size.x, -po.y * size.y, 0f));
			Vector3 hi = PointIn(root, widgets[i].transform, new Vector3((1f - po.x) * size.x, (1f - po.y) * size.y, 0f));
			if (i == 0) b = new Bounds(lo, Vector3.zero);
			else b.Encapsulate(lo);
			b.Encapsulate(hi);
		}
		return b;
	}
}
