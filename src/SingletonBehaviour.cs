/*
 * Lazily creates a persistent component singleton on a new GameObject named after T, and survives
 * scene loads.
 */
using UnityEngine;

public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	protected static T s_Instance;

	private static bool m_IsShuttingDown;

	public static T Instance
	{
		get
		{
			// The cast to Object uses Unity's null check, so a destroyed instance is rebuilt.
			// After OnApplicationQuit the getter returns null instead of creating a new object
			// during shutdown.
			if ((Object)SingletonBehaviour<T>.s_Instance == (Object)null && !SingletonBehaviour<T>.m_IsShuttingDown)
			{
				GameObject gameObject = new GameObject(typeof(T).Name);
				SingletonBehaviour<T>.s_Instance = gameObject.AddComponent<T>();
			}
			return SingletonBehaviour<T>.s_Instance;
		}
	}

	protected void Awake()
	{
		Object.DontDestroyOnLoad(base.gameObject);
	}

	public virtual void Init()
	{
	}

	protected void OnApplicationQuit()
	{
		SingletonBehaviour<T>.m_IsShuttingDown = true;
	}
}
