/*
 * A test screen for the offerwall plugin. Start adds and creates the plugin component with logging
 * on and logs its version, but initialization waits for a button press. Five stacked OnGUI buttons
 * initialize it with false or true as the second argument, show it, destroy it, or destroy it and
 * quit. Every initialize passes the same callback, which only logs the result code matched against
 * the plugin's named constants. OnApplicationPause forwards pause and resume to the plugin.
 */
using UnityEngine;


public class OfferwallSampleScripts : MonoBehaviour 
{
	const int btnNum = 5;              // 버튼 개수
	static int screenW = Screen.width  > Screen.height ? Screen.width : Screen.height;
	static int screenH = Screen.height > Screen.width ? Screen.height : Screen.width;
	static int btnWidth  = 150;         // 버튼 넓이
	static int btnHeight = 50;          // 버튼 높이
	int btnX = screenW / 2 - btnWidth / 2;     // 버튼 위치 X
	/// <summary>
	/// With width 150 on a screen whose larger side is 1920, btnX is 960 - 75 = 885, and button i's
	/// top is 334 + 50 * i.
	/// </summary>
	int btnY = screenH / 5 - btnHeight;        // 버튼 위치 Y

	private class OfferwallCallback : DRATADEXOfferwallCallback
	{
		public void onOfferwallCallback(int result)
		{
			switch(result) {	
			case DRATADEXOfferwallPlugin.OFFERWALL_OPEN:
				Debug.Log("onOfferwallCallback result : OFFERWALL_OPEN " + result );
				break;
			
			case DRATADEXOfferwallPlugin.OFFERWALL_CLOSE:
				Debug.Log("onOfferwallCallback result : OFFERWALL_CLOSE " + result );
				break;
			
			case DRATADEXOfferwallPlugin.OFFERWALL_NETWORK_DISCONNECT:
				Debug.Log("onOfferwallCallback result : OFFERWALL_NETWORK_DISCONNECT " + result );
				break;
			
			default:
				Debug.Log("onOfferwallCallback result : error " + result );
				break;
			}
		}
	}

	private int computePosY(int i)
	{
		return btnY + btnHeight * i;
	}

	private DRATADEXOfferwallPlugin offerwallPlugin = null;

	private OfferwallCallback offerwallCallback = null;
	
	// Use this for initialization
	void Start () 
	{
		offerwallCallback = new OfferwallCallback();

		offerwallPlugin = gameObject.AddComponent<DRATADEXOfferwallPlugin>();
		offerwallPlugin.createPlugin();
		offerwallPlugin.setLogged(true);
		Debug.Log(offerwallPlugin.getVersion());
	}

	void OnApplicationPause(bool isPause) 
	{ 
		if ( isPause ) 
		{
			offerwallPlugin.onActivityPaused();
		} 
		else 
		{
			offerwallPlugin.onActivityResumed();
		}
		
	}

	void OnGUI()
	{
		int i = 0;
		
		if (GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "initialize"))
		{
			Debug.Log("initialize");
			// The uid here is the literal "uid"; DRATADEXOfferwallManager passes the hub UID with
			// false instead.
			offerwallPlugin.initialize("uid", false, offerwallCallback);
		}	
		if (GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "initialize test"))
		{
			Debug.Log("initialize test");
			offerwallPlugin.initialize("uid", true, offerwallCallback);
		}
		if (GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "show"))
		{
			Debug.Log("show");
			offerwallPlugin.show();
		}	
		if (GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "destroy"))
		{
			Debug.Log("destroy");
		offerwallPlugin.destroy();
		}
		if (GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "Exit"))
		{
			Debug.Log("Exit");
			// Exit destroys the plugin before quitting, the same call the destroy button makes.
			offerwallPlugin.destroy();
			Application.Quit();
		}
	}
}
