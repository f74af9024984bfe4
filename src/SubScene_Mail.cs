/*
 * Registers the mail panel with MenuMain when present and opens it on every load.
 */
using UnityEngine;

public class SubScene_Mail : SubScene 
{
	public MailPanel m_MailPanel;

	public override eSUBSCENE eSubScne { get { return eSUBSCENE.MAIL; } }

	public override void OnLoad (GameObject hideSceneObj = null)
	{
		base.OnLoad(hideSceneObj);

		if(MenuMain.instance != null)
		{
			MenuMain.instance.MailPanel = m_MailPanel;
		}

		m_MailPanel.Open(true);
	}
}
