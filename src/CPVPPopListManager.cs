/*
 * Holds PVP popups in a list used last-in-first-out. Remove drops an entry and then, through
 * reflection, calls PVPPopListCall on the newest remaining entry if its type has such an instance
 * method. Entries are compared by reference, duplicates are not rejected, and Remove takes out
 * only the first match.
 */
using UnityEngine;
using System.Collections.Generic;


public class CPVPPopListManager : Singleton<CPVPPopListManager>
{	
	private List<object> PopupList = new List<object>();
	public void AddPopup(object PopupMono)	{
		PopupList.Add(PopupMono);
	}
	public void Remove(object PopupMono) {
		PopupList.Remove(PopupMono);
		ProcNextPopup();
	}
	public bool IsHaveObject(object checkObject)
	{
		foreach(object PopupMono in PopupList)
		{
			if (PopupMono == checkObject)
			{
				return true;
			}
		}
		return false;
	}

	public void ProcNextPopup()	{
		if (PopupList.Count == 0)
		{
			//다음 처리할게 없다
			return;
		}
		object PopupObject = PopupList[PopupList.Count - 1];
		System.Reflection.MethodInfo TheMethod = PopupObject.GetType().GetMethod("PVPPopListCall", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
		if (TheMethod != null)
		{
			TheMethod.Invoke(PopupObject, null);
		}		
	}
}
