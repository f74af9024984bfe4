/*
 * A test screen for the Mercury plugin. Start creates the plugin component, attaches a callback
 * that only logs each result, selects the staging server and sets a fixed uid. Five stacked OnGUI
 * buttons then call the plugin's notice and event show methods directly. OnApplicationPause
 * forwards pause and resume to the same plugin, so it relies on Start having run first.
 */
using UnityEngine;

public class MercurySample : MonoBehaviour 
{
    private class MercuryCB : IMercuryCallback
    {
		public void onMercuryResult(int result)
		{
			Debug.Log("Result : " + result);
		}
    }

	const int btnNum = 5;              // 버튼 개수
	/// <summary>
	/// screenW and screenH both take the larger screen dimension, read once when the class is
	/// initialized. On 1920x1080 both are 1920, so btnX is 960 - 100 = 860, btnY is 384 - 50 = 334,
	/// and button i starts at 334 + 50 * i.
	/// </summary>
	static int screenW = Screen.width  > Screen.height ? Screen.width : Screen.height;
	static int screenH = Screen.height > Screen.width ? Screen.height : Screen.width;
	static int btnWidth  = 200;         // 버튼 넓이
	static int btnHeight = 50;          // 버튼 높이
	int btnX = screenW / 2 - btnWidth / 2;     // 버튼 위치 X
	int btnY = screenH / 5 - btnHeight;        // 버튼 위치 Y

    private static DRATADEXMercuryPlugin mercuryPlugin;
    private static MercuryCB mercuryCB;
    static string uid = "1234343423";
    
    private int computePosY(int i)
    {
        return btnY+ btnHeight * i;
    }
    
	// Use this for initialization
	void Start () 
	{
		mercuryCB = new MercuryCB();
		mercuryPlugin = gameObject.AddComponent<DRATADEXMercuryPlugin>();
		mercuryPlugin.createPlugin();
		mercuryPlugin.setLog(true);
		mercuryPlugin.setCallback(mercuryCB);
		// Per the result codes listed on DRATADEXMercuryManager, staging reports -10, -9 and -7.
		mercuryPlugin.setIsUsingStaging(true); //staging server 사용
		mercuryPlugin.setUid(uid);
	}

    void OnApplicationPause(bool isPause) 
    { 
		if ( isPause ) 
		{
			mercuryPlugin.setPaused();
		} 
		else 
		{
			mercuryPlugin.setResumed();
		}
		
	}

    void OnGUI()
    {
		int i = 0;
			
		// Each click calls the plugin straight away; unlike DRATADEXMercuryManager, nothing here
		// tracks whether a popup is already open, so repeated clicks each reach the plugin.
		if (GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "Show Notice Button"))
		{
			Debug.Log("I'm your Show Notice Button click!");
			mercuryPlugin.showForNotice(uid);
		}
		if (GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "Forced Show Notice Button"))
		{
			Debug.Log("I'm your Forced Show Notice Button click!");
			mercuryPlugin.forcedShowForNotice(uid);
		}
		if (GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "Show Event Button"))
		{
			Debug.Log("I'm your Show Event Button click!");
			mercuryPlugin.showForEvent(uid);
		}
		if (GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "Forced Show Event Button"))
		{
			Debug.Log("I'm your Forced Show Event Button click!");
			mercuryPlugin.forcedShowForEvent(uid);
		}
		if (GUI.Button(new Rect(btnX, computePosY(i++), btnWidth, btnHeight), "Exit"))
		{
			Debug.Log("Exit");
			Application.Quit();
		}
    }
}
