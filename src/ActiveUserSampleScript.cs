/*
 * Starts the active-user plugin once in Start and hands it two callbacks, each named by its object
 * name and method name. It then passes the app's pause and resume events on to the plugin. OnGUI
 * draws a version text area and two buttons in one centered column, and computePosY gives each row
 * its place.
 */
using UnityEngine;

public class ActiveUserSampleScript : MonoBehaviour
{
	DRATADEXActiveUserPlugin activeUser;	
	/// <summary>
	/// Screen.height is read once, when this field is initialized, so later resolution changes do
	/// not move the column.
	/// </summary>
	int startPosY = Screen.height / 4;	
	int offsetY = 10;	
	int height = 70;	
	int width = 320;
	string message = string.Empty;
	
	#region UnityFunction
	void Start ()
    {
        activeUser = new DRATADEXActiveUserPlugin();
        message = "ActiveUser Version : " + activeUser.getVersion();
        activeUser.setLogged(true);
        // Both callback methods are passed as strings, so renaming UserAgreeCallback or
        // ActiveUserCallback breaks the link without any compile error.
        activeUser.setUserAgreeCallback("Main Camera", "UserAgreeCallback");
        activeUser.setActiveUserCallback("Main Camera", "ActiveUserCallback");
        // This sample passes 0, while DRATADEXHubManager passes 1, and only for Korean-language
        // users.
        activeUser.setEnableUserAgreeUI(0);
        activeUser.start();
	}
	
	void Update ()
    {
	
	}
	
	void OnApplicationPause(bool isPause)
    {
        Debug.Log("isPause : " + isPause);
        if (isPause == true)
            activeUser.onApplicationPaused();
        else
            activeUser.onApplicationResumed();
	}
	#endregion
	
	#region ActiveUserFuction
	private void UserAgreeCallback(string msg)
    {
        Debug.Log("UserAgreeCallback msg : " + msg);
	}
	
	private void ActiveUserCallback(string msg)
    {
        Debug.Log("ActiveUserCallback msg : " + msg);

        string DID = activeUser.getDID();
        Debug.Log("ActiveUser DID : " + DID);
	}
	#endregion
	
	#region MenuCreate
	private int computePosY(int i)
    {
        // Example: with startPosY 270 (a 1080-high screen), row 2 sits at 270 + 70*2 + 10 = 420;
        // offsetY shifts the whole column, not the gap between rows.
        return startPosY + height * i + offsetY;
	}

	void OnGUI()
    {
	    // Each i++ inside a Rect hands out rows 0, 1 and 2 in drawing order, so inserting a
	    // control moves every control below it down one row.
	    int i = 0;

        GUI.TextArea(new Rect(Screen.width / 2 - width / 2, computePosY(i++), width, height), message);

        if(GUI.Button(new Rect(Screen.width / 2 - width / 2, computePosY(i++), width, height), "showUserAgreeTerms()"))
        {
        	activeUser.showUserAgreeTerms();
        }

        if(GUI.Button(new Rect(Screen.width / 2 - width / 2, computePosY(i++), width, height), "Exit"))
        {
            Application.Quit();
        }
    }
    #endregion
}
