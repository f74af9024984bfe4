/*
 * Keeps a list of named messages with optional arguments in one shared instance. PutMsg appends,
 * and duplicates are kept. HasMsg checks whether a name is present. PopMsg delivers the oldest
 * message to a GameObject through SendMessage, and PopAllMsg delivers all of them in insertion
 * order; both remove what they delivered.
 */
using System.Collections.Generic;
using UnityEngine;

public class MsgOverScenesManager : Singleton<MsgOverScenesManager>
{
	private class MsgInfo
	{
		public string msg;
		public object val;
		
		public MsgInfo(string _msg, object _val)
		{
			this.msg = _msg;
			this.val = _val;
		}
	}

	private List<MsgInfo> m_MsgList = new List<MsgInfo> ();

	private MsgOverScenesManager () {}

	public void PutMsg(string msg, object val = null)
	{
		m_MsgList.Add (new MsgInfo (msg, val));
	}

	public bool HasMsg(string msg)
	{
		foreach (MsgInfo info in m_MsgList)
		{
			if (info.msg == msg)
			{
				return true;
			}
		}
		
		return false;
	}

	public void PopAllMsg(GameObject receiverObj)
	{
		foreach (MsgInfo info in m_MsgList)
		{
			// With DontRequireReceiver, a message with no matching method is dropped silently, and
			// it is still cleared afterwards.
			receiverObj.SendMessage(info.msg, info.val, SendMessageOptions.DontRequireReceiver);
		}

		m_MsgList.Clear();
	}

	public void PopMsg(GameObject receiverObj)
	{
		if (m_MsgList.Count > 0)
		{
			receiverObj.SendMessage (m_MsgList [0].msg, m_MsgList [0].val, SendMessageOptions.DontRequireReceiver);

			m_MsgList.RemoveAt (0);
		}
	}
}
