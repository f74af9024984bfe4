/*
 * On enable, fetches the friend list and, if the tab is still active when it arrives, opens the
 * friend panel for writing mail; disabling closes it.
 */
using UnityEngine;


public class Mail_WriteTab : MonoBehaviour {
	void OnEnable()
	{
		Singleton<FriendListManager>.Instance.ReqFriendList(false, () =>
			{
				if (this == null || !enabled || !gameObject.activeInHierarchy)
					return;
				MenuMain.instance.FriendListPanel.OpenSafe(true, FriendListPanel.FriendListState.WRITE_MAIL);	
			});
	}

	void OnDisable()
	{
		MenuMain.instance.FriendListPanel.OpenSafe(false, FriendListPanel.FriendListState.WRITE_MAIL);	
	}
}
