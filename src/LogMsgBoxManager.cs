/*
 * Writes each log string to the Unity console through Debug.Log.
 */
using UnityEngine;

public class LogMsgBoxManager : Singleton<LogMsgBoxManager> 
{
	private LogMsgBoxManager() {}

	public void AddLog(string logStr, bool bClearPrevLogs = false)
	{
		Debug.Log(logStr);
	}
}
