using UnityEngine;

/// <summary>
/// Drags the target like NGUI's UIDragObject, moved by the drag delta times scale, but keeps each moving
/// axis of its local position between LimitStartPos and LimitEndPos. Letting go calls ActionUnPress.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Drag Object Limit")]
public class UIDragObjectLimit : MonoBehaviour
{
	/// <summary>
	/// Only None (no momentum after release) is used.
	/// </summary>
	public enum DragEffect
	{
		None,
	}

	public Transform target;
	public Vector3 scale = Vector3.one;
	public DragEffect dragEffect = DragEffect.None;

	public Vector3 LimitStartPos;
	public Vector3 LimitEndPos;

	public System.Action ActionUnPress;

	void OnPress (bool pressed)
	{
		if (!pressed && ActionUnPress != null)
		{
			ActionUnPress();
		}
	}

	void OnDrag (Vector2 delta)
	{
		if (target == null) return;

		Vector3 pos = target.localPosition;
		pos.x = Move(pos.x, delta.x * scale.x, scale.x, LimitStartPos.x, LimitEndPos.x);
		pos.y = Move(pos.y, delta.y * scale.y, scale.y, LimitStartPos.y, LimitEndPos.y);
		target.localPosition = pos;
	}

	// An axis that does not move (scale 0) keeps its value; a moving one stays inside the limits.
	static float Move (float value, float offset, float axisScale, float limit1, float limit2)
	{
		if (axisScale == 0f) return value;
		return Mathf.Clamp(value + offset, Mathf.Min(limit1, limit2), Mathf.Max(limit1, limit2));
	}
}
