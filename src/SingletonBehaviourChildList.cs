/*
 * Tracks every SingletonBehaviourChild so that one call can send each of them a DetachParent
 * message, which unparents them all before a scene change.
 */
using System.Collections.Generic;
using UnityEngine;

public static class SingletonBehaviourChildList
{
	private static HashSet<MonoBehaviour> m_List = new HashSet<MonoBehaviour>();

	public static void Add(MonoBehaviour behaviour)
	{
		m_List.Add(behaviour);
	}

	public static void DetachParent()
	{
		foreach (MonoBehaviour item in m_List)
		{
			// Uses SendMessage by method name, so the name must match
			// SingletonBehaviourChild.DetachParent.
			item.SendMessage("DetachParent");
		}
	}
}
