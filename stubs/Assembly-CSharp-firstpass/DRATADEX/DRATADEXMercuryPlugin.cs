// Stand-in for the publisher SDK's notice and event plugin (Mercury); not the SDK. It has no notices to show:
// each show reports MERCURY_DATA_IS_NOT_AVAILABLE to the callback next frame, -10 on the staging server and -20 on
// the live one, as the game's callback lists them.
using UnityEngine;

public class DRATADEXMercuryPlugin : MonoBehaviour
{
	const int MERCURY_DATA_IS_NOT_AVAILABLE = -10;
	const int MERCURY_DATA_IS_NOT_AVAILABLE_LIVE = -20;

	private object m_Callback;
	private bool m_Staging;

	public void createPlugin() { }
	/// <summary>callback: an IMercuryCallback (declared in the game's UtilClass.cs, which this assembly cannot see).</summary>
	public void setCallback(object callback) { m_Callback = callback; }
	public void setIsUsingStaging(bool staging) { m_Staging = staging; }
	public void setLog(bool log) { }
	public void setUid(string uid) { }
	public void setPaused() { }
	public void setResumed() { }
	public void showForNotice(string uid) { Report(); }
	public void forcedShowForNotice(string uid) { Report(); }
	public void showForEvent(string uid) { Report(); }
	public void forcedShowForEvent(string uid) { Report(); }

	private void Report()
	{
		object callback = m_Callback;
		int result = m_Staging ? MERCURY_DATA_IS_NOT_AVAILABLE : MERCURY_DATA_IS_NOT_AVAILABLE_LIVE;
		PlayerLoop.Post(() => DRATADEXStandIns.Invoke(callback, "IMercuryCallback", "onMercuryResult", result));
	}
}
