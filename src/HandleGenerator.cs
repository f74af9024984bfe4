/*
 * Hands out increasing handles. Refresh only raises the counter to the largest inventory card key,
 * e.g. with keys 3 and 7, Gen then returns 8.
 */
using UnityEngine;

public class HandleGenerator : Singleton<HandleGenerator>
{
	long m_CurHandle;

	private HandleGenerator()
	{
	}
	
	public void Refresh()
	{
		foreach (long handle in Singleton<Inventory>.Instance.Cards.Keys)
		{
			if (m_CurHandle < handle)
				m_CurHandle = handle;
		}
	}
	
	public long Gen()
	{
		return ++m_CurHandle;
	}
}
