// Stand-in for the publisher SDK's active-user plugin (device id, terms of use); not the SDK. start() makes the
// device id known next frame and reports "0" to the active-user callback; the terms dialog is closed at once.
public class DRATADEXActiveUserPlugin
{
	private string m_ActiveUserObject, m_ActiveUserMethod, m_AgreeObject, m_AgreeMethod;
	private int m_EnableUserAgreeUI;
	private bool m_Started;

	public string getVersion() { return "1.0.0"; }
	public void setLogged(bool logged) { }
	public void setEnableUserAgreeUI(int enable) { m_EnableUserAgreeUI = enable; }
	public void onApplicationPaused() { }
	public void onApplicationResumed() { }

	public void setActiveUserCallback(string objectName, string method)
	{
		m_ActiveUserObject = objectName;
		m_ActiveUserMethod = method;
	}

	public void setUserAgreeCallback(string objectName, string method)
	{
		m_AgreeObject = objectName;
		m_AgreeMethod = method;
	}

	/// <summary>The device id; empty until start() has been answered.</summary>
	public string getDID()
	{
		return m_Started ? DRATADEXHub2Plugin.HubPlugin.DeviceId : string.Empty;
	}

	public void start()
	{
		UnityEngine.PlayerLoop.Post(() => m_Started = true);
		if (m_EnableUserAgreeUI == 1)
			showUserAgreeTerms();
		if (m_ActiveUserObject != null)
			DRATADEXStandIns.Send(m_ActiveUserObject, m_ActiveUserMethod, "0");
	}

	public void showUserAgreeTerms()
	{
		if (m_AgreeObject != null)
			DRATADEXStandIns.Send(m_AgreeObject, m_AgreeMethod, "0");
	}
}
