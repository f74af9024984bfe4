// Stand-in for the publisher SDK's offerwall plugin; not the SDK. There are no offers: once initialized (and until
// destroyed), show() reports OFFERWALL_CLOSE to the callback next frame. With its log on, it logs each call.
using UnityEngine;

public class DRATADEXOfferwallPlugin : MonoBehaviour
{
	public const int OFFERWALL_OPEN = -11;
	public const int OFFERWALL_CLOSE = -12;
	public const int OFFERWALL_NETWORK_DISCONNECT = -13;

	private object m_Callback;
	private bool m_Logged;

	public void createPlugin() { }
	public void setLogged(bool logged) { m_Logged = logged; }
	public void onActivityPaused() { }
	public void onActivityResumed() { }
	public string getVersion() { return "1.0.0"; }

	/// <summary>callback: a DRATADEXOfferwallCallback (declared in the game's UtilClass.cs, which this assembly cannot see).</summary>
	public void initialize(string uid, bool test, object callback)
	{
		m_Callback = callback;
		Log("initialized for " + uid + (test ? " (test)" : ""));
	}

	public void destroy()
	{
		m_Callback = null;
		Log("destroyed");
	}

	public void show()
	{
		object callback = m_Callback;
		Log(callback == null ? "show: not initialized" : "show: no offers");
		if (callback != null)
			PlayerLoop.Post(() => DRATADEXStandIns.Invoke(callback, "DRATADEXOfferwallCallback", "onOfferwallCallback", OFFERWALL_CLOSE));
	}

	private void Log(string text)
	{
		if (m_Logged)
			Debug.Log("Offerwall: " + text);
	}
}
