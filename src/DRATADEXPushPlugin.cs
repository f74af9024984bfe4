/*
 * Wraps a Java push object built on the current Android activity and forwards each call by method
 * name with its arguments unchanged. createPlugin must run first, because every other forwarding
 * method uses the object it stores. Incoming pushes come back as tab-separated strings, sent to
 * this component through the game object name passed in registerUnityCallbackHandler. The two
 * setOnReceived methods parse these strings for the stored callback.
 */
using UnityEngine;

/**
 * DRATADEX push framework
 * @date 2013-09-23
 * @version 1
 */ 
public class DRATADEXPushPlugin : MonoBehaviour {
	
	public const int GCMPush = 1;
	public const int LocalPush = 2;
	
	/// <summary>
	/// getPush returns one of these values. The manager treats DEFAULT_TRUE and USER_TRUE as on,
	/// and it sends USER_TRUE or USER_FALSE when the player switches pushes.
	/// </summary>
	public const int DEFAULT_FALSE = 0;
	public const int DEFAULT_TRUE = 1;	
	public const int USER_FALSE = 2;
	public const int USER_TRUE = 3;

    private DRATADEXPushCallback pushCB;
	private AndroidJavaObject pushPlugin;
	
	public void createPlugin() {
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		// The activity goes to the Java constructor, and the object is kept for every later call.
		pushPlugin = new AndroidJavaObject("com.galrarex.module.push.unityplugin.PushUnityPlugin", currentActivity);
	}
	
	public string getVersion() {
		return pushPlugin.Call<string>("getVersion") ;
	}
	
	public void setPush(int push){
		pushPlugin.Call("setPush", push);
	}
	
	public void setSound(int sound){
		pushPlugin.Call("setSound", sound);
	}
	
	public void setVib(int vib){
		pushPlugin.Call("setVib", vib);
	}

	public int getPush(){
		return pushPlugin.Call<int>("getPush");
	}
	
	public int getSound(){
		return pushPlugin.Call<int>("getSound");
	}
	
	public int getVib(){
		return pushPlugin.Call<int>("getVib");
	}

	/// <summary>
	/// Each overload sends its arguments in this order to the Java method of the same name, and the
	/// Java side picks the signature by argument count and types.
	/// </summary>
	public void registerLocalpush(int pushID, string title, string msg, string ticker, string type, string icon, string sound, string active, long after) {
		pushPlugin.Call("registerLocalpush", pushID, title, msg, ticker, type, icon, sound, active, after);
	}

	public void registerLocalpush(int pushID, string title, string msg, string ticker, string type, string icon, string sound, string active, long after, string broadcastAction) {
		pushPlugin.Call("registerLocalpush", pushID, title, msg, ticker, type, icon, sound, active, after, broadcastAction);
	}

	public void registerLocalpush(int pushID, string title, string msg, string bigmsg, string ticker, string type, string icon, string sound, string active, long after, string broadcastAction) {
		pushPlugin.Call("registerLocalpush", pushID, title, msg, bigmsg, ticker, type, icon, sound, active, after, broadcastAction);
	}

	public void registerLocalpush(int pushID, string title, string msg, string bigmsg, string ticker, string type, string icon, string sound, string active, long after, string broadcastAction, int buckettype, int bucketsize) {
        pushPlugin.Call("registerLocalpush", pushID, title, msg, bigmsg, ticker, type, icon, sound, active, after, broadcastAction, buckettype, bucketsize);
    }

	public void registerLocalpush(string jsonPushData) {
        pushPlugin.Call("registerLocalpush", jsonPushData);
    }

	public void unRegisterLocalpush(int pushID) {
		pushPlugin.Call("unRegisterLocalpush", pushID);
	}

	/// <summary>
	/// The callback is kept only on the C# side, and Java gets the game object name so it can send
	/// messages back to this component.
	/// </summary>
	public void registerUnityCallbackHandler(DRATADEXPushCallback pushCallback) {
        this.pushCB = pushCallback;
		pushPlugin.Call("registerUnityCallbackHandler", gameObject.name);
	}

	public void unRegisterUnityCallbackHandler() {
		pushPlugin.Call("unRegisterUnityCallbackHandler");
	}
	
    public void setOperationLocalPushOnRunning(bool b) {
		pushPlugin.Call("setOperationLocalPushOnRunning", b);
    }

	public void setOperationGCMPushOnRunning(bool b) {
		pushPlugin.Call("setOperationGCMPushOnRunning", b);
    }

	public void setLogged(bool b) {
		pushPlugin.Call("setLogged", b);
    }

    public void setAppIdForIdentity(string _appid) {
		pushPlugin.Call("setAppIdForIdentity", _appid);
	}
  
	public void destroy() {
		pushPlugin.Call("destroy");
    }
	
	/// <summary>
	/// Expects at least two tab-separated integers, the push ID and then the remaining count, so
	/// "7\t2" calls onReceivedGCMPush(7, 2). Fewer fields or non-numeric text throw, and a callback
	/// must already be registered.
	/// </summary>
	public void setOnReceivedGCMPush(string pushGCMCallbackMsg) {
		string[] pushGCMCallbackMsgArray = pushGCMCallbackMsg.Split('\t');
		int pushID = int.Parse(pushGCMCallbackMsgArray[0]);
		int remainPushCallback = int.Parse(pushGCMCallbackMsgArray[1]);
		this.pushCB.onReceivedGCMPush(pushID, remainPushCallback);			
	}
	
	/// <summary>
	/// Same format and rules as the server push message, passed to onReceivedLocalPush.
	/// </summary>
	public void setOnReceivedLocalPush(string pushLocalCallbackMsg) {
		string[] pushLocalCallbackMsgArray = pushLocalCallbackMsg.Split('\t');
		int pushID = int.Parse(pushLocalCallbackMsgArray[0]);
		int remainPushCallback = int.Parse(pushLocalCallbackMsgArray[1]);	
		this.pushCB.onReceivedLocalPush(pushID, remainPushCallback);
	}

	public string getRegistrationId() {
		return pushPlugin.Call<string>("getRegistrationId") ;
	}

	public void setOperationOnRunning(bool b) {
		pushPlugin.Call("setOperationOnRunning", b);
	}
}
