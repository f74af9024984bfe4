/*
 * Spawns one meteor streak at a random size and horizontal start. It keeps a diagonal path, plays
 * the position tween and hides itself when the tween ends.
 */
using UnityEngine;

public class MeteorPerformBehaviour : MonoBehaviour
{
	public static float DefaultDuration = 1f;

	void Awake()
	{
		TweenPosition tween = GetComponent<TweenPosition>();
		tween.onFinished = delegate(UITweener tw) {
			gameObject.SetActive(false);
		};
	}

	public void Gen()
	{
		float scale = UnityEngine.Random.Range(0.1f, 1f);
		transform.localScale = new Vector3(scale, scale, 1f);

		TweenPosition tween = GetComponent<TweenPosition>();

		tween.from.x = UnityEngine.Random.Range(0f, 1138f);
		// Horizontal travel equals vertical travel. For example, with from.y 400 and to.y -200,
		// to.x becomes from.x - 600.
		tween.to.x = tween.from.x + (tween.to.y - tween.from.y);

		// Smaller meteors take longer: scale 0.25 gives a duration of 4.
		tween.duration = DefaultDuration / scale;

		transform.localPosition = tween.from;
		gameObject.SetActive(true);

		tween.Reset();
		tween.Play(true);
	}
}
