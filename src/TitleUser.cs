/*
 * Handles account login and logout on the title screen through the hub plugin and keeps the state
 * in the shared HubManager. A successful Auth sets loggedin and the uid and then requests user/me.
 * Its callback stores the country and only then unblocks the interface, so the block spans both
 * requests. Logout clears loggedin only when the reply reports error_code 0.
 */
using UnityEngine;
using System;
using DRATADEXHub2Plugin;


	public class TitleUser : FrizzleMonoBehaviour
	{
		public Rect firstButtonRect;
		public Rect secondButtonRect;

		HubManager hubManager;
		
		private void Start()
		{
			CalculateRect(ref firstButtonRect);
			CalculateRect(ref secondButtonRect);
			
			hubManager = HubManager.Instance;
		}

        private void UserMeCallback(String strJSON)
        {
            JSONObject json = new JSONObject(strJSON);

            JSONObject errorCode = json.GetField("error_code");

            // The country is read only on a zero error_code, but the interface is unblocked in
            // every case.
            if(errorCode != null && (int)errorCode.n == 0)
            {
                JSONObject country = json.GetField("country");
                hubManager.country = country.str;
            }

            BlockInterface(false);
        }
		
		private void AuthCallback(String strJSON)
		{
			debugWindow.PushDebugMessage("AuthCallback Json : " + strJSON + "\n");
			
			JSONObject json = new JSONObject(strJSON);
			JSONObject errorCode = json.GetField("error_code");
			
			// A missing or nonzero error_code counts as failure and unblocks the interface at
			// once.
			if(errorCode != null && (int)errorCode.n == 0)
			{
				hubManager.loggedin = true;
                hubManager.uid = json.GetField("uid").str;

                DRATADEXHub.plugin.AsyncRequest("user/me", string.Empty, gameObject, "UserMeCallback");
			}
			else
			{
				BlockInterface(false);
			}
			debugWindow.PushDebugMessage(hubManager.GetCurrentInformation());
		}
		
		private void LogoutCallback(String strJSON)
		{
			debugWindow.PushDebugMessage("Logout Callback Json : " + strJSON + "\n");
			
			JSONObject json = new JSONObject(strJSON);
			JSONObject errorCode = json.GetField("error_code");
			
			if(errorCode != null && (int)errorCode.n == 0)
			{
				hubManager.loggedin = false;
			}
			
			// Unblocked whether or not the logout succeeded.
			BlockInterface(false);
			debugWindow.PushDebugMessage(hubManager.GetCurrentInformation());
		}
		
		public override void OnMyGUI()
		{
			if( !hubManager.loggedin )
			{
				if( GUI.Button(firstButtonRect, "Login"))
				{
                    if (DRATADEXHub.plugin.Auth(gameObject, "AuthCallback") == 0)
						BlockInterface(true);
				}
			}
			else
			{
				if( GUI.Button(firstButtonRect, "Logout"))
				{
                    if (DRATADEXHub.plugin.Logout(gameObject, "LogoutCallback") == 0)
						BlockInterface(true);
				}
				
				// Play Game is offered only while logged in.
				if( GUI.Button(secondButtonRect, "Play Game") )
				{
					Application.LoadLevel("GameScene");
				}
			}
		}
	}
