/*
 * While enabled, shows the friend request count and a marker object, and is refreshed by
 * FriendListManager.
 */
using UnityEngine;

public class FriendUpdater : MonoBehaviour
{
	public UILabel m_ReqCntLabel;

	public GameObject m_NewObj;

	void OnEnable()
	{
		Singleton<FriendListManager>.Instance.RegisterUpdater(this);
		// Refreshes at once, because count changes made while this was disabled were not delivered
		// to it.
		UpdateData();
	}

	void OnDisable()
	{
		Singleton<FriendListManager>.Instance.DeregisterUpdater(this);
	}

	public virtual void UpdateData()
	{
		int reqCnt = Singleton<FriendListManager>.Instance.FriendReqCnt;
		if (m_ReqCntLabel != null)
		{
			m_ReqCntLabel.text = reqCnt.ToString();
		}
		if (m_NewObj != null)
		{
			m_NewObj.SetActive(reqCnt > 0);
		}
	}
}
