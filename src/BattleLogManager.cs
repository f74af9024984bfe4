/*
 * Creates and animates battle notification entries for each player. CreateLog instantiates a log
 * prefab under the player's back panel and attaches the Log_Base subclass named by the log type.
 * Entries slide into place and fade, and when the fade ends each entry is removed from the
 * player's m_LogList and destroyed. The player's list and MoveLog flag decide whether a new entry
 * animates at once or waits for UpdateLogItemPosition.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

//! 전투 알림창 관리자
public class BattleLogManager : MonoBehaviour
{
	public const float c_fLogMoveTime = 0.2f;				//!< 알림창 이동 시간
	public const float c_fLogAlphaTime = 0.2f;				//!< 알림창 사라지는 시간

	private void Awake()
	{
		Instance = this;
	}

	private void OnDestroy()
	{
		Instance = null;
	}

	public static BattleLogManager Instance
	{
		get;
		set;
	}

	public void CreateLog(User player, eBATTLELOG type, int value1 = 0, int value2 = 0, int value3 = 0)
	{
		// Only passive-skill logs are de-duplicated: an existing LOG_SkillPassive with the same
		// value1 (the skill id) stops creation, while other types can repeat.
		foreach (GameObject log in player.m_LogList)
		{
			Log_Base baselog = log.GetComponent(type.ToString()) as Log_Base;
			if (baselog != null)
			{
				if (baselog is LOG_SkillPassive == true && (baselog as LOG_SkillPassive).m_Value1 == value1)
					return;
			}
		}

		Transform Log = BackBarPanelManager.Instance.GetPlayerBackPanel(player).Find("Log");
		GameObject NewLog = Instantiate(Resources.Load("Prefab/Battle_New/BattleLog")) as GameObject;
		NewLog.transform.parent = Log;
		NewLog.transform.localScale = Vector3.one;
		// The first entry starts at the start position, and later entries wait at the end position
		// raised by m_fEndHidePosY.
		if (player.m_LogList.Count == 0)
			NewLog.transform.localPosition = Vector3.right * player.m_fLogStartPos[0] + Vector3.up * player.m_fLogStartPos[1] + Vector3.back;
		else
			NewLog.transform.localPosition = Vector3.right * player.m_fLogEndPos[0] + Vector3.up * player.m_fLogEndPos[1] + Vector3.up * player.m_fEndHidePosY + Vector3.back;

		player.m_LogList.Add(NewLog);
		// The component is added by the enum value's name, so each eBATTLELOG name must match a
		// Log_Base subclass for the GetComponent calls below.
		NewLog.AddComponent(type.ToString());
		NewLog.GetComponent<Log_Base>().SetBattleLog(player, type, value1, value2, value3);
		NewLog.GetComponent<TweenAlpha>().enabled = false;

		// The sole entry starts fading and sliding at once, and MoveLog marks that movement is
		// running.
		if (player.m_LogList.Count == 1)
		{
			player.MoveLog = true;
			NewLog.GetComponent<TweenAlpha>().Play(true);
			NewLog.GetComponent<TweenAlpha>().Reset();
			NewLog.GetComponent<TweenAlpha>().onFinished = delegate(UITweener tween) { EndTweenAlpha(tween, player); };

			NewLog.GetComponent<Log_Base>().m_Move = false;
			Vector3 pos = Vector3.right * player.m_fLogEndPos[0] + Vector3.up * player.m_fLogEndPos[1] + Vector3.back;
			TweenPosition Tween = TweenPosition.Begin(NewLog, c_fLogMoveTime, pos);
			Tween.onFinished = player.UpdateLogItemPosition; 
		}
		else
		{
			// With other entries already present, this one only moves now if no movement is
			// running; otherwise it waits in the list.
			if (player.MoveLog == false)
				player.UpdateLogItemPosition(NewLog.GetComponent<TweenAlpha>());
		}
	}

	private void EndMoveAddObject(UITweener tween)
	{
		tween.GetComponent<CSwitchOnOff2>().enabled = true;
		Log_Base CBattleLogBase = tween.GetComponent<Log_Base>();
		// The first entry still flagged m_Move slides to the end position and fades, and entries
		// already moved are spaced above it; with m_fLogSpace 30, index 2 sits 60 units higher.
		if (CBattleLogBase.m_player.m_LogList.Count == 1)
			return;
		bool IsEnd = true;
		for (int i = 0; i < CBattleLogBase.m_player.m_LogList.Count; i++)
		{
			Vector3 pos = Vector3.right * CBattleLogBase.m_player.m_fLogEndPos[0] + Vector3.up * CBattleLogBase.m_player.m_fLogEndPos[1] + Vector3.back;
            GameObject LogObject = CBattleLogBase.m_player.m_LogList[i];
			if (LogObject.GetComponent<Log_Base>().m_Move == true && IsEnd == true)
			{
				IsEnd = false;
				LogObject.GetComponent<Log_Base>().m_Move = false;
				TweenPosition Tween = TweenPosition.Begin(LogObject, c_fLogMoveTime, pos);
				Tween.onFinished = EndMoveAddObject;

				LogObject.GetComponent<TweenAlpha>().Play(true);
				LogObject.GetComponent<TweenAlpha>().Reset();
				LogObject.GetComponent<TweenAlpha>().onFinished = delegate(UITweener tweenalpha) { EndTweenAlpha(tweenalpha, CBattleLogBase.m_player); };
			}
			else if (LogObject.GetComponent<Log_Base>().m_Move == false)
			{
				pos += Vector3.up * (i * CBattleLogBase.m_player.m_fLogSpace);
				TweenPosition Tween = TweenPosition.Begin(LogObject, c_fLogMoveTime, pos);
				Tween.onFinished = EndMoveGapPos;
			}
		}
	}

	private void EndMoveGapPos(UITweener tween)
	{
		tween.GetComponent<CSwitchOnOff2>().enabled = true;
	}

	public void CreateLogDelay(float fDelay, User player, eBATTLELOG type, int value1 = 0, int value2 = 0, int value3 = 0)
	{
		// The log is never created if this object is destroyed or deactivated before the delay
		// ends, because Unity stops the coroutine.
		StartCoroutine(CreateLogCoroutine(fDelay, player, type, value1, value2, value3));
	}

	private IEnumerator CreateLogCoroutine(float fDelay, User player, eBATTLELOG type, int value1, int value2, int value3)
	{
		yield return new WaitForSeconds(fDelay);
		CreateLog(player, type, value1, value2, value3);
	}

	private void EndTweenAlpha(UITweener tween, User player)
	{
		GameObject LogObject = tween.transform.gameObject;
		// Removing the entry from the list before Destroy keeps m_LogList free of destroyed
		// entries.
		player.m_LogList.Remove(LogObject);
		GameObject.Destroy(LogObject);
	}

	public void DestroyLog(GameObject LogObject)
	{
		GameObject.Destroy(LogObject);
	}
}
