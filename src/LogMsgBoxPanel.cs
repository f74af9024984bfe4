/*
 * Shows a log box whose label accumulates lines, with buttons to clear it, close it and reopen it.
 * Opening also starts a coroutine that adds a collider to the content and resets the scroll
 * position.
 */
using UnityEngine;
using System.Collections;

public class LogMsgBoxPanel : MonoBehaviour 
{
	public GameObject m_LogMsgBoxObj;
	public GameObject m_OpenBtnObj;
	public UIDraggablePanel m_ScrollPanel;
	public GameObject m_ContentObj;
	public UILabel m_Label;
	
	public void AddLog(string logStr, bool bClearPrevLogs = false)
	{
		// A clear replaces the whole text. Otherwise a newline separates the new line from the
		// existing text, except when the label is empty, so the first line has no leading break.
		if (bClearPrevLogs) m_Label.text = logStr;
		else m_Label.text += string.IsNullOrEmpty(m_Label.text) ? logStr : string.Format("\n{0}", logStr);
	}

	void OnClickClearBtn()
	{
		AddLog(string.Empty, true); 
	}

	void OnClickCloseBtn()
	{
		m_LogMsgBoxObj.SetActive(false);
		m_OpenBtnObj.SetActive(true);
	}
	void OnClickOpenBtn()
	{
		m_LogMsgBoxObj.SetActive(true);
		m_OpenBtnObj.SetActive(false);

		StartCoroutine(ResetScrollRoutine());
	}

	IEnumerator ResetScrollRoutine()
	{
		// The two fixed-update waits put the collider and scroll reset a couple of physics steps
		// after the box is activated.
		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();

		NGUITools.AddWidgetCollider(m_ContentObj);

		m_ScrollPanel.SetDragAmount(0, 1, false);
		m_ScrollPanel.SetDragAmount(0, 1, true);
	}
}
