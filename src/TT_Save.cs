/*
 * Sends the current tutorial step through NetworkManager and also stores it locally under the
 * TS_Step preference.
 */
using UnityEngine;

public class TT_Save : TT_Common
{
	public override void StartScript()
	{
		// サーバーに送信
		CS_Tutorial send = new CS_Tutorial();
		send.value = TutorialManager.Instance.m_CurrentStep;
		NetworkManager.Instance.ReqSendMsg( send );

		PlayerPrefs.SetInt( "TS_Step", TutorialManager.Instance.m_CurrentStep);
	}
}
