/*
 * Opens and closes the mail window. The first call wires the checkboxes to the read and write tabs
 * and makes the end of the first close animation deactivate the panel. Opening checks the read
 * tab, and closing unchecks both tabs and plays every close animation.
 */
using System.Collections.Generic;
using UnityEngine;

public class MailPanel : MonoBehaviour {
	public List<SimpleComeOutBehaviour> m_ComeOutObjList;

	public UICheckbox m_ReadMailRadioBtn;
	public UICheckbox m_WriteMailRadioBtn;
	public TabPageBehaviour m_ReadMailTab;
	public TabPageBehaviour m_WriteMailTab;

	bool m_IsInit = false;

	void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject(this);
	}

	void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
	}

	void Init() {
		if(!m_IsInit) {
			// m_ComeOutObjList needs at least one entry, and the panel stays active until this
			// animation ends.
			m_ComeOutObjList[0].OnEndCloseFunc = delegate() {
				gameObject.SetActive(false);
			};


			m_ReadMailRadioBtn.onStateChange = delegate(bool state) {
				m_ReadMailTab.OnStateChange(state);
			};


			m_WriteMailRadioBtn.onStateChange = delegate(bool state) {
				m_WriteMailTab.OnStateChange(state);
			};
			m_IsInit = true;
		}

	}

	public void Open(bool flag) {
		Init();
		
		if(flag) {
			gameObject.SetActive(true);
			foreach(SimpleComeOutBehaviour behaviour in m_ComeOutObjList) {
				behaviour.setOpen();
			}
			m_ReadMailRadioBtn.isChecked = true;

		} else {
			// Raising optionCanBeNone lets both radio buttons go unchecked, which turns both tabs
			// off through the handlers wired in Init.
			m_ReadMailRadioBtn.optionCanBeNone = true;
			m_WriteMailRadioBtn.optionCanBeNone = true;
			m_ReadMailRadioBtn.isChecked = false;
			m_WriteMailRadioBtn.isChecked = false;
			m_ReadMailRadioBtn.optionCanBeNone = false;
			m_WriteMailRadioBtn.optionCanBeNone = false;

			foreach(SimpleComeOutBehaviour behaviour in m_ComeOutObjList) {
				behaviour.setClose();
			}
		}
	}

	public void OnClickMailListItemBody(MailListItem item) {
		m_ReadMailTab.GetComponent<Mail_ReadTab>().OnClickMailListItemBody(item);
	}
	public void OnClickMailListItemReceiveBtn(MailListItem item) {
		m_ReadMailTab.GetComponent<Mail_ReadTab>().OnClickMailListItemReceiveBtn(item);
	}

	public void AppBackButtonClick()
	{
		MenuMain.instance.onGotoBack();
	}
}
