/*
 * Adds nothing beyond the base Awake, and SetItemInfo is empty.
 */
using UnityEngine;

public class CSmallMissionListItem : MissionListItem
{
	protected override void Awake()
	{
		base.Awake();
	}
	
	public void SetItemInfo()
	{	}
}
