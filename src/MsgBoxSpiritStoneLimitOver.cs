/*
 * Shows a one-button warning when the spirit stone count is over the inventory limit, and closes
 * itself when it is not. Open checks SpiritStoneInventory, records the top object's position once,
 * and moves that object along z relative to the box. It then fills the title, message and limit
 * line from DBManager text. The close button is hidden only while the main scene shows a page
 * other than its main page. OnClose puts the top object back, and while enabled the box is
 * registered with AppBackButtonManager.
 */
using UnityEngine;

public class MsgBoxSpiritStoneLimitOver : MsgBoxMultiBtnBahviour
{
	public UILabel m_CurLimitLabel;

	public GameObject m_TopObj;

	public GameObject m_CloseBtnObj;

	private Vector3 m_TopObjOriginPos;

	private UIRoot m_Root;

	private bool m_IsInit;

	/// <summary>
	/// Adds this box to the back-button manager only if it is not already listed, so re-enabling
	/// never registers it twice, and clears Waiting.
	/// </summary>
	private void OnEnable()
	{
		if (!AppBackButtonManager.Instance.IsHaveObject(this))
		{
			AppBackButtonManager.Instance.AddObject(this);
			AppBackButtonManager.Instance.Waiting = false;
		}
	}

	private void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
	}

	/// <summary>
	/// Runs once. m_Root is looked up only when m_TopObj is set, which is the same condition under
	/// which Open reads it.
	/// </summary>
	private void Init()
	{
		if (!m_IsInit)
		{
			if (m_TopObj != null)
			{
				m_TopObjOriginPos = m_TopObj.transform.position;
				m_Root = NGUITools.FindInParents<UIRoot>(base.gameObject);
			}
			m_IsInit = true;
		}
	}

	public bool Open()
	{
		Init();
		// Over means strictly above the cap. With a cap of 100, 101 stones opens the box and 100
		// returns false, closing it if it is showing.
		if (!Singleton<SpiritStoneInventory>.Instance.IsSpiritStoneCntOver)
		{
			if (base.gameObject.activeSelf)
			{
				Close(true);
			}
			return false;
		}
		if (m_TopObj != null)
		{
			// Keeps x and y but sets z to the box's z minus twice the UIRoot's z scale. OnClose
			// undoes this.
			m_TopObj.transform.position = new Vector3(m_TopObjOriginPos.x, m_TopObjOriginPos.y, base.gameObject.transform.position.z - m_Root.transform.localScale.z * 2f);
		}
		Open(SingletonBehaviour<DBManager>.Instance.GetText("ui_item_have_excess"), SingletonBehaviour<DBManager>.Instance.GetText("ui_item_have_exc_caution"), OnClose, new BtnInfo[1] { new BtnInfo(SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_confirm"), OnClickOKBtn, true) });
		m_CurLimitLabel.text = string.Format("[FEF2A2]{0}[-] {1}[C5FE00]/{2}[-]", SingletonBehaviour<DBManager>.Instance.GetText("ui_error_limitover_now"), Singleton<SpiritStoneInventory>.Instance.CurSpiritStoneCnt, Singleton<SpiritStoneInventory>.Instance.MaxSpiritStoneCnt);
		// True in any scene but MAIN, or in MAIN on its main page.
		bool active = (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.MAIN && MenuMain.instance.CurPage == eMAINPAGE.MAIN) || SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene != eSCENE.MAIN;
		m_CloseBtnObj.SetActive(active);
		return true;
	}

	private void OnClickOKBtn()
	{
		// On the main page of the main scene, OK advances the menu instead of closing the box.
		if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.MAIN && MenuMain.instance.CurPage == eMAINPAGE.MAIN)
		{
			MenuMain.instance.RightArrowClick();
		}
		else
		{
			Close(true);
		}
	}

	private void OnClose()
	{
		if (m_TopObj != null)
		{
			m_TopObj.transform.position = m_TopObjOriginPos;
		}
	}

	private void CloseBtnClick()
	{
		Close(true);
	}

	/// <summary>
	/// The back button only clears Waiting. It does not close the box.
	/// </summary>
	public void AppBackButtonClick()
	{
		AppBackButtonManager.Instance.Waiting = false;
	}
}
