/*
 * Interpolates the Euler angle vectors themselves rather than quaternions, so a target such as 360
 * degrees is not folded onto 0 and the object can turn a full circle.
 */
using UnityEngine;

/// <summary>
/// Tween the object's rotation.
/// </summary>

[AddComponentMenu("NGUI/Tween/360Rotation")]
public class Tween360Rotation : TweenRotation
{
	protected override void OnUpdate (float factor, bool isFinished)
	{
		cachedTransform.localRotation = Quaternion.Euler(Vector3.Slerp( from, to, factor));
	}
}
