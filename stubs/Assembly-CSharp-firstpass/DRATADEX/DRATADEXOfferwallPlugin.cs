// Stand-in for the publisher SDK's offerwall plugin; not the SDK. There are no offers: show() reports
// OFFERWALL_CLOSE to the callback next frame.
using UnityEngine;

public class DRATADEXOfferwallPlugin : MonoBehaviour
{
	public const int OFFERWALL_OPEN = -11;
	public const int OFFERWALL_CLOSE = -12;
	public const int OFFERWALL_NETWORK_DISCONNECT = -13;

	private object m_Callback;

	public void createPlugin() { }
	public void setLogged(bool logged) { }
	/// <summary>callback: a DRATADEXOfferwallCallback (declared in the game's UtilClass.cs, which this assembly cannot see).</summary>
	public void initialize(string uid, bool test, object callback) { m_Callback = callback; }
	public void onActivityPaused() { }
	public void onActivityResumed() { }
	public void destroy() { }
	public string getVersion() { return "1.0.0"; }

	public void show()
	{
		object callback = m_Callback;
		PlayerLoop.Post(() => DRATADEXStandIns.Invoke(callback, "DRATADEXOfferwallCallback", "onOfferwallCallback", OFFERWALL_CLOSE));
	}
}
