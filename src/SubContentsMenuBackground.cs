using UnityEngine;

/// <summary>
/// Background behind the game lists. It slides in and out like the other come-out panels; ParentBG is
/// the background picture itself, which the league list hides and which opening shows again.
/// </summary>
public class SubContentsMenuBackground : SimpleComeOutBehaviour
{
	public Transform ParentBG;

	public override void setOpen()
	{
		ParentBG.gameObject.SetActive(true);
		base.setOpen();
	}
}
