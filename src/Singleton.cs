/*
 * Creates one T per type on first use, even if T has only a private constructor.
 */
using System;

public class Singleton<T>
{
	public static T Instance
	{
		get;
		private set;
	}

	static Singleton()
	{
		Singleton<T>.Instance = (T)((object)global::System.Activator.CreateInstance(typeof(T), true));
	}
}
