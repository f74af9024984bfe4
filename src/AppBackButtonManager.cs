/*
 * Global handler for the Escape/back key, kept alive across scenes. Screens add themselves to
 * AliveList, and on Escape the manager calls a method named AppBackButtonClick, found by
 * reflection, on the most recently added object; with an empty list it toggles the exit box
 * instead. Waiting blocks further presses until RemoveObject clears it. While a tutorial instance
 * exists, Update, AddObject and RemoveObject do nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

public class AppBackButtonManager : MonoBehaviour
{
	//Singleton
	public static AppBackButtonManager	Instance { set; get; }

	/// <summary>
	/// Used as a stack: the last added object handles back. Duplicates are allowed, and Remove
	/// drops only the first match.
	/// </summary>
	public List<object>					AliveList = new List<object>();

	public bool							Waiting { set; get; }

	public MsgBoxExit					MsgExit;

	public MsgBoxYNBehaviour			MsgBoxNotice;

	/// <summary>
	/// Copied from AliveList.Count on every Update.
	/// </summary>
	public int							ListCount;

	public void Initialize()
	{
	}
	void Awake()
	{
		//Singleton
		Instance = this;

		// Persists across scene loads.
		DontDestroyOnLoad(this.gameObject);
	}

	void Start()
	{
		Waiting = false;

		MsgExit.gameObject.SetActive(false);
	}

	void Update() {

		if (TutorialManager.CreateInstance)
			return;

		ListCount = AliveList.Count;

		if (Input.GetKeyDown(KeyCode.Escape) && !Waiting)
		{
			ExecuteBack();
		}
	}

	public void AddObject(object AddObject)
	{
		if (TutorialManager.CreateInstance)
			return;

		AliveList.Add(AddObject);

	}
	public void RemoveObject(object RemoveObject)
	{
		if (TutorialManager.CreateInstance)
			return;

		// Clearing Waiting here lets the next back press through once the current top object is
		// removed.
		Waiting = false;
		AliveList.Remove(RemoveObject);
	}

	public void ClearList()
	{
		AliveList.Clear();
	}

	public bool IsHaveObject(object checkObject)
	{
		foreach (object obejctIndex in AliveList)
		{
			// Compares references, since both operands are typed object.
			if (obejctIndex == checkObject)
			{
				return true;
			}
		}

		return false;
	}

	public void AddORRemoveByActive(bool bActive, object targetObject)
	{
		if (bActive)
			AddObject(targetObject);
		else
			RemoveObject(targetObject);
	}

	public void ExecuteBack()
	{
		// Back presses are ignored while any network response or wait ID is pending.
		if (SingletonBehaviour<NetworkManager>.Instance.GetWaitResponseMsgListCount() > 0 || SingletonBehaviour<NetworkManager>.Instance.GetWaitIDListCount() > 0)
			return;

		if (AliveList.Count == 0)
		{
			Waiting = false;

			// Each press with nothing registered flips the exit box between shown and hidden.
			bool bactive = !MsgExit.gameObject.activeSelf;
			MsgExit.gameObject.SetActive(bactive);

			return;
		}

		if (Waiting == true)
			return;

		Waiting = true;

		object LastElement = AliveList[AliveList.Count - 1];
		// Non-public methods are searched too. If the object has no such method, nothing is
		// called, but Waiting stays set.
		MethodInfo info = LastElement.GetType().GetMethod("AppBackButtonClick", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);

		if (info != null)
		{
			info.Invoke(LastElement, null);
		}

		Debug.Log("Execute Back Button");
		Debug.Log(LastElement);
	}

	void EscapeBtnClick()
	{
		ExecuteBack();
	}

	/// <summary>
	///  게임을 종료하기 전에 확인 메시지 보여줌
	/// </summary>
	public void OpenQuitMsgBox(string desc_id)
	{
		MsgBoxNotice.Open(() => {
			Application.Quit();
		}, "game_end_exit", desc_id);
		// The close button is hidden, so the box cannot be dismissed through it.
		if (MsgBoxNotice.m_CloseBtn != null)
		{
			MsgBoxNotice.m_CloseBtn.gameObject.SetActive(false);
		}
	}

	public void OpenQuitMsgBoxByFullStrDesc(string descStr)
	{
		MsgBoxNotice.OpenByFullStrDesc(() => {
			Application.Quit();
		}, "game_end_exit", descStr);
		if (MsgBoxNotice.m_CloseBtn != null)
		{
			MsgBoxNotice.m_CloseBtn.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 점검중일 경우에도 이 팝업을 사용
	/// </summary>
	public void ShowServerStopPopup()
	{
		MsgBoxNotice.Open(() => {
			// Opens the community page before quitting.
			Application.OpenURL(Singleton<OptionManager>.Instance.GetCommunityURL());
			Application.Quit();
		}, "ui_server_check_title", "ui_server_check", "ui_server_cafe_check");
		if (MsgBoxNotice.m_CloseBtn != null)
		{
			MsgBoxNotice.m_CloseBtn.gameObject.SetActive(false);
		}
	}

}
