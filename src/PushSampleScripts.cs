using UnityEngine;


public class PushSampleScripts : MonoBehaviour {	
	
	private const int btnNum = 6;
	
#if UNITY_EDITOR
	static int screenW = Screen.width;
	static int screenH = Screen.height;
	static int btnWidth = 200;
	static int btnHeight = 66;
#else
	static int screenW = Screen.width > Screen.height ? Screen.width : Screen.height;
	static int screenH = Screen.height > Screen.width ? Screen.height : Screen.width;
	static int btnWidth = 150;
	static int btnHeight = 50;
#endif

	private int btnX = (screenW / 2) - (btnWidth / 2);	
	private int btnY = (screenH / btnNum) - (btnHeight);
	private int computePosY(int i) {
		return btnY + (btnHeight*i);
	}

	private DRATADEXPushPlugin pushPlugin;
    private PushCallback pushCallback = null;
    private bool testOperationOnRunningFlag = true;
	
	void Start() {
		pushCallback = new PushCallback ();

		pushPlugin = gameObject.AddComponent<DRATADEXPushPlugin>();        
		pushPlugin.createPlugin();

		pushPlugin.setLogged(true);

		Debug.Log(pushPlugin.getVersion());
	}

	void OnGUI() {
		int btnIndex = 0;
        if(GUI.Button (new Rect(btnX ,computePosY(btnIndex++), btnWidth, btnHeight), "registerLocalpush")){
            Debug.Log("registerLocalpush");
			pushPlugin.registerLocalpush(1, "I'mTitle", "thisis MSG", "that's Ticker", "bar,popup", string.Empty, string.Empty, "app", 5);
        }
        if(GUI.Button (new Rect(btnX ,computePosY(btnIndex++), btnWidth, btnHeight), "unRegisterLocalpush")){
            Debug.Log("unRegisterLocalpush");
			pushPlugin.unRegisterLocalpush(1);
        }

        if(GUI.Button (new Rect(btnX ,computePosY(btnIndex++), btnWidth, btnHeight), "registerUnityCallbackHandler")){
			Debug.Log("registerUnityCallbackHandler");
            pushPlugin.registerUnityCallbackHandler(pushCallback);
        }
        if(GUI.Button (new Rect(btnX ,computePosY(btnIndex++), btnWidth, btnHeight), "unRegisterUnityCallbackHandler")){
            Debug.Log("unRegisterUnityCallbackHandler");
            pushPlugin.unRegisterUnityCallbackHandler();
        }

        if(GUI.Button (new Rect(btnX ,computePosY(btnIndex++), btnWidth, btnHeight), "setOperationLocalPushOnRunning")){
            Debug.Log("setOperationLocalPushOnRunning");
            Debug.Log("testOperationOnRunningFlag : " + testOperationOnRunningFlag);
            pushPlugin.setOperationLocalPushOnRunning(testOperationOnRunningFlag);
            testOperationOnRunningFlag = !testOperationOnRunningFlag;
        }

        if(GUI.Button (new Rect(btnX ,computePosY(btnIndex++), btnWidth, btnHeight), "Exit")){
            Debug.Log("Exit");
            pushPlugin.destroy();
			Application.Quit();
        }
	}    

    class PushCallback : DRATADEXPushCallback
    {
        public void onReceivedGCMPush (int pushID, int remainPushCallback)
        {
            Debug.Log ("onReceivedGCMPush pushID : " + pushID + ", remainPushCallback : " + remainPushCallback);
        }

        public void onReceivedLocalPush (int pushID, int remainPushCallback)
        {
            Debug.Log ("onReceivedLocalPush pushID : " + pushID + ", remainPushCallback : " + remainPushCallback);
        }
    }
}
