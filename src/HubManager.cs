/*
 * Persistent singleton that starts the hub plugin and asks whether the device is registered. The
 * reply sets guest or bound state and loads the matching title scene. It holds the login flag,
 * uid, country and guest id; GetCurrentInformation formats them for display.
 */
using UnityEngine;


public class HubManager : MonoBehaviour
{
    void Start()
    {
        DebugWindow.Instance.PushDebugMessage("Init");

        DRATADEXHub2Plugin.DRATADEXHub.plugin.Initialize();

        // Nothing in this class sets uid; only loggedin and country are reset here.
        loggedin = false;
        country = string.Empty;

        DRATADEXHub2Plugin.DRATADEXHub.plugin.AsyncRequest("device/registered", null, gameObject, "DeviceRegisterdCallback");
    }
    
	private static HubManager _instance = null;	
	public static HubManager Instance
	{
		get {
			if( _instance == null )
				_instance = FindObjectOfType( typeof(HubManager) ) as HubManager;
			return _instance;
		}
	}
	
	void Awake()
	{
		// The first instance survives scene loads; a later instance destroys this component.
		if( _instance == null )
		{
			_instance = this;
			DontDestroyOnLoad( this.gameObject );
		}
		else if( _instance != this )
		{
			Destroy( this );
		}
        
    }
	public bool loggedin;
	public string uid;
	public string country;
	
	/// <summary>
	/// Starts as GUEST, the enum's first value, so IsGuest is true until the registration reply
	/// arrives.
	/// </summary>
	State state;	
    string guestuid;
    JSONObject propertyJson;
	
	string filePath;

	private int _tag;
	
	private const string FILE_NAME = "property.json";
	

	public string GetCurrentInformation() {
		string info = string.Empty;
		// Example: a guest that is not logged in, with id 7, gives "STATE : GUEST\nLOGIN :
		// FALSE\nGUEST_ID : 7"; a bound user shows a UID only while logged in.
		if (state == State.GUEST) {
			info += "STATE : GUEST\n";
			if (loggedin) {
				info += "LOGIN : TRUE\n";
			} else {
				info += "LOGIN : FALSE\n";
			}
			info += "GUEST_ID : " + guestuid.ToString();
		} else {
			info += "STATE : BINDED\n";
			if (loggedin) {
				info += "LOGIN : TRUE\n";
				info += "UID : " + uid.ToString();
			} else {
				info += "LOGIN : FALSE";
			}
		}
		return info;
	}
	
	public void SaveGuestuid(string _guestuid) {
        guestuid = _guestuid;
		// Uses the same "guestuid" key as DRATADEXHubManager, so both read the same saved guest.
		PlayerPrefs.SetString("guestuid", _guestuid);
	}
	
	public bool IsGuest() {
		return state == State.GUEST;
	}
	
	public string GetGuestuid() {
		return guestuid;
	}
	
	public void SetStateBinded() {
		state = State.BINDED;
	}
	
	public void DeviceRegisterdCallback(string strJSON) {

		DebugWindow.Instance.PushDebugMessage("Device Registered Callback Json : " + strJSON + "\n");
        JSONObject json = new JSONObject(strJSON);
        JSONObject errorCode = json.GetField("error_code");

        // errorCode.n is read only when "error_code" is present; a reply without it is logged as an error.
        int code = errorCode != null ? (int)errorCode.n : 0;
        if (errorCode != null && code == 0)
        {
            // success
            if (json.GetField("is_registered").b == true)
            {
                
                state = State.BINDED;
                // is_registered picks the scene: bound users go to TitleUserScene, and guests get
                // back their saved id and go to TitleGuestScene.
                Application.LoadLevelAsync("TitleUserScene");
            }
            else
            {
                state = State.GUEST;
                guestuid = PlayerPrefs.GetString("guestuid", string.Empty);
                Application.LoadLevelAsync("TitleGuestScene");

            }
        }
        else
        {
            string message = "Device Registered Error.\n";
            // Prints "null" when the reply has no "error_code" field.
            message += "ErrorCode : " + (errorCode != null ? code.ToString() : "null") + "\n";
            message += "ErrorMsg : " + json.GetField("error_msg").str;
            DebugWindow.Instance.PushDebugMessage(message);

        }

	}

	/// <summary>
	/// Private to HubManager and separate from DRATADEXHubManager.State.
	/// </summary>
	enum State 
	{
		GUEST,
		BINDED
	}

}
