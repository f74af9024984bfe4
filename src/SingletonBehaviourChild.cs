/*
 * Keeps a persistent singleton T that is re-parented under a P in each scene. Awake records the
 * instance, keeps it across loads and adds it to SingletonBehaviourChildList. After a level loads,
 * a parentless instance attaches to the first P found, with zero local position and unit scale.
 */
using UnityEngine;

public class SingletonBehaviourChild<T, P> : MonoBehaviour where T : MonoBehaviour where P : MonoBehaviour
{
	public static T Instance
	{
		get;
		private set;
	}

	private void Awake()
	{
		// The last instance to wake overwrites Instance.
		SingletonBehaviourChild<T, P>.Instance = base.GetComponent<T>();
		Object.DontDestroyOnLoad(base.gameObject);
		SingletonBehaviourChildList.Add(this);
	}

	public void DetachParent()
	{
		base.transform.parent = null;
	}

	public void OnLevelWasLoaded(int level = 0)
	{
		if (base.transform.parent == null)
		{
			P x = Object.FindObjectOfType<P>();
			if (x != null)
			{
				SetParent(x.transform);
			}
		}
	}

	public void SetParent(Transform parent)
	{
		Transform transform = base.transform;
		transform.parent = parent;
		transform.localPosition = Vector3.zero;
		transform.localScale = Vector3.one;
	}
}
