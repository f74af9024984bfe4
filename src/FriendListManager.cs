/*
 * Holds the friend list and the pending request count, and sends the network requests for them.
 * ReqFriendList clears the list, stores a callback and sends a request. OnResponse installs the
 * result, recounts requests for plain friend lists and runs the callback once. Every change to the
 * request count is pushed to each registered FriendUpdater.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendListManager : Singleton<FriendListManager>
{
	List<FriendInfo> m_FriendList = new List<FriendInfo>();
	int m_FriendReqCnt;
	HashSet<FriendUpdater> m_Updaters = new HashSet<FriendUpdater>();
	System.Action m_OnResponseFunc = null;

	private FriendListManager()
	{
	}

	public List<FriendInfo> FriendList
	{
		get { return m_FriendList; }
		private set { m_FriendList = value; }
	}
	
	public int FriendReqCnt
	{
		get { return m_FriendReqCnt; }
		set
		{
			m_FriendReqCnt = value;
			
			// Every set notifies all registered updaters, even when the value is unchanged.
			UpdateUpdater();
		}
	}

	public FriendInfo LastPlayedPartner { get; set; }
	public int JoinCount { get; set; }
	public int JoinFP { get; set; }

	public void RegisterUpdater(FriendUpdater updater)
	{
		if (m_Updaters.Contains(updater) == false)
		{
			m_Updaters.Add(updater);
		}
	}

	public void DeregisterUpdater(FriendUpdater updater)
	{
		if (m_Updaters.Contains(updater) == true)
		{
			m_Updaters.Remove(updater);
		}
	}

	void UpdateUpdater()
	{
		foreach (FriendUpdater updater in m_Updaters)
		{
			updater.UpdateData();
		}
	}

	public void ReqFriendList(bool isIncludeRecommendList, System.Action onResponseFunc)
	{
		// Replaces any callback still waiting, so only the latest request's callback runs.
		m_OnResponseFunc = onResponseFunc;
		
		object sendForm = null;
		if (isIncludeRecommendList == true)
			sendForm = new CS_FriendAndRecommend();
		else sendForm = new CS_Friend();

		m_FriendList.Clear();
		
		NetworkManager.Instance.ReqSendMsg(sendForm);
	}
	
	public void OnResponse(List<FriendInfo> friendList, bool isIncludeRecommendList)
	{
		// Takes the given list object itself, so later changes the caller makes to it show here
		// too.
		FriendList = friendList;

		if (isIncludeRecommendList == false)
		{
			// Only plain friend lists recount requests; a list with recommendations leaves
			// FriendReqCnt as it was.
			RefreshFriendReqCnt();
		}
		
		if (m_OnResponseFunc != null)
		{
			m_OnResponseFunc();
			m_OnResponseFunc = null;
		}
	}
	
	void RefreshFriendReqCnt()
	{
		int reqCnt = 0;
		foreach (FriendInfo info in FriendList)
		{
			if (info.State == FriendInfo.FriendState.REQUEST)
			{
				++reqCnt;
			}
		}
		FriendReqCnt = reqCnt;
	}

	public int GetFriendCnt()
	{
		int reqCnt = 0;
		foreach (FriendInfo info in FriendList)
		{
			if (info.State == FriendInfo.FriendState.ALREADY_FRIEND)
			{
				++reqCnt;
			}
		}
		return reqCnt;
	}
}
